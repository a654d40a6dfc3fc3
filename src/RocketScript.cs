/*
 * Moves one pooled rocket forward along world z after launch, and returns it to its parking spot
 * when its travel time runs out or it hits a car.
 */
using UnityEngine;
[RequireComponent (typeof (MyBoxCollider))]
public class RocketScript : MonoBehaviour {
		
	float MaxTimeToTravel = 2.5f;
	private Transform myTransform;
	public MyBoxCollider myBoxCollider;	
	
	
	public float VelocityZ;
	public bool UpdateVelocity;
	public float timeCounter;
	
	void Awake(){
		myTransform = transform;
		myBoxCollider = GetComponent<MyBoxCollider>();
	}
	
	// Use this for initialization
	void Start () {
		VelocityZ = 0.0f;
		UpdateVelocity = false;
	}
	
	public void fireRocket(Vector3 position, float bikeVelocityZ){
		myTransform.position = position;
		// Speed is the bike's plus 30: a bike at 20 gives 50, so the rocket covers 125 units in
		// its 2.5 travel time.
		VelocityZ = bikeVelocityZ + 30.0f;
		UpdateVelocity = true;
		timeCounter = 0f;
	}
	
	public void destructRocket(){
		UpdateVelocity = false;
		VelocityZ = 0f;
		timeCounter = 0.0f;
		myTransform.position = new Vector3(0.0f, 0.0f, -400.0f);
	}
	
	// Update is called once per frame
	void Update () {
		if(UpdateVelocity){
			myTransform.position += (GameConst.DeltaTime * VelocityZ *Vector3.forward);
			timeCounter +=GameConst.DeltaTime;
			if(timeCounter > MaxTimeToTravel){
				destructRocket();
			}
		}
	}
	
	public void RocketColliderHitByCar(CarHitPhysics carHit){
		// The isHit flag makes each car count, explode and play its sound only once, even if
		// several rockets touch it.
		if(!carHit.getIsHit()){
			carHit.setIsHit(true);
			Scoring.instance.addCarDestroyed(1);
			// The explosion is placed before the car is moved down, so it starts at the car's
			// original spot.
			ExplosionCache.instance.buildExplosionAt(carHit.myTransform);
			carHit.myTransform.position += Vector3.down * 30f;
			SoundManager.Instance.Play(SoundAssets.inst.rocketHitCar);
			//This rocket meets destruction
			destructRocket();
		}
	}
}

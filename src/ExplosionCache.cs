/*
 * Keeps a pool of explosion effects that attach to hit cars and follow them. Initialize fills the
 * pool and publishes it as the static instance. buildExplosionAt takes the next slot in ring order
 * and emits its particles. UpdateExplosion, run each frame by its owner, moves every following
 * slot along with its car. Slots are reused oldest first, even one that is still following a car.
 */
using UnityEngine;

[System.Serializable]
public class ExplosionCache{
	
	Transform parent;
	
	public GameObject prefab;
	public int size;
	
	public GameObject[] objects;
	
	public Transform[] carFollowTransform;
	
	public bool[] isFollowing;
	
	public float[] counterToZeroTime;
	
	private int activeIndex;
	
	public static ExplosionCache instance;
	
	public void Initialize(){
		instance = this;
		objects = new GameObject[size];
		carFollowTransform = new Transform[size];
		isFollowing = new bool[size];
		for(int i = 0; i < size; i++){
			objects[i] = Object.Instantiate(prefab, new Vector3(0.0f, 0.0f, -100.0f), Quaternion.Euler(Vector3.zero)) as GameObject;
			objects[i].transform.parent = parent;
		}
	}
	
	public void ResetCaches(){
		for(int i = 0; i < objects.Length; i++){
			objects[i].transform.position = new Vector3(0.0f, 0.0f, -300.0f);
			carFollowTransform[i] = null;
			isFollowing[i] = false;
		}
		activeIndex = 0;
	}
	
	public void buildExplosionAt(Transform car2Follow){
		carFollowTransform[activeIndex] = car2Follow;
		objects[activeIndex].transform.position = car2Follow.position + Vector3.forward * 5.0f;
		foreach(ParticleEmitter pe in objects[activeIndex].GetComponentsInChildren<ParticleEmitter>()){
			pe.Emit(30);
		}
		isFollowing[activeIndex] = true;
		// With size 4 the index runs 0, 1, 2, 3, then 3 > 2 wraps it to 0; with size 1 it stays at
		// 0.
		activeIndex = (activeIndex > size - 2) ? 0 : activeIndex + 1;
	}
	
	public void setParent(Transform parentTransform){
		parent = parentTransform;
	}
	
	public void UpdateExplosion(){
		for(int i = 0 ; i < size; i++){
			if(isFollowing[i]){
				objects[i].transform.position =  carFollowTransform[i].position + carFollowTransform[i].rotation * (Vector3.forward * 1.5f);
		
				// A slot is released and parked out of view once its explosion falls behind the
				// camera follower on z.
				if(objects[i].transform.position.z - SuperManager.sp.cameraFollower.transform.position.z < 0.0f){
					isFollowing[i] = false;
					carFollowTransform[i] = null;
					objects[i].transform.position = new Vector3(0, 100, -200);
				}
			}
		}
	}

}

/*
 * Pools rockets of one type and launches them in ring order. Initialize creates size copies under
 * the parent set by setParent and caches each copy's Transform and RocketScript. buildRocketAt
 * hands the next rocket its launch position and the bike's speed, and ResetCaches parks all of
 * them at z -400.
 */
using UnityEngine;
public enum RocketType{
	ROCKET1,
	ROCKET2
}

[System.Serializable]
public class RocketCache{
	
	Transform parent;
	
	public RocketType rocketType;
	
	public GameObject prefab;
	public int size;
	
	public GameObject[] objects;
	public Transform[] myTransform;
	public RocketScript[] rocketScript;
	
	private int activeIndex;
	
	public void Initialize(){
		objects = new GameObject[size];
		myTransform = new Transform[size];
		rocketScript = new RocketScript[size];
		for(int i = 0; i < size; i++){
			objects[i] = Object.Instantiate(prefab, new Vector3(0.0f, 0.0f, -100.0f), Quaternion.Euler(Vector3.zero)) as GameObject;
			myTransform[i] = objects[i].transform;
			myTransform[i].parent = parent;
			rocketScript[i] = myTransform[i].GetComponent<RocketScript>();	
		}
	}
	
	public void ResetCaches(){
		for(int i = 0; i < objects.Length; i++){
			// Only the position is reset; each RocketScript keeps its flight state.
			myTransform[i].position = new Vector3(0.0f, 0.0f, -400.0f);
		}
		activeIndex = 0;
	}
	
	public void buildRocketAt(Vector3 position, float bikeVelocityZ){
		rocketScript[activeIndex].fireRocket(position, bikeVelocityZ);
		activeIndex = (activeIndex > size - 2) ? 0 : activeIndex + 1;
	}
	
	public void setParent(Transform parentTransform){
		parent = parentTransform;
	}
}

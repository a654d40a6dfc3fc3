/*
 * Pools copies of one road segment prefab and reuses them in ring order. setParent must come
 * before Initialize for the copies to be parented. buildRoadAt moves the next copy to a position,
 * and ResetCaches parks every copy at z -300 and restarts from the first.
 */
using UnityEngine;
public enum RoadType{
	NORMAL
}

[System.Serializable]
public class RoadCache{
	
	private Transform parent;
	
	public RoadType roadType;
	
	public GameObject prefab;
	public int size;
	
	public GameObject[] objects;
	
	private int activeIndex;
	
	public void Initialize(){
		objects = new GameObject[size];
		for(int i = 0; i < size; i++){
			objects[i] = Object.Instantiate(prefab, new Vector3(0.0f, 0.0f, -100.0f), Quaternion.Euler(Vector3.zero)) as GameObject;
			objects[i].transform.parent = parent;
		}
	}
	
	public void ResetCaches(){
		for(int i = 0; i < objects.Length; i++){
			objects[i].transform.position = new Vector3(0.0f, 0.0f, -300.0f);
		}
		activeIndex = 0;
	}
	
	public void buildRoadAt(Vector3 position){
		objects[activeIndex].transform.position = position;
		activeIndex = (activeIndex > size - 2) ? 0 : activeIndex + 1;
	}
	
	public void setParent(Transform parentTransform){
		parent = parentTransform;
	}
}

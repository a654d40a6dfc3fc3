/*
 * Lays road ahead of the camera by moving pooled segments forward one segment length at a time.
 * STOP and PLAY pause and resume it, and RESET restarts from the origin and parks every segment.
 */
using UnityEngine;

public class RoadManager : MonoBehaviour {
	
	public float roadSegmentLength = 5.0f;
	
	public Transform MainCam;
	
	public float howFarAheadToFormRoad = 30.0f;
	
	public RoadCache[] caches;
	
	public RoadType activeRoadType;
	
	private int activeCacheIndex;
	
	public bool _STOP;
	
	Vector3 roadBuildPosition = new Vector3(0.0f, 0.0f, 0.0f);
	
	void Awake(){
		for(int i = 0; i < caches.Length; i++){
			caches[i].setParent(transform);
			caches[i].Initialize();
		}
	}
	
	void Update () {
		if(!_STOP){
			// At most one segment per frame: with the build point at z 30, 30 ahead and the camera
			// at z 0.5, 0 < 0.5 places a segment at 30 and moves the build point to 35.
			if(roadBuildPosition.z - howFarAheadToFormRoad < MainCam.position.z){
				caches[activeCacheIndex].buildRoadAt(roadBuildPosition);
				roadBuildPosition += (roadSegmentLength * Vector3.forward);
			}
		}
	
	}
	
	public void RESET(){
		roadBuildPosition = new Vector3(0.0f, 0.0f, 0.0f);
		for(int i = 0; i < caches.Length; i++){
			caches[i].ResetCaches();
		}
	}
	
	public void PLAY(){
		_STOP = false;
	}
	
	public void STOP(){
		_STOP = true;
	}
	
	private void changeRoadType(RoadType type){
		if(type != activeRoadType){
			for(int i = 0; i < caches.Length; i++){
				if(caches[i].roadType == type){
					activeCacheIndex = i;
					activeRoadType = type;
					break;
				}
			}
		}
	}
	
}

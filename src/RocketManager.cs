/*
 * Launches rockets on a cooldown and drives the explosions they cause. While running, Update
 * advances the cooldown counter and the explosion pool. FireRocketAt launches from the active
 * cache when the cooldown allows, and RESET picks the rocket type from the rocket level and parks
 * every rocket.
 */
using UnityEngine;

public class RocketManager : MonoBehaviour {

	public float relaunchCounter;
	
	public float MaxRelaunchTime = 1.0f;
	
	Vector3 relativeBikeRocketBuildPosition = new Vector3(0.0f, 1.0f, 0.0f);
	
	public Transform MainCam;
	
	public ExplosionCache explosionCache;
	
	public RocketCache[] caches;
	
	public RocketType activeRocketType;
	
	private int activeCacheIndex;
	
	public RocketScript[] allRocketScript;
	
	public bool _STOP;
	
	void Awake(){
		for(int i = 0; i < caches.Length; i++){
			caches[i].setParent(transform);
			caches[i].Initialize();
		}
		// This runs after the caches are initialized under this transform, so the search finds
		// every pooled rocket.
		allRocketScript = this.GetComponentsInChildren<RocketScript>();
		// Sets ExplosionCache.instance, through which RocketScript builds explosions.
		explosionCache.Initialize();
	}
	
	void Start () {
		
	}
	
	void Update () {
		if(!_STOP){
			// The counter stops just past the largest threshold, so it stays small during long
			// gaps.
			if(relaunchCounter < MaxRelaunchTime+1f){
				relaunchCounter += GameConst.DeltaTime;
			}
			explosionCache.UpdateExplosion();
		}
	}
	
	
	public void FireRocketAt(Vector3 bikePosition, float bikeVelocityZ){
		// The cooldown shrinks as the level rises: with MaxRelaunchTime 1, level 1 needs more than
		// 1 and level 4 more than 1 - 3/7 ≈ 0.57.
		if ( relaunchCounter > MaxRelaunchTime-(GameConst.pref.RocketLvl-1f)/7f) {
			caches[activeCacheIndex].buildRocketAt(bikePosition + relativeBikeRocketBuildPosition, bikeVelocityZ);
			relaunchCounter = 0f;
			SuperManager.sp.playerManager.players.playerScript[GameConst.activePlayerIndex].rocketPressed();			
		}
	}

	
	public void RESET(){				
		if(GameConst.pref.RocketLvl > 2){
			changeRocketType(RocketType.ROCKET2);
		} else {
			changeRocketType(RocketType.ROCKET1);
		}
		for(int i = 0; i < caches.Length; i++){
			caches[i].ResetCaches();
		}
	}
	
	public RocketScript[] getRocketScripts(){
		return allRocketScript;
	}
	
	public void PLAY(){
		_STOP = false;
	}
	
	public void STOP(){
		_STOP = true;
	}
	
	private void changeRocketType(RocketType type){
		if(type != activeRocketType){
			for(int i = 0; i < caches.Length; i++){
				if(caches[i].rocketType == type){
					activeCacheIndex = i;
					activeRocketType = type;
					break;
				}
			}
		}
	}
	
}

/*
 * Plays short sounds through four AudioSources added at Awake, moving to the next source after
 * each call so overlapping one-shots keep their own volume and pitch. Both static methods go
 * through MyScript, so Awake must run before any call.
 */
using UnityEngine;



public class MyMultiAudioSource : MonoBehaviour {
	private enum AS{FREE,BUSY}
	AS[] audSState = new AS[noOfSources];
	AudioSource[] audS = new AudioSource[noOfSources];
	const int noOfSources = 4;
	public static MyMultiAudioSource MyScript;
	int activeNo;
	
	public AudioClip coinSound;
	
	void Awake(){
		MyScript = this;
		for(int i = 0; i < noOfSources;i ++){
			gameObject.AddComponent<AudioSource>();
		}
		// GetComponents returns every AudioSource on the object, including any attached earlier;
		// the rotation only uses the first four.
		audS = GetComponents<AudioSource>();
	}
	public static void Play(AudioClip ac,float vol,float pitch = 1){
		MyScript.audS[MyScript.activeNo].volume = vol;
		MyScript.audS[MyScript.activeNo].pitch  = pitch;
		MyScript.audS[MyScript.activeNo].PlayOneShot(ac);
		MyScript.activeNo =  MyScript.activeNo < 3 ? MyScript.activeNo + 1: 0;
	}
	public static void PlayCoin(float vol,float pitch){
		MyScript.audS[MyScript.activeNo].volume = vol;
		MyScript.audS[MyScript.activeNo].pitch  = pitch;
		MyScript.audS[MyScript.activeNo].PlayOneShot(MyScript.coinSound);
		MyScript.activeNo =  MyScript.activeNo < 3 ? MyScript.activeNo + 1: 0;
	}
}

/*
 * Plain holder of audio clips for power-up box hits and two background clips.
 */
using UnityEngine;

public class SOUNDS{
	public AudioClip GhostBoxHit;
	public AudioClip MagnetBoxHit;
	public AudioClip RocketBoxHit;
	public AudioClip RockBoxHit;
	
	public AudioClip MagnetBackground;
	public AudioClip RockBackground;
}

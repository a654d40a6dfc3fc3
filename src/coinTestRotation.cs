using UnityEngine;

/// <summary>
/// Frame-rate dependent: reaches 10 after 250 frames, then restarts at 0.
/// </summary>
public class coinTestRotation : MonoBehaviour {

	public Material coinMaterial; 
	private float theta;

	// Use this for initialization
	void Start () 
	{
		theta = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		theta = theta + 0.04f;
		if (theta > 10.0f)
		{
			theta = 0.0f;
		}
	
		coinMaterial.SetFloat("_Theta", theta); 
	}
}

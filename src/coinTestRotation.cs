using UnityEngine;

/// <summary>
/// Frame-rate dependent: reaches 10 after 250 frames, then restarts at 0.
/// </summary>
public class coinTestRotation : MonoBehaviour {

	public Material coinMaterial; 
	private float i;

	// Use this for initialization
	void Start () 
	{
		i = 0.0f;
	}
	
	// Update is called once per frame
	void Update () 
	{
		i = i + 0.04f;
		if (i > 10.0f)
		{
			i = 0.0f;
		}
	
		coinMaterial.SetFloat("_Theta", i); 
	}
}

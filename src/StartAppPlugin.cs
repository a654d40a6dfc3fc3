using UnityEngine;

/// <summary>
/// Component whose Start does nothing; its class name differs from its file name.
/// </summary>
public class StartAppPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
}

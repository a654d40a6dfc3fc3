using UnityEngine;

public class AnalyticData : MonoBehaviour {

    public float TotalGameDuration;
    public float singleRunDuration;
	// Use this for initialization
	void Start () {
        TotalGameDuration = 0;
		
	}
	
	// Update is called once per frame
	void Update () {
        // Adds scaled frame time, so it pauses while timeScale is zero; it is never reset after
        // Start.
        TotalGameDuration += Time.deltaTime;

	}
    void OnApplicationQuit()
    {
    }
}

using UnityEngine;

public class patternMy : MonoBehaviour {
    public int patternId;
	// Use this for initialization
	void Start () {
        // The loop body is empty, so walking the children has no effect.
        foreach(Transform child in transform)
        {
            
        }
	}

}

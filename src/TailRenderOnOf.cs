/*
 * Shows a TrailRenderer for 0.3 s on each RenderBriefly call: Start hides it, and LeanTween calls
 * turnOfRender by name after the delay to hide it again.
 */
using UnityEngine;

public class TailRenderOnOf : MonoBehaviour {

	TrailRenderer tr;

	// Use this for initialization
	void Start () {
        tr = GetComponent<TrailRenderer>();

        tr.enabled = false;
	}
	
    public void RenderBriefly()
    {
        tr.enabled = true;
        LeanTween.delayedCall(gameObject, .3f, "turnOfRender");
    }
    public void turnOfRender()
    {
        
        Debug.Log("kkkkkkkkkkkkkkkkkkkjjjjjjjjjjjjjjjjjjjjjj");
        tr.enabled = false;
    }
}

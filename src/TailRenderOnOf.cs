using UnityEngine;
using System.Collections;

public class TailRenderOnOf : MonoBehaviour {

	TrailRenderer tr;

	// Use this for initialization
	void Start () {
        tr = GetComponent<TrailRenderer>();

        tr.enabled = false;
	}
	
    public void RenderFor2Sec()
    {
        tr.enabled = true;
        Hashtable ht = new Hashtable();
        ht.Add("onComplete", "Reset");
        
        LeanTween.delayedCall(gameObject, .3f, "turnOfRender");
    }
    public void turnOfRender()
    {
        
        Debug.Log("kkkkkkkkkkkkkkkkkkkjjjjjjjjjjjjjjjjjjjjjj");
        tr.enabled = false;
    }
}

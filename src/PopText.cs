/*
 * Caches its transform, TextMesh and GameObject in Awake; Reset moves the text back to local
 * height 0.3, keeping x and z, and clears it.
 */
using UnityEngine;

public class PopText : MonoBehaviour {
    public Transform myTransform;
    public TextMesh textMesh;
    public GameObject go;
	// Use this for initialization
	void Awake () {
        myTransform = transform;
        textMesh = myTransform.GetComponent<TextMesh>();
        go = this.gameObject;
	}

    public void Reset()
    {
        myTransform.localPosition = new Vector3(myTransform.localPosition.x, 0.3f, myTransform.localPosition.z);
        textMesh.text = string.Empty;
    }
	
}

using UnityEngine;
/// <summary>
/// Start and Update are both empty, so adding this component has no effect.
/// </summary>
public class ShowAllCars : MonoBehaviour {
	

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
    }
}

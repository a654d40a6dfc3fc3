/*
 * Plain class with empty Start and Update bodies and no state.
 */
using UnityEngine;

public class Bike {


	void Start () {
    }
	
	void Update () {
	
	}
}

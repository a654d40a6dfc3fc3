/*
 * Per-car marker whose public fields patternXMLMaker exports; Update copies the local position
 * into carPosition each frame.
 */
using UnityEngine;
public enum CarCatagory
{
    CAR,
    RAMP
}

public enum CarDynamics
{
    MOVING,
    STANDING
}

public class CarBlank : MonoBehaviour
{

    public Vector3 carPosition;
    public Vector3 velocity;
    public CarCatagory carCatagory;
    public CarDynamics carDynamics;
    public int id;

	void Update () {
        carPosition = transform.localPosition;

        
	}


}

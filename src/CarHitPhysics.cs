using UnityEngine;

/// <summary>
/// Sits on every car and ramp. Once hit, the car moves and turns by the velocities it was given,
/// every frame on the game's own delta time, with the vertical acceleration pulling it down.
/// </summary>
public class CarHitPhysics : MonoBehaviour {

    public Transform myTransform;

    public bool isRamp;
    public float rampHeight;
    public float rampHeightByLength;

    bool isHit;
    Vector3 transDeltaVelocity;
    Vector3 rotationDeltaVelocity;
    float verticalAcceleration;

    void Awake()
    {
        myTransform = transform;
    }

    void Update()
    {
        if (isHit)
        {
            transDeltaVelocity.y += verticalAcceleration * GameConst.DeltaTime;
            myTransform.position += transDeltaVelocity * GameConst.DeltaTime;
            myTransform.rotation = Quaternion.Euler(rotationDeltaVelocity * GameConst.DeltaTime) * myTransform.rotation;
        }
    }

    public bool getIsHit()
    {
        return isHit;
    }

    public void setIsHit(bool isHit)
    {
        this.isHit = isHit;
    }

    public void setTransNRotationDeltaVelocities(Vector3 transDeltaVelocity, Vector3 rotationDeltaVelocity, float verticalAcceleration)
    {
        this.transDeltaVelocity = transDeltaVelocity;
        this.rotationDeltaVelocity = rotationDeltaVelocity;
        this.verticalAcceleration = verticalAcceleration;
    }
}

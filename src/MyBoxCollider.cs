/*
 * Axis-aligned box collider defined by a Center offset from its transform and a Size, with overlap
 * tests against another such box or against a box given by a point and dimensions. Rotation is
 * ignored: the box always lies along the world axes. IsCollidingWith can route through the shared
 * CollisionHelper countdown so that a hit blocks further tests for a number of ticks. Awake caches
 * the transform that every test reads, and Start pushes _Size through the Size setter so
 * circularRange is computed.
 */
using UnityEngine;

public class MyBoxCollider : MonoBehaviour, MyCollider {


    /// <summary>
    /// The setter also stores the length of the size vector in circularRange; for a size of (3, 4,
    /// 0) that is 5. Writing _Size directly skips this.
    /// </summary>
    public Vector3 Size {
        get
        {
            return _Size;
        }
        set
        {
            circularRange = value.magnitude;
            _Size = value;
        }
    }
    public bool isEnabled;
    public bool skipCollisionMathFewFramesOnCollision;
    public int noOfFUpdatesToSkipOnCollision;
    int fixedUpdatesSinceLastCollsion;

    public Vector3 Center;

    public Vector3 _Size;
    float circularRange;
    public int SquareMinZDistanceToCheckForCollision=625; // no need to check collision points that two objects that are far apart on Z axis

    private Vector3[] pts=new Vector3[8]; 

    public Transform myTransform;

    bool result;

	// Use this for initialization
    void Awake()
    {
        myTransform = transform;
    }
	void Start () {
        Size = _Size; //when you want the circular range to work  
	}

    MyBoxCollider GetCollider()
    {
        return this;
    }


    /// <summary>
    /// With the skip flag set, this returns false while the shared countdown runs, and a true
    /// result restarts it; that blocks every opted-in collider, not just this one.
    /// </summary>
    public bool IsCollidingWith(MyBoxCollider hitBy)
    {
        if (skipCollisionMathFewFramesOnCollision)
        {
            if (CollisionHelper.IsCalculationAllowed())
            {
                result=CalculateIsCollidingWith(hitBy);
                if (result)
                {
                    CollisionHelper.Hit();
                }
                return result;
            }
            return false;
        }
        return CalculateIsCollidingWith(hitBy);
    }

    /// <summary>
    /// Coarse Z gate first: the Z distance is truncated to int and squared, so with 625 only
    /// distances under 25 pass (24.9 → 24 → 576). It then reports a hit only if one of the other
    /// box's eight corners lies strictly inside this box.
    /// </summary>
    bool DepracatedAndNotUsedCalculateIsCollidingWith(MyBoxCollider hitBy)
    {
        if (hitBy == null)
        {
            Debug.Log("NULLLLL");
            return false;
        }


        Vector3 myPos = myTransform.position + Center;
        Vector3 halfSize = Size / 2f;

        int distanceZ = (int)(myPos.z - (hitBy.Center.z+hitBy.myTransform.position.z));

        if (distanceZ*distanceZ < SquareMinZDistanceToCheckForCollision)
        {
            foreach (Vector3 hitByCorner in hitBy.GetColliderPoints())
            {
                if (hitByCorner.x > myPos.x - halfSize.x && hitByCorner.x < myPos.x + halfSize.x)
                {
                    if (hitByCorner.y > myPos.y - halfSize.y && hitByCorner.y < myPos.y + halfSize.y)
                    {
                        if (hitByCorner.z > myPos.z - halfSize.z && hitByCorner.z < myPos.z + halfSize.z)
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    bool CalculateIsCollidingWith(MyBoxCollider hitBy)
    {
        if (hitBy == null)
        {
            Debug.Log("NULLLLL");
            return false;
        }

        Vector3 myPos = myTransform.position + Center;
        Vector3 halfSize = Size / 2f;

        Vector3 hitPos = hitBy.myTransform.position + hitBy.Center;
        float halfSizeZ = hitBy.Size.z / 2f;

        // Interval overlap test on each axis, Z first. The comparisons are strict, so boxes that
        // only touch do not count: for this box at z 10 with half size 1 ([9, 11]) and the other
        // at z 12 with half size 1 ([11, 13]), 11 < 11 fails and there is no hit.
        if (hitPos.z + halfSizeZ > myPos.z - halfSize.z && hitPos.z - halfSizeZ < myPos.z + halfSize.z)
        {
            float halfSizeX = hitBy.Size.x / 2f;
            float halfSizeY = hitBy.Size.y / 2f;

            if (hitPos.x + halfSizeX > myPos.x - halfSize.x && hitPos.x - halfSizeX < myPos.x + halfSize.x)
            {
                if (hitPos.y + halfSizeY > myPos.y - halfSize.y && hitPos.y - halfSizeY < myPos.y + halfSize.y)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Fills and returns the same reused eight-element array, so the corners from one call are
    /// overwritten by the next.
    /// </summary>
    Vector3[] GetColliderPoints()
    {
        Vector3 myPos = myTransform.position + Center;
        Vector3 halfSize = Size / 2f;


        pts[0].x = myPos.x - halfSize.x;
        pts[0].y = myPos.y - halfSize.y;
        pts[0].z = myPos.z - halfSize.z;

        pts[1].x = myPos.x - halfSize.x;
        pts[1].y = myPos.y - halfSize.y;
        pts[1].z = myPos.z + halfSize.z;

        pts[2].x = myPos.x - halfSize.x;
        pts[2].y = myPos.y + halfSize.y;
        pts[2].z = myPos.z - halfSize.z;

        pts[3].x = myPos.x - halfSize.x;
        pts[3].y = myPos.y + halfSize.y;
        pts[3].z = myPos.z + halfSize.z;

        pts[4].x = myPos.x + halfSize.x;
        pts[4].y = myPos.y - halfSize.y;
        pts[4].z = myPos.z - halfSize.z;

        pts[5].x = myPos.x + halfSize.x;
        pts[5].y = myPos.y - halfSize.y;
        pts[5].z = myPos.z + halfSize.z;

        pts[6].x = myPos.x + halfSize.x;
        pts[6].y = myPos.y + halfSize.y;
        pts[6].z = myPos.z - halfSize.z;

        pts[7].x = myPos.x + halfSize.x;
        pts[7].y = myPos.y + halfSize.y;
        pts[7].z = myPos.z + halfSize.z;
        return pts;
    }


    /// <summary>
    /// Same strict per-axis overlap as CalculateIsCollidingWith, but the other box is given by its
    /// centre and full width, height and length instead of a collider.
    /// </summary>
    public bool checkLooseCollision(Vector3 hitByPos, float hitByWidth, float hitByHeight, float hitByLength)
    {
        Vector3 myPos = myTransform.position + Center;
        Vector3 halfSize = Size / 2f;

        if (hitByPos.x + hitByWidth / 2f > myPos.x - halfSize.x && hitByPos.x - hitByWidth / 2f < myPos.x + halfSize.x)
        {
            if (hitByPos.y + hitByHeight / 2f > myPos.y - halfSize.y && hitByPos.y - hitByHeight / 2f < myPos.y + halfSize.y)
            {
                if (hitByPos.z + hitByLength/2f > myPos.z - halfSize.z && hitByPos.z - hitByLength/2f < myPos.z + halfSize.z)
                {
                    return true;
                }
            }
        }
        return false;
    }
}

/*
 * Global cooldown shared by every collider that opts in: a hit starts a countdown of
 * noOfFramesToSkip ticks, and checks resume once it reaches zero.
 */
using UnityEngine;

public class CollisionHelper : MonoBehaviour {

    public static int noOfFramesToSkip;
    static int framesLeftToSkip;

    public static void MyUpdate()
    {
        if (framesLeftToSkip > 0)
        {
            framesLeftToSkip--;
        }
    }

    public static void Hit()
    {
        framesLeftToSkip = noOfFramesToSkip;
    }

    public static bool IsCalculationAllowed()
    {
        return framesLeftToSkip == 0;
    }
}

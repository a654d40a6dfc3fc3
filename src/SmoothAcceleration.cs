/*
 * Smooths the device tilt that GameConst feeds in each frame. Each axis is clamped, low-pass
 * filtered, then averaged over the last four frames weighted by frame time.
 */
using UnityEngine;

public static class SmoothAcceleration{
    private const int Size = 4;
    private static Vector3[] accel = new Vector3[Size];
    private static float[] deltaTime = new float[Size];
    private static int activeIndex = 0;
#region sumPara
    private static Vector3 temp;
    private static Vector3 prev;
    private static float tempDeltaTimeTotal;
#endregion
    
    private static Vector3 thisFrameAcceleration;
    public static void smoothUpdate(Vector3 a)
    {
        temp.x = Mathf.Clamp(a.x, -1, 1);
        temp.y = Mathf.Clamp(a.y, -1, 1);
        temp.z = Mathf.Clamp(a.z, -1, 1);

        // Vector3.Lerp clamps its factor, so at 60 fps this moves about a sixth of the way to the
        // new sample, and a frame of 0.1 s or more takes the sample whole.
        temp = Vector3.Lerp(prev, temp, 10 * GameConst.DeltaTime);

        accel[activeIndex] = temp;
        
        prev = temp;

        deltaTime[activeIndex] = GameConst.DeltaTime;
        temp = Vector3.zero;
        tempDeltaTimeTotal = 0;
        for (int i = 0; i < Size; i++)
        {
            temp += accel[i] *  (deltaTime[i]* 1000);
            tempDeltaTimeTotal += deltaTime[i] * 1000;
        }
        if (++activeIndex >= Size) activeIndex = 0;

        // While paused, DeltaTime is 0, so every weight is 0 and the output is zeroed instead of
        // dividing by zero.
        if(tempDeltaTimeTotal < 3f/1000)
        {
            thisFrameAcceleration = Vector3.zero;
        }
        else{
            thisFrameAcceleration = temp / tempDeltaTimeTotal;
        }
    }

    public static Vector3 AccelerationInput()
    {
        // Dead zone on y only: if |y| is 0.014 or less, the whole vector reads as zero.
        return Mathf.Abs(thisFrameAcceleration.y) > 0.014f ? thisFrameAcceleration : Vector3.zero;
    }
}

/*
 * Returns the mean of the last six y-tilt readings, one per call. Until six calls fill the buffer,
 * the zeros left in it damp the result.
 */
using UnityEngine;

public static class SmoothInput{

    private const int Size = 6;

    private static float[] accel = new float[Size];
    private static int activeIndex = 0;
    private static float sum;
	public static float accelerationUpdate()
	{
		accel[activeIndex] = Input.acceleration.y;
		sum = 0;
		for (int i = 0; i<Size; i++ )
		{
			sum += accel[i];
		}
		if (++activeIndex >= Size) activeIndex = 0;
		return sum / Size;
	}
}

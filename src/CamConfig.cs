using UnityEngine;

/// <summary>
/// One camera view: where the camera sits from the rider and which way it looks. GiveNextCam steps
/// round the fixed set of views.
/// </summary>
public class CamConfig {

    public Vector3 offset;
    public Vector3 angle;

    static readonly CamConfig[] views = {
        new CamConfig(new Vector3(0f, 7f, -12f), new Vector3(25f, 0f, 0f)),
        new CamConfig(new Vector3(0f, 3f, -7f), new Vector3(12f, 0f, 0f))
    };
    static int activeView;

    public CamConfig(Vector3 offset, Vector3 angle)
    {
        this.offset = offset;
        this.angle = angle;
    }

    /// <summary>
    /// Every level load starts from the first view.
    /// </summary>
    public static CamConfig FirstCam()
    {
        activeView = 0;
        return views[0];
    }

    public static CamConfig GiveNextCam()
    {
        activeView = activeView > views.Length - 2 ? 0 : activeView + 1;
        return views[activeView];
    }
}

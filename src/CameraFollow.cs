using UnityEngine;

/// <summary>
/// Keeps the main camera at the current view's offset from the active rider while playing.
/// </summary>
public class CameraFollow : MonoBehaviour {

    public static CameraFollow instance;

    public CamConfig camConfig;
    public bool _STOP;

    Transform myTransform;

    void Awake()
    {
        instance = this;
        myTransform = transform;
        camConfig = CamConfig.FirstCam();
    }

    void Update()
    {
        if (!_STOP)
        {
            follow(SuperManager.sp.playerManager.players.p[GameConst.activePlayerIndex].position);
        }
    }

    void follow(Vector3 target)
    {
        myTransform.position = target + camConfig.offset;
        myTransform.rotation = Quaternion.Euler(camConfig.angle);
    }

    public void ChangeCam(CamConfig camConfig)
    {
        this.camConfig = camConfig;
    }

    public void RESET()
    {
        // The riders start at z -15, so this is the view from behind the start.
        follow(new Vector3(0, 0, -15));
    }

    public void STOP()
    {
        _STOP = true;
    }

    public void PLAY()
    {
        _STOP = false;
    }
}

using UnityEngine;

/// <summary>
/// Places pooled cars and ramps ahead of the camera in the two lanes; cars drive forward slower
/// than the bike, ramps stand still.
/// </summary>
public class CarManager : MonoBehaviour {

    public Transform MainCam;
    public bool _STOP;

    public CarCache[] caches;

    public float carSegmentLength = 50f;
    public float howFarAheadToFormCar = 150f;
    public float carVelocityZ = 20f;
    public float firstCarAt = 150f;

    private Vector3 carBuildPosition;

    void Awake()
    {
        // setParent must come before Initialize, because Initialize parents each new car.
        for (int i = 0; i < caches.Length; i++)
        {
            caches[i].setParent(transform);
            caches[i].Initialize();
        }
    }

    void Update()
    {
        if (!_STOP)
        {
            // One car or ramp per frame at most, each in a random lane and from a random cache.
            if (carBuildPosition.z - howFarAheadToFormCar < MainCam.position.z)
            {
                carBuildPosition.x = Random.Range(0, 2) == 0 ? GameConst.LeftLaneMid : GameConst.RightLaneMid;
                caches[Random.Range(0, caches.Length)].buildCarAt(carBuildPosition);
                carBuildPosition += carSegmentLength * Vector3.forward;
            }
            for (int i = 0; i < caches.Length; i++)
            {
                caches[i].driveCars(carVelocityZ * GameConst.DeltaTime);
            }
        }
    }

    public void RESET()
    {
        carBuildPosition = new Vector3(0f, 0f, firstCarAt);
        for (int i = 0; i < caches.Length; i++)
        {
            caches[i].ResetCaches();
        }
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

/// <summary>
/// Fixed-size ring pool of one car or ramp prefab; placing more than size reuses the oldest.
/// </summary>
[System.Serializable]
public class CarCache
{
    private Transform parent;

    public GameObject prefab;
    public int size;
    public GameObject[] objects;
    public Transform[] myTransforms;
    public MyBoxCollider[] colliders;
    public CarHitPhysics[] carHitPhysics;
    private int activeIndex;

    public void Initialize()
    {
        objects = new GameObject[size];
        myTransforms = new Transform[size];
        colliders = new MyBoxCollider[size];
        carHitPhysics = new CarHitPhysics[size];
        for (int i = 0; i < size; i++)
        {
            // Copies start behind the start line with their colliders off until they are placed.
            objects[i] = Object.Instantiate(prefab, new Vector3(0, 0, -100), Quaternion.Euler(Vector3.zero)) as GameObject;
            myTransforms[i] = objects[i].transform;
            myTransforms[i].parent = parent;
            colliders[i] = objects[i].GetComponent<MyBoxCollider>();
            colliders[i].isEnabled = false;
            carHitPhysics[i] = objects[i].GetComponent<CarHitPhysics>();
        }
    }

    public void ResetCaches()
    {
        for (int i = 0; i < size; i++)
        {
            myTransforms[i].position = new Vector3(0, 0, -300);
            colliders[i].isEnabled = false;
            carHitPhysics[i].setIsHit(false);
        }
        activeIndex = 0;
    }

    public void buildCarAt(Vector3 position)
    {
        myTransforms[activeIndex].position = position;
        myTransforms[activeIndex].rotation = Quaternion.Euler(Vector3.zero);
        colliders[activeIndex].isEnabled = true;
        carHitPhysics[activeIndex].setIsHit(false);
        activeIndex = activeIndex > size - 2 ? 0 : activeIndex + 1;
    }

    /// <summary>
    /// Moves every placed car that is not a ramp and not hit forward by distance.
    /// </summary>
    public void driveCars(float distance)
    {
        for (int i = 0; i < size; i++)
        {
            if (colliders[i].isEnabled && !carHitPhysics[i].isRamp && !carHitPhysics[i].getIsHit())
            {
                myTransforms[i].position += distance * Vector3.forward;
            }
        }
    }

    public void setParent(Transform parentTransform)
    {
        parent = parentTransform;
    }
}

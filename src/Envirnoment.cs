/*
 * Lays scenery segments ahead of the camera and switches between village and city sets as the
 * build point advances. Envirnoment.Update first decides whether to toggle the type. It then
 * places at most one segment per frame from the active EnvirnomentCache at
 * envirnomentBuildPosition and steps that point forward. Each EnvirnomentCache holds a fixed set
 * of instances that are moved into place in ring order rather than created.
 */
using UnityEngine;
public enum EnvirnomentType
{
    VILLAGE,
    CITY
}

public class Envirnoment : MonoBehaviour {

    public Transform MainCam;
    public bool _STOP;

    public EnvirnomentCache[] caches;

    public EnvirnomentType activeEnvirnomentType;

    /// <summary>
    /// Segments are 5 units apart and are laid until the build point is 30 units past the camera.
    /// </summary>
    public float envirnomentSegmentLength = 5;
    public float howFarAheadToFormEnvirnoment = 30;
    public float MAX_ENVIRNOMENT_DISTANCE = 1000;
    public float MIN_ENVIRNOMENT_DISTANCE = 200;

    private int activeCacheIndex;
    private Vector3 envirnomentBuildPosition = new Vector3(0f, 0f, 0f);

    /// <summary>
    /// z from which the distance to the next type change is measured. It is set ahead of the build
    /// point after each change, so the next window opens later.
    /// </summary>
    private float previousEnvirnomentChangeAt;
    private float timeInChangeWindow = 0;

    void Awake()
    {
        for (int i = 0; i < caches.Length; i++)
        {
            caches[i].setParent(transform);
            caches[i].Initialize2();
        }
    }

    private void toggleEnvirnoment()
    {
        if (activeEnvirnomentType == EnvirnomentType.VILLAGE)
            changeEnvirnomentType(EnvirnomentType.CITY);
        else
            changeEnvirnomentType(EnvirnomentType.VILLAGE);
    }

    // Update is called once per frame
    void Update()
    {
        if (!_STOP)
        {
            bool canChange = true;
            // Distance d is build z minus that mark, and the change window is open while d is
            // between 200 and 600. For example, a change at build z 1000 sets the mark to 1050, so
            // the window reopens once the build point passes 1250.
            if (envirnomentBuildPosition.z - previousEnvirnomentChangeAt > MIN_ENVIRNOMENT_DISTANCE)
            {
                if (envirnomentBuildPosition.z - previousEnvirnomentChangeAt < MIN_ENVIRNOMENT_DISTANCE + 400)
                {
                    timeInChangeWindow += GameConst.DeltaTime;
                    // Random.Range(1, 5) gives 1 to 4, so each frame in the window has a
                    // one-in-four chance. A hit only counts once more than 4 s have been spent in
                    // the window.
                    if (canChange && Random.Range(1, 5) == 4)
                    {
                        if (timeInChangeWindow > 4)
                        {
                            toggleEnvirnoment();
                            previousEnvirnomentChangeAt = envirnomentBuildPosition.z + 50;
                            canChange = false;
                            timeInChangeWindow = 0;
                        }
                    }
                }
                // Fallback once d passes 1000: the type is toggled regardless of chance, and the
                // mark is placed 100 ahead.
                if (envirnomentBuildPosition.z - previousEnvirnomentChangeAt > MAX_ENVIRNOMENT_DISTANCE)
                {
                    canChange = true;
                    timeInChangeWindow = 0;
                    previousEnvirnomentChangeAt = envirnomentBuildPosition.z + 100;
                    toggleEnvirnoment();
                }
            }

            // Builds one segment per frame at most, so a camera moving more than 5 units per frame
            // leaves the build point to catch up.
            if (envirnomentBuildPosition.z - howFarAheadToFormEnvirnoment < MainCam.position.z)
            {
                caches[activeCacheIndex].buildEnvirnomentAt2(envirnomentBuildPosition);
                envirnomentBuildPosition += envirnomentSegmentLength * Vector3.forward;
            }
        }
    }

    /// <summary>
    /// No change for the type already active. Otherwise the first cache with that type is used;
    /// with none, the type stays as it was.
    /// </summary>
    void changeEnvirnomentType(EnvirnomentType type)
    {
        if (type != activeEnvirnomentType)
        {
            for (int i = 0; i < caches.Length; i++)
            {
                if (caches[i].envirnomentType == type)
                {
                    activeCacheIndex = i;
                    activeEnvirnomentType = type;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Always leaves the city type active, restarts building at z 0 and measures the next change
    /// from 0.
    /// </summary>
    public void RESET()
    {
        if (activeEnvirnomentType == EnvirnomentType.VILLAGE)
            changeEnvirnomentType(EnvirnomentType.CITY);
        envirnomentBuildPosition = new Vector3(0f, 0f, 0f);
        previousEnvirnomentChangeAt = 0;
        for (int i = 0; i < caches.Length; i++)
        {
            caches[i].RESET();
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

[System.Serializable]
public class EnvirnomentCache
{
    private Transform parent;
    public EnvirnomentType envirnomentType;

    public GameObject prefab;
    public int size;
    public GameObject[] objects;
	public int [] obNum;
    private int activeIndex;

    /// <summary>
    /// Creates size instances from prefab at z -100 under parent. Awake calls Initialize2 instead.
    /// </summary>
    public void Initialize()
    {
        objects = new GameObject[size];
        for (int i = 0; i < size; i++)
        {
            objects[i] = GameObject.Instantiate(prefab, new Vector3(0, 0, -100), Quaternion.Euler(Vector3.zero)) as GameObject;
            objects[i].transform.parent = parent;
        }
    }
    /// <summary>
    /// Clones each entry already held in objects, so objects must arrive with at least size filled
    /// entries. Each clone replaces its source in the array and gets an obNum of -100.
    /// </summary>
    public void Initialize2()
    {
        obNum = new int[size];
        for (int i = 0; i < size; i++)
        {
            objects[i] = GameObject.Instantiate(objects[i], new Vector3(0, 0, -100), Quaternion.Euler(Vector3.zero)) as GameObject;
            objects[i].transform.parent = parent;
            obNum[i] = -100;
        }
    }
    public void buildEnvirnomentAt(Vector3 position)
    {
        objects[activeIndex].transform.position = position;
        activeIndex = activeIndex > size - 2 ? 0 : activeIndex + 1;
    }
    /// <summary>
    /// Scans up to size slots from activeIndex for one whose obNum is below the current whole
    /// second plus 5 to 7. A found slot is moved to position, and the ring index then steps past
    /// it. A slot at -100, as Initialize2 and RESET leave it, passes at any time from 0 on.
    /// </summary>
    public void buildEnvirnomentAt2(Vector3 position)
    {
        int time = 5 + Random.Range(0, 3);
        for (int i = 0; i < size; i++)
        {
            if (obNum[activeIndex] < (int)Time.time + time)
                break;
            else
            {
                if (activeIndex > size - 2)
                {
                    activeIndex = 0;
                }
                else
                    activeIndex++;
            }
        }
        if (obNum[activeIndex] < (int)Time.time + time)
        {
            objects[activeIndex].transform.position = position;
        }
        activeIndex = activeIndex > size - 2 ? 0 : activeIndex + 1;
    }

    public void setParent(Transform parentTransform)
    {
        parent = parentTransform;
    }

    /// <summary>
    /// Parks all instances at z -700, resets obNum and restarts the ring at slot 0.
    /// </summary>
    public void RESET()
    {
        for (int i = 0; i < size; i++)
        {
            objects[i].transform.position = new Vector3(0, 0, -700);
            obNum[i] = -100;
            activeIndex = 0;
        }
    }
}

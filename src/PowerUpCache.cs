/*
 * Pool of pre-instantiated power-up boxes of one PowerUpBox type. setParent must be called before
 * Initialize, which creates size copies parked at z -100 with their colliders disabled.
 * BuildPowerUpAt then places boxes in round-robin order, and ResetCaches parks them all at z -300
 * with their colliders off and their renderers visible.
 */
using UnityEngine;
public enum PowerUpBox
{
    GHOST_BOX,
    MAGNET_BOX,
    ROCKET_BOX,
    ROCKET_BOX2,
    ROCK_BOX
}

[System.Serializable]
public class PowerUpCache {

    Transform parent;
    public PowerUpBox powerUpBox;

    public GameObject prefab;

    public int size;
    public GameObject[] objects;
    public Transform[] myTransforms;
    public MyBoxCollider[] colliders;

    /// <summary>
    /// Jagged array holding one renderer list per pooled instance.
    /// </summary>
    public Renderer[][] myRenderer;

    int activeIndex;

    MyBoxCollider placedCollider;

	// Use this for initialization
	public void Initialize () {
        objects = new GameObject[size];
        colliders = new MyBoxCollider[size];
        myTransforms = new Transform[size];
        myRenderer = new Renderer[size][];

        for (int i = 0; i < size; i++)
        {
            objects[i] = Object.Instantiate(prefab, new Vector3(0, 0, -100), Quaternion.Euler(Vector3.zero)) as GameObject;
            myTransforms[i] = objects[i].transform;
            myTransforms[i].parent = parent;
            colliders[i] = objects[i].GetComponent<MyBoxCollider>();
            colliders[i].isEnabled = false;
            myRenderer[i] = myTransforms[i].GetComponentsInChildren<Renderer>();
        }
	}

    public void ResetCaches()
    {
        for (int i = 0; i < objects.Length; i++)
        {
            myTransforms[i].position = new Vector3(0, 0, -300);
            colliders[i].isEnabled = false;
            foreach (Renderer rr in myRenderer[i])
            {
                rr.enabled = true;
            }
        }
        activeIndex = 0;
    }

    // returns collider of the placed powerup
    public MyBoxCollider BuildPowerUpAt(Vector3 position)
    {
        placedCollider=colliders[activeIndex];

        colliders[activeIndex].isEnabled = true;
        myTransforms[activeIndex].position = position;

        // Wraps to 0 after the last slot; for size 3 the order is 0, 1, 2, 0. With size 1 it stays
        // at 0.
        activeIndex = (activeIndex > size - 2) ? 0 : activeIndex + 1;
        // Re-shows the renderers of the slot that will be placed next, not the one just placed, so
        // a box hidden on pickup is visible again before reuse. With size 1 these are the same
        // slot.
        foreach (Renderer rr in myRenderer[activeIndex])
        {
            rr.enabled = true;
        }
        return placedCollider;
    }

    public void setParent(Transform parentTransform)
    {
        parent = parentTransform;
    }

}

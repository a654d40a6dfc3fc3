/*
 * Pickup object that carries a Power type and dispatches on it in hitPlayer. Each branch currently
 * ends in blastNdisappear, which hides every renderer collected under the object in Awake. The
 * object itself and its collider are left in place.
 */
using UnityEngine;
public enum Power
{
    GHOST,
    MAGNET,
    ROCK,
    ROCKET
}

public class PowerUp : MonoBehaviour {

    public Power powerType;

    public Renderer[] myRenderers;
	// Use this for initialization
	void Awake () {
        // Renderers are collected once here; children added later are not hidden by
        // blastNdisappear.
        myRenderers = GetComponentsInChildren<Renderer>();
	}

    public void hitPlayer(PlayerScript playerHit)
    {
        switch (powerType)
        {
            case Power.GHOST:
                ghost();
                break;
            case Power.MAGNET:
                magnet();
                break;
            case Power.ROCK:
                rock();
                break;
            case Power.ROCKET:
                rocket();
                break;
        }
    }

    // ghost
    void ghost()
    {
        blastNdisappear();
        
    }

    void magnet()
    {
        blastNdisappear();
        
    }

    void rock()
    {
        blastNdisappear();
        
    }

    void rocket()
    {
        blastNdisappear();
        
    }

    void blastNdisappear()
    {
        foreach (Renderer rr in myRenderers)
        {
            rr.enabled = false;
        }
    }
}

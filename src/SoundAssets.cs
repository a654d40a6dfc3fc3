using UnityEngine;

public class SoundAssets : MonoBehaviour
{
    public static SoundAssets inst;
    public AudioClip rocketFire, rocketHitCar, bikeHitCar, bikeSound, buttonPress,
        ghostBg, magnetBg, rockBg, rockHit, scratching, scratchingHit, purchaseCant, purchase, coin;


    private void Awake()
    {
        // Set in Awake so scripts reading inst from Start find it; the last instance awoken wins.
        inst = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

}

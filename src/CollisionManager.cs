/*
 * Runs every physics tick and tests the active bike against cars, power-ups and enabled coins, and
 * each moving rocket against cars, using the custom box colliders. Hits are passed on to the
 * player, rocket, scoring, sound and particle code. Awake finds the SuperManager among the
 * parent's children. Start then pulls the colliders and caches from the managers it exposes, so
 * collision checks rely on both having run. The _STOP flag gates every check, and the shared
 * CollisionHelper countdown is advanced once per tick before any test, so skip windows are counted
 * in physics ticks.
 */
using UnityEngine;

public class CollisionManager : MonoBehaviour {

    public SuperManager spMan;
    public PlayerManager plMan;

    public PlayerScript[] bikeScripts;

    public GameObject[] cars;
    public GameObject[] bikes;
    public GameObject[] powerUps;

    public MyBoxCollider[] carColliders;
    public MyBoxCollider[] bikeColliders;
    public MyBoxCollider[] powerUpColliders;

    public RocketScript[] rocketScripts;


    private CoinManager coinManager;
    private CoinCache[] coinCaches = new CoinCache[1];
    private int noOfCoinCaches;


    public bool _STOP;

    void Awake()
    {
        spMan = transform.parent.GetComponentInChildren<SuperManager>();
    }

    // Use this for initialization
    void Start () {
        // Colliders with skipCollisionMathFewFramesOnCollision set ignore all hits for 16 physics
        // ticks after any one of them reports a hit.
        CollisionHelper.noOfFramesToSkip = 16;
        plMan = spMan.playerManager;
        coinManager = spMan.coinManager;
        // The cache array is replaced by the coin manager's own array, and the loop bound comes
        // from its cacheSize rather than from the array length.
        coinCaches = coinManager.GetCoinCaches();
        noOfCoinCaches = coinManager.cacheSize;

        InitCarColliders();

        bikes = plMan.players.pGO;
        powerUps = spMan.powerUpManager.powerupsGO;
        // bikeColliders and bikeScripts are parallel to bikes, so both can be indexed by
        // GameConst.activePlayerIndex.
        bikeColliders=new MyBoxCollider[bikes.Length];
        bikeScripts = new PlayerScript[bikes.Length];
        powerUpColliders = spMan.powerUpManager.powerColliders;

        for (int i = 0; i < bikes.Length; i++)
        {
            bikeColliders[i] = bikes[i].GetComponent<MyBoxCollider>();
            bikeScripts[i] = bikes[i].GetComponent<PlayerScript>();
        }

        rocketScripts = SuperManager.sp.rocketManager.getRocketScripts();
    }

    void InitCarColliders()
    {
        // Cars are gathered by tag once, at Start; objects tagged later are not in carColliders.
        cars = GameObject.FindGameObjectsWithTag("car");
        carColliders = new MyBoxCollider[cars.Length];
        for (int i = 0; i < cars.Length; i++)
        {
            carColliders[i] = cars[i].GetComponent<MyBoxCollider>();
        }
    }

    void FixedUpdate()
    {
        if (!_STOP)
        {
            // Advanced before the checks so a hit detected this tick starts a full countdown that
            // is not shortened in the same tick.
            CollisionHelper.MyUpdate();

            checkCollision_RocketVsCar();
            checkCollision_BikeVsRamp();
            checkCollision_BikeVsCar();
            checkCollision_BikeVsPowerUp();

            checkCollision_Coin();
        }
    }

    void checkCollision_Coin()
    {
        Vector3 coinPosition;
        for (int i = 0; i < noOfCoinCaches; i++)
        {
            for (int j = 0; j < coinCaches[i].size; j++)
            {
                if (coinCaches[i].isEnabled[j])
                {
                    coinPosition = coinCaches[i].coinTransform[j].position;
                    // Each coin is treated as a 1 x 1 x 1 box centred on its transform and tested
                    // against the active bike's box.
                    if (bikeColliders[GameConst.activePlayerIndex].checkLooseCollision(coinPosition,1f,1f,1f))
                    {
                        // The coin is disabled as soon as it is picked up, before the sound, score
                        // and particle effects run.
                        coinCaches[i].DisableCoin(j);
                        SoundManager.Instance.Play(SoundAssets.inst.coin, 1, CoinPitchReturner.getCoinPitch());
                        Scoring.instance.addCoins(coinCaches[i].coinValue);
                        PlayerParticleEffects.instance.emitCoinPE();
                    }
                }
            }
        }
    }


    void checkCollision_BikeVsRamp()
    {

    }
    void checkCollision_RocketVsCar()
    {
        foreach (RocketScript rs in rocketScripts)
        {
            // Only rockets with UpdateVelocity set are tested against cars.
            if (rs.UpdateVelocity)
            {
                foreach (MyBoxCollider cc in carColliders)
                {
                    // The car's collider runs the test, so the car's skip flag decides whether the
                    // shared cooldown applies; the && stops disabled cars from testing or starting
                    // the cooldown.
                    if (cc.isEnabled && cc.IsCollidingWith(rs.myBoxCollider))//if car isenabled
                    {
                        rs.RocketColliderHitByCar(cc.myTransform.GetComponent<CarHitPhysics>());
                    }
                }
            }
        }
    }
    void checkCollision_BikeVsCar()
    {
        foreach (MyBoxCollider cc in carColliders)
        {
            // Only the active player's bike is tested; the other bike is never checked against
            // cars.
            if (cc.isEnabled && cc.IsCollidingWith(bikeColliders[GameConst.activePlayerIndex]))//if car isenabled
            {
                bikeScripts[GameConst.activePlayerIndex].bikeColliderHitByCar(cc.myTransform.GetComponent<CarHitPhysics>());
            }
        }
    }

    void checkCollision_BikeVsPowerUp()
    {
        foreach (MyBoxCollider pc in powerUpColliders)
        {
            if (pc.isEnabled && pc.IsCollidingWith(bikeColliders[GameConst.activePlayerIndex]))//if Power isenabled and is colliding with bike
            {
                Debug.Log("PowerUp");
                bikeScripts[GameConst.activePlayerIndex].bikeColliderHitByPower(pc.myTransform.GetComponent<PowerUp>());
                // The collider is switched off right after pickup so the same box is not collected
                // again on the next tick.
                pc.isEnabled = false;
            }
        }
    }
    void checkCollision_RocketsVsCar()
    {

    }

    public void RESET()
    {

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

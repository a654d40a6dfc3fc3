/*
 * Spawns power-up boxes ahead of the camera as it moves along +z. Awake builds every pool under
 * this transform, then gathers the PowerUp components found in its children into parallel arrays
 * that CollisionManager reads. Each Update, once the camera comes within howFarAheadToFormPowerUp
 * of the next build position, it makes one weighted random roll from the upgrade levels in
 * preferences. The build position advances by powerUpDelayDistance after each roll, and by an
 * extra 100 when a box was placed. STOP and PLAY toggle spawning, and RESET moves the position
 * back and parks every pool.
 */
using UnityEngine;

public class PowerUpManager : MonoBehaviour {


    public Transform MainCam;

    public PowerUpCache[] powerBoxes;
    public PowerUpBox activePowerUpType;
    private int activeCacheIndex;

    public GameObject[] powerupsGO;
    public PowerUp[] powerUps;
    public MyBoxCollider[] powerColliders;

    public Prefrences pref;
    // Use this for initialization
    void Awake() {
        // Pools are built before GetComponentsInChildren so that their instantiated boxes,
        // parented here, can be found.
        for (int i = 0; i < powerBoxes.Length; i++)
        {
            powerBoxes[i].setParent(transform);
            powerBoxes[i].Initialize();
        }

        powerUps = GetComponentsInChildren<PowerUp>();
        powerColliders = new MyBoxCollider[powerUps.Length];
        powerupsGO = new GameObject[powerUps.Length];
        for (int i = 0; i < powerUps.Length; i++)
        {
            powerupsGO[i] = powerUps[i].gameObject;
            powerColliders[i] = powerUps[i].GetComponent<MyBoxCollider>();
        }

        
    }

    public bool _STOP;

    public float powerUpDelayDistance=10f;
    public float howFarAheadToFormPowerUp=200f; 
    
    Vector3 powerUpBuildPosition=new Vector3(0,2,100);
    
    void Start () {
        pref = GameConst.pref;
	}

    

	// Update is called once per frame
	void Update () {
        if (!_STOP)
        {
            // With the build z at 100 and the look-ahead at 200, this fires once the camera passes
            // z -100. There is at most one roll per frame, so a large camera jump takes several
            // frames to catch up.
            if ((powerUpBuildPosition.z - howFarAheadToFormPowerUp) < MainCam.position.z)
            {
                SpawnRandomPowerup();
                powerUpBuildPosition = powerUpDelayDistance * Vector3.forward + powerUpBuildPosition;
            }
        }
	}

    public void RESET()
    {
        // Restarts the build position at z 100 and parks every pooled box.
        powerUpBuildPosition = new Vector3(0, 0, 100);
        for (int i = 0; i < powerBoxes.Length; i++)
        {
            powerBoxes[i].ResetCaches();
        }
    }
    public void PLAY()
    {
        _STOP = false;
    }
    public void STOP()
    {
        _STOP = true;
    }
    public void PrepareNewRun()
    {
        RESET();
    }

    void SpawnRandomPowerup2()
    {
        // The levels are stored in float fields, so the divisions below give fractions rather than
        // integer results.
        totalLevel = pref.GhostLvl + pref.MagnetLvl + pref.RocketLvl + pref.RockLvl;
        ghostLvl = pref.GhostLvl;
        magnetLvl = pref.MagnetLvl;
        rocketLvl = pref.RocketLvl;
        rockLvl = pref.RockLvl;

        // The roll lies in [0, 4 + bonus), where the bonus is 0 above total 12, 0.2 above 9, 0.4
        // above 7, and 0.5 otherwise. Only values in [1, 2] spawn a box. For example, with all
        // levels at 1 the total is 4, the range is [0, 4.5), and the chance of spawning is about 1
        // in 4.5.
        float randomLevel = Random.Range(0.0f, (4 + (totalLevel > 12 ? 0.0f : (totalLevel > 9 ? 0.2f : (totalLevel > 7 ? 0.4f : 0.5f)))));
        if (randomLevel>=1f && randomLevel<=2f)
        {
            // Shifts the roll into [0, 1], which is then matched against the cumulative share of
            // each level. Since IsBetween includes both ends, a value on a boundary goes to the
            // earlier type.
            randomLevel--;
            float start = 0;
            float GhostLvlDEnd = ghostLvl / totalLevel;
            float MagnetLvlDEnd = GhostLvlDEnd + magnetLvl / totalLevel;
            float RocketLvlDEnd = MagnetLvlDEnd + rocketLvl / totalLevel;
            float RockLvlDEnd = RocketLvlDEnd + rockLvl / totalLevel;

            if (IsBetween(randomLevel, start, GhostLvlDEnd)){
                //spawn ghost mode box
                changePowerUpType(PowerUpBox.GHOST_BOX);
            }
            else if (IsBetween(randomLevel, GhostLvlDEnd, MagnetLvlDEnd))
            {
                //spawn  magnet mode box
                changePowerUpType(PowerUpBox.MAGNET_BOX);
            }
            else if (IsBetween(randomLevel, MagnetLvlDEnd, RocketLvlDEnd))
            {
                //spawnrocket mode
                if (rocketLvl > 2)
                {
                    // A rocket level above 2 uses the second rocket pool.
                    changePowerUpType(PowerUpBox.ROCKET_BOX2);
                }
                else
                {
                    changePowerUpType(PowerUpBox.ROCKET_BOX);
                }
            }
            else if (IsBetween(randomLevel, RocketLvlDEnd, RockLvlDEnd))
            {
                //spawn rock mode
                changePowerUpType(PowerUpBox.ROCK_BOX);
            }

            //set powerup at powerUpBuildPosition
            Debug.Log(powerUpBuildPosition.z.ToString());
            previousPowerUpWaitingForDisabling=powerBoxes[activeCacheIndex].BuildPowerUpAt(powerUpBuildPosition);
            powerUpBuildPosition.z += 100;
        }
    }

    void SpawnRandomPowerup()
    {
        totalLevel = pref.GhostLvl + pref.MagnetLvl + pref.RocketLvl + pref.RockLvl;
        ghostLvl = pref.GhostLvl;
        magnetLvl = pref.MagnetLvl;
        rocketLvl = pref.RocketLvl;
        rockLvl = pref.RockLvl;


        // Random.Range with ints excludes the maximum, so the roll runs from 0 to 15 + extra,
        // where extra is 1 above total 12, 2 above 9, 3 above 7, and 4 otherwise. Rolls 1, 3, 5
        // and 7 always spawn one of the four types; 9, 11, 13 and 15 spawn only if that type's
        // level is above 2; every other value spawns nothing. With a total of 13 the chance is 4
        // in 17 plus the level bonuses; with a total of 4 it is 4 in 20.
        int randomChoice = Random.Range(0, (16 + (totalLevel > 12 ? 1 : (totalLevel > 9 ? 2 : (totalLevel > 7 ? 3 : 4)))));

        bool done=false;
        switch (randomChoice)
        {
            case 1:
                //spawn ghost mode box
                changePowerUpType(PowerUpBox.GHOST_BOX);
                done = true;
                break;
            case 3:
                //spawn  magnet mode box
                changePowerUpType(PowerUpBox.MAGNET_BOX);
                done = true;
                break;
            case 5:
                //spawnrocket mode
                changePowerUpType(PowerUpBox.ROCKET_BOX);
                done = true;
                break;
            case 7:
                //spawn rock mode
                changePowerUpType(PowerUpBox.ROCK_BOX);
                done = true;
                break;
            case 9:
                if (ghostLvl > 2)
                {
                    changePowerUpType(PowerUpBox.GHOST_BOX);
                    done = true;
                }
                break;
            case 11:
                if (magnetLvl > 2)
                {
                    changePowerUpType(PowerUpBox.MAGNET_BOX);
                    done = true;
                }
                break;
            case 13:
                if (rocketLvl > 2)
                {
                    changePowerUpType(PowerUpBox.ROCKET_BOX);
                    done = true;
                }
                break;
            case 15:
                if (rockLvl > 2)
                {
                    changePowerUpType(PowerUpBox.ROCK_BOX);
                    done = true;
                }
                break;
            case 17:
            case 19:
            case 20:
                break;
        }

        if (done)
        {
            //set powerup at powerUpBuildPosition
            previousPowerUpWaitingForDisabling = powerBoxes[activeCacheIndex].BuildPowerUpAt(powerUpBuildPosition);
            // Combined with the 10 that Update adds afterwards, a successful spawn moves the next
            // build point 110 further on.
            powerUpBuildPosition.z += 100;
            done = false;
        }
    }

    /// <summary>
    /// Copies of the preference levels, refreshed on every roll.
    /// </summary>
    float totalLevel;
    float ghostLvl;
    float magnetLvl;
    float rocketLvl;
    float rockLvl;
   
    /// <summary>
    /// Holds the collider of the most recently placed box.
    /// </summary>
    MyBoxCollider previousPowerUpWaitingForDisabling;
    
    bool IsBetween(float n,float min,float max)
    {
        return n >= min && n <= max;
    }

    // change the current power up type to type specified
    void changePowerUpType(PowerUpBox type)
    {
        // A changed type selects the first pool whose powerUpBox matches; if no pool matches, the
        // previous activeCacheIndex stays in use.
        if (type != activePowerUpType)
        {
            for (int i = 0; i < powerBoxes.Length; i++)
            {
                if (powerBoxes[i].powerUpBox == type)
                {
                    activeCacheIndex = i;
                    activePowerUpType = type;
                    break;
                }
            }
        }
    }

}

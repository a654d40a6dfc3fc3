/*
 * Spawns collectible coins ahead of the camera and controls their colour, layout and magnet pull.
 * CoinManager.Update picks a row pattern on one timer and swaps between the gold and red CoinCache
 * on another. It then calls MakeCoin, which lays at most one row per frame at coinBuildPosition
 * and steps that point forward by coinSegmentLength. Each CoinCache is a fixed ring of pre-made
 * coins that buildCoinAt reuses in order, so placing a new coin moves the oldest one.
 * CoinPitchReturner is a static pitch value that rises on each getCoinPitch call and that this
 * Update lets fall back every frame, even while stopped.
 */
using UnityEngine;
public enum CoinType
{
    GOLD,
    RED
}

/// <summary>
/// Update's random pick can yield every value here except SNAKE_INTERSECTING, which MakeCoin still
/// handles if the field is set directly.
/// </summary>
public enum CoinPatternTypes
{
    NO_COIN,
    LEFT,
    LEFT_TWO,
    RIGHT,
    RIGHT_TWO,
    MID,
    OUTTER_TWO,
    ALL_THREE,
    SNAKE,
    SNAKE_DOUBLE,
    SNAKE_INTERSECTING
}

public class CoinManager : MonoBehaviour {

    /// <summary>
    /// RESET moves the build point to z 100. With howFarAheadToFormCoin at 90, the first row
    /// appears only once the camera's z passes 10.
    /// </summary>
    public const float resetBuildPosZTo = 100f;

    /// <summary>
    /// While true, Update does nothing but let the coin pitch decay. STOP and PLAY set it.
    /// </summary>
    public bool _STOP;
    public Transform MainCam;
    public int cacheSize;

    /// <summary>
    /// changeCoinType finds entries by coinType, so a type with no entry here is never activated.
    /// activeCacheIndex points into this array.
    /// </summary>
    public CoinCache[] caches;

    public CoinType activeCoinType;
    public int activeCacheIndex;
    public CoinPatternTypes activeCoinPatternType;

    private float x;
    private float changeCoinPattrnCounter;
    /// <summary>
    /// Gold and red time are counted separately, and each counter is cleared only when its own
    /// limit fires, so a touch toggle leaves the partial count in place.
    /// </summary>
    public float changeCoinToRedCounter;
    public float changeCoinToGoldCounter;

    public float coinSegmentLength = 10;
    public float howFarAheadToFormCoin = 90;
    private Vector3 coinBuildPosition = new Vector3(0f, 0.1f, 0f);
    /// <summary>
    /// Lane offset: rows put coins at x -4, 0 and +4 for left, middle and right, and the two-coin
    /// side patterns add a coin at ±2.
    /// </summary>
    public Vector3 xDisplacmentVec = new Vector3(4f, 0f, 0f);
    /// <summary>
    /// Seconds a coin pattern lasts before a coin-free gap replaces it.
    /// </summary>
    private float changeCoinPattrnAfter = 4;

    /// <summary>
    /// Both are indexed by GameConst.pref.Coin2Lvl, the coin upgrade's level, so that level must stay
    /// within 0..4. Gold lasts COIN_CHANGE_AFTER seconds and red lasts COIN2_TIME_SPAN; at level 1
    /// that is 30 s gold, then 5 s red.
    /// </summary>
    public static readonly float[] COIN_CHANGE_AFTER = { 10, 30, 25, 20, 15 };
    public static readonly float[] COIN2_TIME_SPAN = { 10, 5, 6, 7, 8 };

    /// <summary>
    /// setParent must run before Initialize, because Initialize parents each new instance to the
    /// stored transform.
    /// </summary>
    void Awake()
    {
        for (int i = 0; i < caches.Length; i++)
        {
            caches[i].setParent(transform);
            caches[i].Initialize();
        }
    }

    void Update()
    {
        CoinPitchReturner.updatePitch();
        if (!_STOP)
        {
            // Each frame with two or more touches flips the coin type, so holding two fingers
            // toggles it every frame.
            if (Input.touchCount > 1)
            {
                if (activeCoinType == CoinType.RED)
                    changeCoinType(CoinType.GOLD);
                else
                    changeCoinType(CoinType.RED);
            }

            // NO_COIN adds twice more, for three times the normal rate: a pattern lasts just over
            // 4 s, and the gap after it lasts about 1.34 s.
            changeCoinPattrnCounter += GameConst.DeltaTime;
            if (activeCoinPatternType == CoinPatternTypes.NO_COIN)
                changeCoinPattrnCounter += GameConst.DeltaTime * 2;

            if (changeCoinPattrnCounter > changeCoinPattrnAfter)
            {
                // A pattern is always followed by a gap. Only the end of a gap picks a new
                // pattern.
                if (activeCoinPatternType != CoinPatternTypes.NO_COIN)
                {
                    activeCoinPatternType = CoinPatternTypes.NO_COIN;
                }
                else
                {
                    // The integer overload returns 1 to 15. Values 5 and 11 to 15 leave NO_COIN in
                    // place, so 6 of 15 picks add another gap instead of coins.
                    switch (Random.Range(1, 16))
                    {
                        case 1:
                            activeCoinPatternType = CoinPatternTypes.ALL_THREE;
                            break;
                        case 2:
                            activeCoinPatternType = CoinPatternTypes.LEFT;
                            break;
                        case 3:
                            activeCoinPatternType = CoinPatternTypes.LEFT_TWO;
                            break;
                        case 4:
                            activeCoinPatternType = CoinPatternTypes.MID;
                            break;
                        case 5:
                            activeCoinPatternType = CoinPatternTypes.NO_COIN;
                            break;
                        case 6:
                            activeCoinPatternType = CoinPatternTypes.OUTTER_TWO;
                            break;
                        case 7:
                            activeCoinPatternType = CoinPatternTypes.RIGHT;
                            break;
                        case 8:
                            activeCoinPatternType = CoinPatternTypes.RIGHT_TWO;
                            break;
                        case 9:
                            activeCoinPatternType = CoinPatternTypes.SNAKE;
                            break;
                        case 10:
                            activeCoinPatternType = CoinPatternTypes.SNAKE_DOUBLE;
                            break;
                        default:
                            break;
                    }
                }
                changeCoinPattrnCounter = 0;
            }

            if (activeCoinType == CoinType.GOLD)
            {
                changeCoinToRedCounter += GameConst.DeltaTime;
                // The check uses >, so the swap comes on the first frame after the limit is
                // passed, and the counter is cleared rather than keeping the overshoot.
                if (changeCoinToRedCounter > COIN_CHANGE_AFTER[GameConst.pref.Coin2Lvl])
                {
                    changeCoinType(CoinType.RED);
                    changeCoinToRedCounter = 0;
                }
            }
            else if (activeCoinType == CoinType.RED)
            {
                changeCoinToGoldCounter += GameConst.DeltaTime;
                if (changeCoinToGoldCounter > COIN2_TIME_SPAN[GameConst.pref.Coin2Lvl])
                {
                    changeCoinType(CoinType.GOLD);
                    changeCoinToGoldCounter = 0;
                }
            }

            // Runs after the pattern and type updates, so a change made this frame already shapes
            // the row built this frame.
            MakeCoin();
            magnetUpdate();
        }
    }

    void magnetUpdate()
    {
        // Coins are pulled only while the active player's magnet flag is set. That player's
        // position is passed to every cache, gold and red alike.
        if (SuperManager.sp.playerManager.players.playerScript[GameConst.activePlayerIndex].playerInfo.isMagnet)
        {
            for (int i = 0; i < caches.Length; i++)
            {
                caches[i].magnetUpdate(SuperManager.sp.playerManager.players.p[GameConst.activePlayerIndex].position);
            }
        }
    }

    public void RESET()
    {
        // Restarts rows at z 100 and parks every coin out of sight. The current pattern, coin type
        // and timers are kept.
        coinBuildPosition = new Vector3(0f, 0.1f, resetBuildPosZTo);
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

    /// <summary>
    /// Each pattern method builds at most one row per call. When the camera moves more than
    /// coinSegmentLength in a frame, the build point falls behind and catches up over later frames.
    /// </summary>
    void MakeCoin()
    {
        switch (activeCoinPatternType)
        {
            case CoinPatternTypes.NO_COIN:
                noCoinPattern();
                break;
            case CoinPatternTypes.LEFT:
                leftCoinPattern();
                break;
            case CoinPatternTypes.LEFT_TWO:
                leftTwoCoinPattern();
                break;
            case CoinPatternTypes.RIGHT:
                rightCoinPattern();
                break;
            case CoinPatternTypes.RIGHT_TWO:
                rightTwoCoinPattern();
                break;
            case CoinPatternTypes.MID:
                midCoinPattern();
                break;
            case CoinPatternTypes.OUTTER_TWO:
                outerTwoCoinPattern();
                break;
            case CoinPatternTypes.ALL_THREE:
                allThreeCoinPattern();
                break;
            case CoinPatternTypes.SNAKE:
                snakeCoinPattern();
                break;
            case CoinPatternTypes.SNAKE_DOUBLE:
                snakeDoubleCoinPattern();
                break;
            case CoinPatternTypes.SNAKE_INTERSECTING:
                snakeIntersectingCoinPattern();
                break;
        }
    }

    void changeCoinType(CoinType type)
    {
        // A request for the active type does nothing. Otherwise the first cache whose coinType
        // matches becomes active; if none matches, both the index and activeCoinType stay
        // unchanged.
        if (type != activeCoinType)
        {
            for (int i = 0; i < caches.Length; i++)
            {
                if (caches[i].coinType == type)
                {
                    activeCacheIndex = i;
                    activeCoinType = type;
                    break;
                }
            }
        }
    }

    void noCoinPattern()
    {
        // The build point still advances during a gap, so rows stay on the 10-unit grid and no
        // coins pile up at one z.
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    void leftCoinPattern()
    {
        // Shared test in every pattern: a row is due once its z minus the lookahead is behind the
        // camera. For example, camera at 15 and build point at 100 gives 10 < 15, so the row at
        // 100 is built and the point moves to 110.
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition - xDisplacmentVec);
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    void rightCoinPattern()
    {
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition + xDisplacmentVec);
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    void midCoinPattern()
    {
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition);
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    void leftTwoCoinPattern()
    {
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition - xDisplacmentVec);
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition - xDisplacmentVec / 2);
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    void rightTwoCoinPattern()
    {
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition + xDisplacmentVec);
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition + xDisplacmentVec / 2);
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    void outerTwoCoinPattern()
    {
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition + xDisplacmentVec);
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition - xDisplacmentVec);
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    void allThreeCoinPattern()
    {
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition);
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition + xDisplacmentVec);
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition - xDisplacmentVec);
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    void snakeCoinPattern()
    {
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            // x follows 4·sin(z/20), swinging between -4 and +4 with one full wave about every 126
            // units of z, roughly every 12 to 13 rows.
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition + Mathf.Sin(coinBuildPosition.z / 20) * xDisplacmentVec);
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    void snakeDoubleCoinPattern()
    {
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            float wave = Mathf.Sin(coinBuildPosition.z / 20);
            // Both coins ride the wave scaled by 0.85 and are shifted by ±x/16. With x at 4 they
            // sit at 3.4·wave ± 0.85, a pair 1.7 units apart that moves together.
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition + (wave + xDisplacmentVec.x / 16) * xDisplacmentVec * 0.85f);
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition + (wave - xDisplacmentVec.x / 16) * xDisplacmentVec * 0.85f);
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    void snakeIntersectingCoinPattern()
    {
        if (coinBuildPosition.z - howFarAheadToFormCoin < MainCam.position.z)
        {
            float wave = Mathf.Sin(coinBuildPosition.z / 20);
            // Mirrored waves: the two coins swap sides and meet at x 0 wherever sin(z/20) is 0,
            // about every 63 units of z.
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition + wave * xDisplacmentVec);
            caches[activeCacheIndex].buildCoinAt(coinBuildPosition - wave * xDisplacmentVec);
            coinBuildPosition += coinSegmentLength * Vector3.forward;
        }
    }

    public CoinCache[] GetCoinCaches()
    {
        return caches;
    }
}

/// <summary>
/// A fixed pool of size coins of one type. objects, coinTransform and isEnabled are parallel arrays
/// indexed by slot, and activeIndex is the next slot buildCoinAt will reuse.
/// </summary>
[System.Serializable]
public class CoinCache
{
    private Transform parent;
    public CoinType coinType;
    public int coinValue;

    public GameObject prefab;
    public int size;
    public GameObject[] objects;
    public Transform[] coinTransform;
    public bool[] isEnabled;
    private int activeIndex;
    /// <summary>
    /// DisableCoin moves a coin by this offset, -30 in z, instead of deactivating the object.
    /// </summary>
    private Vector3 shiftBehindCamAfterHitDistanceVec = new Vector3(0f, 0f, -30f);

    /// <summary>
    /// Allocates the arrays and one instance per slot at z -100, all disabled. The parent should be
    /// set first, as CoinManager.Awake does.
    /// </summary>
    public void Initialize()
    {
        objects = new GameObject[size];
        coinTransform = new Transform[size];
        isEnabled = new bool[size];
        for (int i = 0; i < size; i++)
        {
            objects[i] = GameObject.Instantiate(prefab, new Vector3(0, 0, -100), Quaternion.Euler(Vector3.zero)) as GameObject;
            coinTransform[i] = objects[i].transform;
            coinTransform[i].parent = parent;
            isEnabled[i] = false;
        }
    }

    /// <summary>
    /// Clearing the flag takes the coin out of magnetUpdate. The slot stays in the ring and is
    /// reused when buildCoinAt reaches it.
    /// </summary>
    public void DisableCoin(int i)
    {
        isEnabled[i] = false;
        coinTransform[i].position += shiftBehindCamAfterHitDistanceVec;
    }

    /// <summary>
    /// Overwrites the current slot whether or not it is enabled, then advances the ring. With size
    /// 5, slots go 0 to 4, then back to 0 because 4 &gt; 3. Size must be at least 1; with 1, the
    /// same slot is reused every time.
    /// </summary>
    public void buildCoinAt(Vector3 position)
    {
        coinTransform[activeIndex].position = position;
        isEnabled[activeIndex] = true;
        activeIndex = activeIndex > size - 2 ? 0 : activeIndex + 1;
    }

    public void setParent(Transform parentTransform)
    {
        parent = parentTransform;
    }

    /// <summary>
    /// Parks every coin at z -200, disables it and restarts the ring at slot 0.
    /// </summary>
    public void ResetCaches()
    {
        for (int i = 0; i < size; i++)
        {
            coinTransform[i].position = new Vector3(0, 0, -200);
            isEnabled[i] = false;
        }
        activeIndex = 0;
    }

    public void magnetUpdate(Vector3 bikePosition)
    {
        for (int i = 0; i < size; i++)
        {
            if (isEnabled[i])
            {
                Vector3 coinPos = coinTransform[i].position;
                // Only enabled coins within 15 units of the bike along z are pulled. Their z is
                // left as it is.
                if (Mathf.Abs(bikePosition.z - coinPos.z) < 15)
                {
                    // x moves by the fraction (15 - dz)/15 of the gap to the bike, where dz is
                    // coin z minus bike z. A coin 5 ahead moves 2/3 of the way; one level with the
                    // bike lands on its x; one 5 behind gets 20/15 and lands past it. y moves
                    // halfway toward 1 above the bike each frame.
                    coinTransform[i].position = new Vector3(
                        -(15 - (coinPos.z - bikePosition.z)) / 15 * (coinPos.x - bikePosition.x) + coinPos.x,
                        Mathf.Lerp(coinPos.y, bikePosition.y + 1, 0.5f),
                        coinPos.z);
                }
            }
        }
    }
}

/// <summary>
/// Each getCoinPitch call raises the pitch one step and rearms a one-second timer. When the timer
/// runs out, updatePitch drops the pitch back to base.
/// </summary>
public class CoinPitchReturner
{
    private static float pitchResetCountDown;

    private static float BASE_PITCH = 0.94f;
    private static float MAX_PITCH = 1.23f;
    private static float DELTA_PITCH = 0.01f;
    private static float PITCH_COUNTDOWN = 1f;
    /// <summary>
    /// Starts at 0.95, so before any reset the first call returns 0.96. After reset, the first call
    /// returns 0.95.
    /// </summary>
    private static float currentPitch = 0.95f;

    public static void updatePitch()
    {
        // Driven from CoinManager.Update with the game's delta time, so the countdown holds while
        // DeltaTime is 0.
        if (pitchResetCountDown > 0)
            pitchResetCountDown -= GameConst.DeltaTime;
        else
            currentPitch = BASE_PITCH;
    }

    public static float getCoinPitch()
    {
        pitchResetCountDown = PITCH_COUNTDOWN;
        // Rises by 0.01 while below the cap. From 0.94 it takes about 29 calls, each within a
        // second of the last, to reach about 1.23, and it stays there.
        if (currentPitch < MAX_PITCH)
            currentPitch += DELTA_PITCH;
        return currentPitch;
    }

    public static void reset()
    {
        // Drops to base pitch at once and clears the timer, so the next call starts the climb from
        // 0.94.
        currentPitch = BASE_PITCH;
        pitchResetCountDown = 0;
    }
}

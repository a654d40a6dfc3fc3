/*
 * Holds game-wide static state: current view, active player, lane centres, power-up tables, loaded
 * preferences and pause state. It also keeps a frame delta that other scripts read instead of
 * Time.deltaTime. One GameConst instance in the scene fills these in Awake and Start and updates
 * them each frame.
 */
using UnityEngine;
public enum View
{
    Loading,
    MainMenu,
    Settings,
    GameScreen,
    CharacterSclect,
    PowerUpUpgrede,
    UtilitiesBuy
}

[System.Serializable]
public class GameConst : MonoBehaviour {

    public static View currentView;

    public static int activePlayerIndex = 0;

    public static float LeftLaneMid = -4.7f;
    public static float RightLaneMid = 4.7f;

    public enum GameRuningState { PAUSED, RUNNING, IS_RESUMING, IS_PAUSING }

    public static class Info
    {
        /// <summary>
        /// Each table has five entries, so any index into them must lie in 0..4.
        /// </summary>
        public static readonly float[] _ghostPowerTime = {10,7,10,13,16};
        public static readonly float[] _magnetPowerTime = { 10, 7, 10, 13, 16 };
        public static readonly int[] _rocketMaxNo = { 10, 4, 6, 8, 10 };
        public static readonly float[] _rockPowerTime = { 10, 7, 10, 13, 16 };
    }

    private static float _deltaTime = 0;
    private static float _fixedDeltaTime = 0;
    private static float defaultFixedDeltaTime = 0;

    public SuperManager superMan;
    public GameConst obj;

    public static Prefrences pref;

    public static GameRuningState runningState;

    void Awake()
    {
        obj = this;
        pref = new Prefrences();
        // Loaded in Awake so pref exists before any Update reads pref.Coin2Lvl.
        pref.loadPrefs();
    }

    void Start()
    {
        currentView = View.MainMenu;
        _deltaTime = 0;
        _fixedDeltaTime = 0;
		defaultFixedDeltaTime = Time.fixedDeltaTime;
        runningState = GameRuningState.RUNNING;
        Time.timeScale = 1;
    }

    void Update()
    {
        // Copied from Time.deltaTime, which Unity scales by timeScale, so it reads 0 while paused.
        DeltaTime = Time.deltaTime;
        SmoothAcceleration.smoothUpdate(Input.acceleration);
		
        switch (runningState)
        {
            case GameRuningState.IS_RESUMING:
                // Lerping from t toward 1 + t at 0.005 adds 0.005 per frame, so resuming from 0
                // takes about 181 frames before the 0.90 check snaps the scale to 1.
                // fixedDeltaTime is scaled along with it, so physics steps per real second stay
                // constant.
                Time.timeScale = Mathf.Lerp(Time.timeScale, 1+ Time.timeScale, 0.005f);
                Time.fixedDeltaTime = Time.timeScale * defaultFixedDeltaTime;
                if(Time.timeScale > 0.90f)
                {
                    Time.timeScale = 1;
                    Time.fixedDeltaTime = defaultFixedDeltaTime;
                    runningState = GameRuningState.RUNNING;
                }
                break;
        }
    }

    void FixedUpdate()
    {
        FixedDeltaTime = Time.fixedDeltaTime;
    }

    /// <summary>
    /// Stops scaled time at once and zeroes DeltaTime for any script that reads it later in the
    /// same frame.
    /// </summary>
    public static void pauseGame()
    {
        if (runningState != GameRuningState.PAUSED)
        {
            Time.timeScale = 0;
            DeltaTime = 0;
            runningState = GameRuningState.PAUSED;
        }
    }

    public static void resumeGame()
    {
        // Acts only from PAUSED, so a slow resume already in progress is not cut short.
        if (runningState == GameRuningState.PAUSED)
        {
            Time.timeScale = 1;
            Time.fixedDeltaTime = defaultFixedDeltaTime;
            runningState = GameRuningState.RUNNING;
        }
    }

    public static void resumeGameSlowly()
    {
        if (runningState == GameRuningState.PAUSED)
        {
            runningState = GameRuningState.IS_RESUMING;
        }
    }

    public static float DeltaTime
    {
        get { return _deltaTime; }
        set { _deltaTime = value; }
    }
    public static float FixedDeltaTime
    {
        get { return _fixedDeltaTime; }
        set { _fixedDeltaTime = value; }
    }
}

/*
 * Central hub for a gameplay session. On Awake it finds each manager in the scene, publishes
 * itself through the static sp field and keeps the screen from sleeping. STOP, Reset and PLAY send
 * the same command to the managers, and StartRun calls them in that order to begin a fresh run.
 * RunEnded saves the score and swaps the HUD for the death screen once per run.
 */
using UnityEngine;

public class SuperManager : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake. MultiAtlasMy.Start and HUD.Update read it, which works because Unity runs
	/// Awake on scene objects before any Start.
	/// </summary>
	public static SuperManager sp;

	//Manager and Spawner References.
	public CarManager carManager;
	public CoinManager coinManager;
	public CollisionManager collisionManager;
	public InputManager inputManager;
	public RoadManager roadManager;
	public PlayerManager playerManager;
	public PowerUpManager powerUpManager;
	public RocketManager rocketManager;
	public Envirnoment envirnoment;
	public CameraFollow cameraFollower;
	public Scoring scoring;
	public StateSoundManager stateSoundManager;
	public TutorialManager tutorialManager;
	/// <summary>
	/// Guards RunEnded so it acts once per run; StartRun re-arms it.
	/// </summary>
	bool runNotEndedYet = true;
	void Awake () {
		carManager = GameObject.FindObjectOfType(typeof(CarManager)) as CarManager;
		coinManager = GameObject.FindObjectOfType(typeof(CoinManager)) as CoinManager;
		collisionManager = GameObject.FindObjectOfType(typeof(CollisionManager)) as CollisionManager;
		inputManager = GameObject.FindObjectOfType(typeof(InputManager)) as InputManager;
		roadManager = GameObject.FindObjectOfType(typeof(RoadManager)) as RoadManager;
		playerManager = GameObject.FindObjectOfType(typeof(PlayerManager)) as PlayerManager;
		powerUpManager = GameObject.FindObjectOfType(typeof(PowerUpManager)) as PowerUpManager;
		rocketManager = GameObject.FindObjectOfType(typeof(RocketManager)) as RocketManager;
		envirnoment = GameObject.FindObjectOfType(typeof(Envirnoment)) as Envirnoment;
		cameraFollower = GameObject.FindObjectOfType(typeof(CameraFollow)) as CameraFollow;
		scoring = GameObject.FindObjectOfType(typeof(Scoring)) as Scoring;
		stateSoundManager = GameObject.FindObjectOfType(typeof(StateSoundManager)) as StateSoundManager;
		tutorialManager = GameObject.FindObjectOfType(typeof(TutorialManager)) as TutorialManager;
		
		sp = this;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		
	}
	/// <summary>
	/// Returns the managers to their starting state but does not stop them. The callers shown pair
	/// it with STOP or StartRun.
	/// </summary>
	public void Reset(){
		carManager.RESET();
		roadManager.RESET();	
		envirnoment.RESET ();
		playerManager.RESET();
		coinManager.RESET ();
		cameraFollower.RESET();
		scoring.RESET();
		powerUpManager.RESET();
		rocketManager.RESET();
		stateSoundManager.RESET();
		PlayerParticleEffects.instance.ResetPopText();
		tutorialManager.instance.RESET();
	}
	public void STOP(){
		carManager.STOP();
		roadManager.STOP ();
		envirnoment.STOP();
		playerManager.STOP();
		coinManager.STOP();
		collisionManager.STOP();
		cameraFollower.STOP();
		scoring.STOP();
		powerUpManager.STOP();
		rocketManager.STOP();
		stateSoundManager.STOP();
		tutorialManager.STOP();
	}
	public void PLAY(){
		carManager.PLAY();
		roadManager.PLAY();
		envirnoment.PLAY ();
		playerManager.PLAY();
		coinManager.PLAY();
		collisionManager.PLAY();
		cameraFollower.PLAY();
		scoring.PLAY ();
		powerUpManager.PLAY();
		rocketManager.PLAY();
		stateSoundManager.PLAY();
		tutorialManager.PLAY();
	}
	/// <summary>
	/// Everything starts stopped, and nothing runs until StartRun.
	/// </summary>
	void Start () {
		STOP();
	}
	
	void Update () {
	}
	/// <summary>
	/// The active rider is set from preferences first. The managers are then stopped, reset and
	/// started, so a run started mid-play still begins clean.
	/// </summary>
	public void StartRun(){
		playerManager.SetActivePlayer(GameConst.pref.getActiveRiderIndex ());
		runNotEndedYet = true;
		STOP();
		Reset();
		PLAY();
	}
	public void RunEnded(){
		// Later calls in the same run do nothing, so the score is saved and the death screen shown
		// only once.
		if(runNotEndedYet){
			scoring.SaveScore();
			HUD.instance.Hide();
			DeathScreen.instance.Show();
			// The tutorial is stopped and reset so the next run can start it again from its first
			// hint.
			tutorialManager.STOP();
			tutorialManager.RESET();
			
			runNotEndedYet = false;
		}
	}
}

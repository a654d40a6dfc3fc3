/*
 * Tracks one run's score, coins and destroyed cars, and recomputes the score every frame while
 * running. SaveScore moves the results into the saved preferences. The static instance is set in
 * Start, so callers such as RocketScript depend on Start having run.
 */
using UnityEngine;

public class Scoring : MonoBehaviour {
	public static Scoring instance;
	PlayerManager pm;
	
	private double _score;
	private double _bonusScore;
	private int _coins;
	private double _powerups;
	private double _carsDestroyed;
	
	public bool _STOP = true;
	
	public double Score{
		get {return _score;}
	}
	
	public double BonusScore{
		get {return _bonusScore;}
	}
	
	public int Coins{
		get {return _coins;}
	}
	
	public void addCarDestroyed(double count){
		_carsDestroyed += count;
	}
	
	public void addBonus(float bonus){
		_bonusScore += bonus;		
	}
	
	public void addCoins(int amount){
		//increase coins
		_coins += amount;
	}
	
	void Start () {
		instance = this;
		pm = SuperManager.sp.playerManager;
	}
	
	void startRun(){
		RESET();
		PLAY();
	}
	
	public void RESET(){
		_score = 0;
		_coins = 0;
		_powerups = 0;
		_bonusScore = 0;
		_carsDestroyed = 0;
	}

	public void PLAY(){
		_STOP = false;
	}
	
	public void STOP(){
		_STOP = true;
	}
	
	
	public void SaveScore(){		
		STOP();
		if(_score > GameConst.pref.HighestScore ){
			GameConst.pref.HighestScore = _score;
		}		
		GameConst.pref.BalanceCoins += _coins;
		GameConst.pref.CarsDestroyed += _carsDestroyed;		
		GameConst.pref.savePrefs();
	}
	
	// Update is called once per frame
	void Update () {
		if(!_STOP){
			// The score is rebuilt from the totals each frame rather than added to: bonus 0, no
			// powerups, 2 cars, player at z 150 and 10 coins give (200 + 150 + 20) * 3 = 1110.
			_score = (_bonusScore +(_powerups * 50) + (_carsDestroyed * 100) + pm.players.playerScript[GameConst.activePlayerIndex].myTransform.position.z + (Coins * 2)) * 3;		
		} 	
	}
}

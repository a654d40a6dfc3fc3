/*
 * Holds the player's saved progress and settings in memory and moves them to and from PlayerPrefs.
 * loadPrefs reads every key, with defaults for a first run, and the properties and rider methods
 * change the fields. savePrefs writes the same keys back; Scoring.SaveScore adds a run's results
 * and then calls it. Rider flags and the two double totals are stored as text, and the audio and
 * vibration switches as 1 or 0.
 */
using UnityEngine;

[System.Serializable]
public class Prefrences{
	public int _activePlayer;
	public int _coinLvl;
	public int _activeRiderIndex;
	/// <summary>
	/// One flag per rider, saved under keys rider1 to rider3; only index 0 is unlocked by default.
	/// </summary>
	public bool[] _isRiderUnlocked = new bool[3];
	public int _ghostLvl;
	public int _magnetLvl;
	public int _rocketLvl;
	public int _rockLvl;
	public int _coin2Lvl;
	private int _balanceCoins;
	private double _highestScore;
	private double _carsDestroyed;
	
	private bool _vibration;
	private bool _sfx;
	private bool _music;
	private float _volume;
	
	private bool _tutorialDone;
	
	public void loadPrefs(){
		_activePlayer = PlayerPrefs.GetInt("activePlayer", 0);
		_coinLvl = PlayerPrefs.GetInt("coinLvl", 1);
		// bool.Parse accepts "True" or "False" in any case, which matches what bool.ToString
		// writes in savePrefs; any other text throws FormatException.
		_isRiderUnlocked[0] = bool.Parse(PlayerPrefs.GetString("rider1", "true"));
		_isRiderUnlocked[1] = bool.Parse(PlayerPrefs.GetString("rider2", "false"));
		_isRiderUnlocked[2] = bool.Parse(PlayerPrefs.GetString("rider3", "false"));
		_activeRiderIndex = PlayerPrefs.GetInt("equippedRider", 0);
		_ghostLvl = PlayerPrefs.GetInt("ghostLvl", 1);
		_magnetLvl = PlayerPrefs.GetInt("magnetLvl", 1);
		_rocketLvl = PlayerPrefs.GetInt("rocketLvl", 1);
		_rockLvl = PlayerPrefs.GetInt("rockLvl", 1);
		_coin2Lvl = PlayerPrefs.GetInt("coin2Lvl", 1);
		_balanceCoins = PlayerPrefs.GetInt("balanceCoins", 0);
		int newCoins = 0;
		_balanceCoins = _balanceCoins + newCoins;
		// Writing the balance back straight after loading makes the key exist from the first load
		// onward.
		PlayerPrefs.SetInt("balanceCoins", _balanceCoins);
		// PlayerPrefs has no double type, so these totals travel as strings; stored text that is
		// not a number makes double.Parse throw.
		_highestScore = double.Parse(PlayerPrefs.GetString("highestScore", "0.0"));
		_carsDestroyed = double.Parse(PlayerPrefs.GetString("carsDestroyed", "0.0"));
		// Any stored value other than 1 reads as false.
		_vibration = PlayerPrefs.GetInt("vibration", 1) == 1 ? true : false; 
		_sfx = PlayerPrefs.GetInt("sfx", 1) == 1 ? true : false; 
		_music = PlayerPrefs.GetInt("music", 1) == 1 ? true : false; 
		_volume = PlayerPrefs.GetFloat("volume", 0.8f);
		_tutorialDone = bool.Parse(PlayerPrefs.GetString("tutorialDone", "false"));
	}
	public void savePrefs(){
		PlayerPrefs.SetInt("activePlayer", _activePlayer);
		PlayerPrefs.SetInt("coinLvl", _coinLvl);
		PlayerPrefs.SetString("rider1", _isRiderUnlocked[0].ToString());
		PlayerPrefs.SetString("rider2", _isRiderUnlocked[1].ToString());
		PlayerPrefs.SetString("rider3", _isRiderUnlocked[2].ToString());
		PlayerPrefs.SetInt("equippedRider",  _activeRiderIndex);
		PlayerPrefs.SetInt("ghostLvl", _ghostLvl);
		PlayerPrefs.SetInt("magnetLvl", _magnetLvl);
		PlayerPrefs.SetInt("rocketLvl", _rocketLvl);
		PlayerPrefs.SetInt("rockLvl", _rockLvl);
		PlayerPrefs.SetInt("coin2Lvl", _coin2Lvl);
		int newCoins = 0;
		_balanceCoins = _balanceCoins + newCoins;
		PlayerPrefs.SetInt("balanceCoins", _balanceCoins);
		PlayerPrefs.SetString("highestScore", _highestScore.ToString());
		PlayerPrefs.SetString("carsDestroyed", _carsDestroyed.ToString());
		PlayerPrefs.SetInt("vibration", _vibration ? 1 : 0);
		PlayerPrefs.SetInt("sfx", _sfx ? 1 : 0);
		PlayerPrefs.SetInt("music", _music ? 1 : 0);
		PlayerPrefs.SetFloat("volume", _volume);
		PlayerPrefs.SetString("tutorialDone", _tutorialDone.ToString());
	}
	/// <summary>
	/// Removes every PlayerPrefs key, including those written by PrefrencesOLD; the fields here
	/// keep their values until loadPrefs runs again.
	/// </summary>
	public void resetPref(){
		PlayerPrefs.DeleteAll();
	}
	
	
	
	
	
	
	
	
	//GETTERS AND SETTERS
	
	public int ActivePlayer{
		set{_activePlayer = value;}
		get{return _activePlayer;}
	}
	public int CoinLvl{
		set{_coinLvl = value;}
		get{return _coinLvl;}
	}
	public int GhostLvl{
		set{_ghostLvl = value;}
		get{return _ghostLvl;}
	}
	public int MagnetLvl{
		set{_magnetLvl = value;}
		get{return _magnetLvl;}
	}
	public int RocketLvl{
		set{_rocketLvl = value;}
		get{return _rocketLvl;}
	}
	public int RockLvl{
		set{_rockLvl = value;}
		get{return _rockLvl;}
	}
	public int Coin2Lvl{
		set{_coin2Lvl = value;}
		get{return _coin2Lvl;}
	}
	/// <summary>
	/// Since _balanceCoins is private, this property is the way to change the balance from outside;
	/// Scoring adds a run's coins through it.
	/// </summary>
	public int BalanceCoins{
		set{_balanceCoins = value;}
		get{return _balanceCoins;}
	}
	public double HighestScore{
		set{_highestScore = value;}
		get{return _highestScore;}
	}
	public double CarsDestroyed{
		set{_carsDestroyed = value;}
		get{return _carsDestroyed;}
	}
	public bool Vibration{
		set{_vibration = value;}
		get{return _vibration;}
	}
	public bool Sfx{
		set{_sfx = value;}
		get{return _sfx;}
	}
	public bool Music{
		set{_music = value;}
		get{return _music;}
	}
	public float Volume{
		set{_volume = value;}
		get{return _volume;}
	}
	public bool IsTutorialDone{
		set{_tutorialDone = value;}
		get{return _tutorialDone;}
	}
	
	
	
	//Special
	public int GetCountDown(Power power){
		// Every power and level gives 10, except a ghost level of 2, which gives 20; levels
		// outside 1 to 4 fall to the default.
		switch(power){
			case Power.GHOST:
			switch(_ghostLvl){
				case 1: return 10;
				case 2: return 20;
				case 3: return 10;
				case 4: return 10;
				default: return 10;
			}			
			case Power.MAGNET:
			switch(_magnetLvl){
				case 1: return 10;
				case 2: return 10;
				case 3: return 10;
				case 4: return 10;
				default: return 10;
			}
			case Power.ROCK:
			switch(_rockLvl){
				case 1: return 10;
				case 2: return 10;
				case 3: return 10;
				case 4: return 10;
				default: return 10;
			}			
			case Power.ROCKET: return 10;
			default: return 10;
		}
	}
	
	/// <summary>
	/// An index past the three riders reports locked; a negative index throws.
	/// </summary>
	public bool isRiderIndexUnlocked(int index){
		if(index >= _isRiderUnlocked.Length){
			return false;
		}
		return _isRiderUnlocked[index];
	}
	/// <summary>
	/// An index past the three riders is ignored.
	/// </summary>
	public void unlockRiderIndex(int index){
		if(index >= _isRiderUnlocked.Length){
			return;
		}
		_isRiderUnlocked[index] = true;
	}
	/// <summary>
	/// No range check here; an index outside 0 to 2 is saved as equippedRider as given.
	/// </summary>
	public void setActiveRiderIndex(int index){
		_activeRiderIndex = index;
	}
	public int getActiveRiderIndex(){
		return _activeRiderIndex;
	}
}

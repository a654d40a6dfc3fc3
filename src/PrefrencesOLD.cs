/*
 * Keeps an older set of player statistics, shop levels and objectives under its own PlayerPrefs
 * keys, separate from the keys Prefrences uses. loadPrefs reads all values and then the
 * objectives, and savePrefs writes them and the objectives back. Both run refreshShopObjectives,
 * so objectives earned in the shop follow the current levels. Totals are held as strings: setters
 * format numbers with ToString and getters parse them back.
 */
using UnityEngine;

public class PrefrencesOLD  {
	public int firstRunInt;
	public string highestScore;
	public string longestRun;	
	private string mostCoins;
	public string totalGames;
	public string totalDistance;
	public string totalCoins;
	public int balanceMoney;	
	public float sensitivity;
	public float sound;
	public float music;
	public int coin2Level;    
	public int coin3Level;    
	public int magnetLevel;    
	public int superSpeedLevel;  
	public int superCoinLevel;    
	public int ghostLevel;  
	/// <summary>
	/// Twenty-two completion flags, 0 or 1, stored under keys obj0 to obj21.
	/// </summary>
	public int[] objective = new int[22];
	
	//Constructor
	public PrefrencesOLD(){
	}
	//Loads Saved values
	public void loadPrefs(){
		firstRunInt = PlayerPrefs.GetInt("firstRunInt", 0);
		// The key "highestscore" is all lower case, so it is a different key from the
		// "highestScore" that Prefrences uses.
		highestScore = PlayerPrefs.GetString("highestscore", "0");    
		longestRun = PlayerPrefs.GetString("longestRun", "0");    
		mostCoins = PlayerPrefs.GetString("mostCoins", "0");    
		totalGames = PlayerPrefs.GetString("totalGames", "0");    
		totalDistance = PlayerPrefs.GetString("totalDistance", "0");    
		totalCoins = PlayerPrefs.GetString("totalCoins", "0");    
		balanceMoney = PlayerPrefs.GetInt("balanceMoney", 0);    
		sensitivity = PlayerPrefs.GetFloat("sensitivity", 5);    
		sound = PlayerPrefs.GetFloat("sound", 1);    
		music = PlayerPrefs.GetFloat("music", 1);    
		coin2Level = PlayerPrefs.GetInt("coin2Level", 0);    
		coin3Level = PlayerPrefs.GetInt("coin3Level", 0);    
		magnetLevel = PlayerPrefs.GetInt("magnetLevel", 0);    
		superSpeedLevel = PlayerPrefs.GetInt("superSpeedLevel", 0);    
		superCoinLevel = PlayerPrefs.GetInt("superCoinLevel", 0);    
		ghostLevel = PlayerPrefs.GetInt("ghostLevel", 0);    
		// Objectives load after the shop levels because refreshShopObjectives, run at the end of
		// loadObjectives, reads those levels.
		loadObjectives();
	}    
	//Refresh Objectives Connected to Shop
	public void refreshShopObjectives(){
		// For i from 1 to 3, objective 17 + i is set when all six shop levels reach i. With every
		// level at 2, objectives 18 and 19 are set and 20 is not. Flags are only set here, never
		// cleared.
		for(int i = 1;i < 4;i++){
			if(coin2Level >= i && magnetLevel >= i && superSpeedLevel >= i && superCoinLevel >= i && ghostLevel >= i && coin3Level >= i){
				objective[17 + i] = 1;
			}
		}
	}
	//Load Objectives
	private void loadObjectives(){
		for(int i =  0 ; i < objective.Length ; i++){
			objective[i] = PlayerPrefs.GetInt("obj" + i, 0);
		}
		refreshShopObjectives();
	}
	//Save Objectives
	private void saveObjectives(){
		for(int i =  0 ; i < objective.Length ; i++){
			PlayerPrefs.SetInt("obj" + i, objective[i]);
		}
	}
	//Save Values
	public void savePrefs(){
		PlayerPrefs.SetInt("firstRunInt", firstRunInt);
		PlayerPrefs.SetString("highestscore", highestScore);    
		PlayerPrefs.SetString("longestRun", longestRun);    
		PlayerPrefs.SetString("mostCoins", mostCoins);    
		PlayerPrefs.SetString("totalGames", totalGames);    
		PlayerPrefs.SetString("totalDistance", totalDistance);    
		PlayerPrefs.SetString("totalCoins", totalCoins);    
		PlayerPrefs.SetInt("balanceMoney", balanceMoney);    
		PlayerPrefs.SetFloat("sensitivity", sensitivity);    
		PlayerPrefs.SetFloat("sound", sound);    
		PlayerPrefs.SetFloat("music", music);    
		PlayerPrefs.SetInt("coin2Level", coin2Level);    
		PlayerPrefs.SetInt("coin3Level", coin3Level);    
		PlayerPrefs.SetInt("magnetLevel", magnetLevel);    
		PlayerPrefs.SetInt("superSpeedLevel", superSpeedLevel);    
		PlayerPrefs.SetInt("superCoinLevel", superCoinLevel);    
		PlayerPrefs.SetInt("ghostLevel", ghostLevel);    
		// Refreshing before saving means objectives earned through shop upgrades since loading
		// reach storage.
		refreshShopObjectives();
		saveObjectives();
	}
	//Resets ENTIRE DATA
	public void resetPref(){
		PlayerPrefs.DeleteAll();
	}
	
	
	//Setters
	
	public void setFirstRunInt(int firstRunInt){
		this.firstRunInt = firstRunInt;
	}
	public void setHighestScore(double highscore){
		// The double is kept as its ToString text, which getHighestScore parses back with
		// double.Parse.
		this.highestScore = highscore.ToString();
	}
	public void setLongestRun(double longestRun){
		this.longestRun = longestRun.ToString();
	}
	public void setMostCoins(double mostCoins){
		this.mostCoins = mostCoins.ToString();
	}
	public void setTotalGames(long totalGames){
		this.totalGames = totalGames.ToString();
	}
	public void setTotalDistance(double totalDistance){
		this.totalDistance = totalDistance.ToString();
	}
	public void setTotalCoins(double totalCoins){
		this.totalCoins = totalCoins.ToString();
	}
	public void setBalanceMoney(int balanceMoney){
		this.balanceMoney = balanceMoney;
	}
	public void setMusic(float music){
		this.music = music;
	}
	public void setSound(float sound){
		this.sound = sound;
	}
	public void setCoin2Level(int coinLevel){
		this.coin2Level = coinLevel;
	}
	public void setCoin3Level(int coinLevel){
		this.coin3Level = coinLevel;
	}
	public void setMagnetLevel(int magnetLevel){
		this.magnetLevel = magnetLevel;
	}
	public void setSuperSpeedLevel(int superSpeedLevel){
		this.superSpeedLevel = superSpeedLevel;
	}
	public void setSuperCoinLevel(int superCoinLevel){
		this.superCoinLevel = superCoinLevel;
	}
	public void setGhostLevel(int ghostLevel){
		this.ghostLevel = ghostLevel;
	}
	public void setObjective(int i,bool state){
		// True stores 1 and false stores 0; an i outside 0 to 21 throws IndexOutOfRangeException.
		objective[i] = state == false ? 0 : 1;
	}
	
	
	//Getters
	public int getFirstRunInt(){
		return firstRunInt;
	}
	
	public double getHighestScore(){
		// Throws FormatException when the text is not a number.
		return double.Parse(this.highestScore);
	}
	public double getLongestRun(){
		return double.Parse(this.longestRun);
	}
	public double getMostCoins(){
		return double.Parse(this.mostCoins);
	}
	public long getTotalGames(){
		// long.Parse rejects a decimal point, so the text must be a whole number.
		return long.Parse(this.totalGames);
	}
	public double getTotalDistance(){
		return double.Parse(this.totalDistance);
	}
	public double getTotalCoins(){
		return double.Parse(this.totalCoins);
	}
	public int getBalanceMoney(){
		return this.balanceMoney ;
	}
	
	public int getMultiplier(){
		// Starts at 2 and adds one for each completed objective: with three flags set the result
		// is 5, and with all 22 set it is 24.
		int multiplier = 2;
		for(int i = 0 ; i < objective.Length ; i ++){
			multiplier += this.objective[i];
		}
		return multiplier;
	}
	
	public float getMusic(){
		return this.music;
	}
	public float getSound(){
		return this.sound;
	}
	
	public int getCoin2Level(){
		return this.coin2Level;
	}
	public int getCoin3Level(){
		return this.coin3Level;
	}
	public int getMagnetLevel(){
		return this.magnetLevel;
	}
	public int getSuperSpeedLevel(){
		return this.superSpeedLevel;
	}
	public int getSuperCoinLevel(){
		return this.superCoinLevel;
	}
	public int getGhostLevel(){
		return this.ghostLevel;
	}
	
	public bool getObjective(int i){
		// Any non-zero value counts as completed.
		return this.objective[i] == 0 ? false : true;
	}
	
	public int[] getObjectives(){
		// Returns the array itself, so changes made by the caller alter this object's objectives
		// and are written by the next savePrefs.
		return this.objective;
	}
	
}

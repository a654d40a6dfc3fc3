/*
 * Builds and drives the game-over screen: a background, four caption sprites, four number texts,
 * two coin icons and four buttons, all added to the one toolkit passed to DeathScreen.Create.
 * Create must run before Show, Hide or Update, because those methods touch the fields it fills.
 * Show fills the numbers from Scoring and the saved preferences, then requests a full-screen ad.
 * Hide hides every element, moves the toolkit off screen and disables it. The button handlers hide
 * this screen and pass control to the store, the main menu or a new run through the shared
 * SuperManager. MyUILabel is a thin wrapper whose members forward to one UISprite.
 */
using UnityEngine;
using System;
using System.IO;

/// <summary>
/// Wraps a single UISprite. The constructor is private, so instances come only from Create, which
/// has already added the sprite to a toolkit.
/// </summary>
public class MyUILabel{
	UISprite spr;
	private MyUILabel(UISprite sprite ){
		spr = sprite;
	}

	public bool hidden{
		get{
			return spr.hidden;
		}
		set{
			spr.hidden = value;
		}
	}
	
	public void positionFromTop (float top){
		spr.positionFromTop(top);
	}
	public void positionFromTopLeft (float top, float left)
	{
		spr.positionFromTopLeft(top,left);
	}
	
	public void positionFromTopRight (float top, float right)
	{
		spr.positionFromTopRight(top,right);
	}
	
	public void refreshPosition ()
	{
		spr.refreshPosition();
	}
	
	/// <summary>
	/// Adds a new sprite to the toolkit, sets its image and size, places it at the origin with the
	/// given z depth and refreshes it, so the caller only has to set a vertical position.
	/// </summary>
	public static MyUILabel Create(UIToolkit toolKit,string textureFilename, float sizeX, float sizeY, float positionZ){
		UISprite spr = new UISprite();
		toolKit.addSprite(spr);
		spr.setSpriteImage(textureFilename);
		spr.setSize(sizeX,sizeY);
		spr.position = new Vector3(0,0,positionZ);
		spr.refreshPosition();
		
		return new MyUILabel(spr);
	}
}
public class DeathScreen  {
	/// <summary>
	/// Set by the constructor, so the last DeathScreen built is the one used. Other code, such as
	/// SuperManager.RunEnded, reaches the screen through this field.
	/// </summary>
	public static DeathScreen instance;
	
	public UIToolkit deathToolkit;
	public UIText font;
	
	SuperManager sp;
	UISprite Bg;
	UISprite coinsIcon;
	UISprite totalCoinsIcon;
	UITextInstance coins;
	UITextInstance score;
	
	UITextInstance highestScore;
	UITextInstance totalCoins;
	
	UIButton moreCoins;
	UIButton menuButton;
	UIButton storeButton;

	/// <summary>
	/// Caption sprites in this order: coins, score, highest score, total coins. Each matches one of
	/// the four number texts placed below it.
	/// </summary>
	MyUILabel[] coin_score_highS_totCoin = new MyUILabel[4];

	UIButton restartButton;
	UIButton cameraChangeButton;
	UIScrollableVerticalLayout verticalLayout;

	/// <summary>
	/// Read by the Escape-key handling to decide which screen is on top. Create clears it and Hide
	/// sets it.
	/// </summary>
	public bool IsScreenHidden = false;
	public DeathScreen(SuperManager sp){
		this.sp = sp;
		instance = this;
	}
	
	public void Create(UIToolkit Toolkit){



		IsScreenHidden = false;
		deathToolkit = Toolkit;
		font = new UIText (deathToolkit, "batman4ever24TWL", "batman4ever24TWL");
		
		Bg = new UISprite();
		deathToolkit.addSprite(Bg);
		Bg.setSpriteImage("gameoverBg");
		// Stretched to the full MyScreen size at z 10. The captions use z 5 and the coin icons z
		// 9, so each group has its own depth.
		Bg.setSize(MyScreen.width,MyScreen.height);
		Bg.position = new Vector3(0,0,10);
		Bg.positionFromTopLeft(0,0);
		Bg.hidden = false;
		Bg.refreshPosition();

		// Captions sit 0.1375 of the screen height apart, from 0.25125 down to 0.66375. Each
		// number text is placed 0.04375 lower than its caption, for example coins at 0.25125 +
		// 0.04375 = 0.295.
		coin_score_highS_totCoin [0] = MyUILabel.Create (deathToolkit, "coin",102,25,5);
		coin_score_highS_totCoin [0].positionFromTop (0.251250f);
		coin_score_highS_totCoin [0].hidden = false;
		coin_score_highS_totCoin [0].refreshPosition ();

		coin_score_highS_totCoin [1] = MyUILabel.Create (deathToolkit, "score",114,24,5);
		coin_score_highS_totCoin [1].positionFromTop (0.388750f);
		coin_score_highS_totCoin [1].hidden = false;
		coin_score_highS_totCoin [1].refreshPosition ();
		
		coin_score_highS_totCoin [2] = MyUILabel.Create (deathToolkit, "highestscore",270,27,5);
		coin_score_highS_totCoin [2].positionFromTop (0.526250f);
		coin_score_highS_totCoin [2].hidden = false;
		coin_score_highS_totCoin [2].refreshPosition ();

		coin_score_highS_totCoin [3] = MyUILabel.Create (deathToolkit, "totalcoin",226,26,5);
		coin_score_highS_totCoin [3].positionFromTop (0.663750f);
		coin_score_highS_totCoin [3].hidden = false;
		coin_score_highS_totCoin [3].refreshPosition ();









		coins = font.addTextInstance ("000000 ", 0, 0);
		coins.positionFromTop (0.295f);
		score = font.addTextInstance ("000", 0, 0);
		score.positionFromTop (0.4325f);
		highestScore = font.addTextInstance ("00", 0, 0);
		highestScore.positionFromTop (0.57f);
		totalCoins = font.addTextInstance ("00", 0, 0);
		totalCoins.positionFromTop (0.7075f);

		coinsIcon = new UISprite();
		deathToolkit.addSprite(coinsIcon);
		coinsIcon.setSpriteImage("coinIcon");
		coinsIcon.setSize(25,18);
		// Parenting to the coin text makes the icon follow that text. Show later sets the icon's
		// position from the text's position.
		coinsIcon.parentUIObject = coins;
		coinsIcon.position = new Vector3(0,0,9);
		coinsIcon.positionFromTopRight (0,0);
		coinsIcon.hidden = false;
		coinsIcon.refreshPosition();

		totalCoinsIcon = new UISprite();
		deathToolkit.addSprite(totalCoinsIcon);
		totalCoinsIcon.setSpriteImage("coinIcon");
		totalCoinsIcon.setSize(25,18);
		totalCoinsIcon.parentUIObject = totalCoins;
		totalCoinsIcon.position = new Vector3(0,0,9);
		totalCoinsIcon.positionFromTopRight (0,0);
		totalCoinsIcon.hidden = false;
		totalCoinsIcon.refreshPosition();

		
		
		
		// The bottom pair of buttons share a 0.835 top offset, one anchored left and one right,
		// and the upper pair share 0.145. While highlighted, each touch area extends 10 units
		// beyond the button.
		restartButton = UIButton.create(deathToolkit, "restartButtonNormal", "restartButtonSelect", 0, 0);
		restartButton.allowTouchBeganWhenMovedOver=true;
		restartButton.positionFromTopLeft (0.835f,0);
		restartButton.highlightedTouchOffsets = new UIEdgeOffsets(10);
		
		menuButton = UIButton.create(deathToolkit, "menuButtonNormal", "menuButtonSelect", 0, 0);
		menuButton.allowTouchBeganWhenMovedOver=true;
		menuButton.positionFromTopRight (0.835f,0);
		menuButton.highlightedTouchOffsets = new UIEdgeOffsets(10);

		
		moreCoins = UIButton.create(deathToolkit, "freecoinsNormal", "freecoinsHover", 0, 0);
		moreCoins.allowTouchBeganWhenMovedOver=true;
		moreCoins.positionFromTopLeft (0.145f,0.08958333f);
		moreCoins.highlightedTouchOffsets = new UIEdgeOffsets(10);

		
		storeButton = UIButton.create(deathToolkit, "storeButtonNormal", "storebuttonHover", 0, 0,0);
		storeButton.allowTouchBeganWhenMovedOver=true;
		storeButton.positionFromTopLeft (0.145f,0.5520833f);
		storeButton.highlightedTouchOffsets = new UIEdgeOffsets(10);
		
		

		// Each lambda forwards to a public handler, so other code, such as the Escape handling,
		// can call the same handler directly.
		storeButton.onTouchUp += (obj)=>store_OnTouchUp(obj);
		restartButton.onTouchUp += (obj)=>restartButton_OnTouchUp(obj);
		moreCoins.onTouchUp += (obj)=>moreCoins_OnTouchUp(obj);
		menuButton.onTouchUp += (obj)=>menuButton_OnTouchUp(obj);
	}
	public void cameraChangeButton_OnTouchUp(object sender){
		CameraFollow.instance.ChangeCam(CamConfig.GiveNextCam());
	}
	/// <summary>
	/// Order matters here. This screen is hidden before the store is shown, then the run state is
	/// reset and every manager is stopped, so nothing keeps running behind the store.
	/// </summary>
	public void store_OnTouchUp(object obj){
		Hide ();
		Store.instance.Show ();
		sp.Reset();
		//Music
		sp.STOP ();
		SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
	}
	/// <summary>
	/// Only asks the Tapjoy helper for free coins; this screen stays visible.
	/// </summary>
	public void moreCoins_OnTouchUp(object obj){
		MyTapjoyCall.instance.TapjoyGetFreeCoins();
	}
	/// <summary>
	/// Same sequence as the store handler but returns to the main menu. The Escape key also reaches
	/// this handler while this screen is visible.
	/// </summary>
	public void menuButton_OnTouchUp(object sender){
		Hide();
		MainMenu.instance.Show();
		sp.Reset();
		//Music
		sp.STOP ();
		SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
	}
	/// <summary>
	/// Resets, swaps to the HUD and calls its pause handler with false, which resumes the game,
	/// hides the pause screen and clears the pause toggle. StartRun then does its own STOP, Reset
	/// and PLAY, so the run begins from a fresh state.
	/// </summary>
	public void restartButton_OnTouchUp(object sender){
		sp.Reset();
		//goback to hud
		
		Hide();
		HUD.instance.Show ();
		HUD.instance.pauseToggle_OnTouchUp (null, false);
		sp.StartRun();
		SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
	}
	/// <summary>
	/// Besides hiding each element, shifts the toolkit 1000 units left and disables it. Show must
	/// undo both before the screen can be seen again.
	/// </summary>
	public void Hide(){
		IsScreenHidden = true;
		Bg.hidden = true;
		coinsIcon.hidden = true;
		totalCoinsIcon.hidden = true;
		menuButton.hidden = true;
		moreCoins.hidden = true;
		storeButton.hidden = true;
		restartButton.hidden = true;

		coin_score_highS_totCoin [0].hidden = true;
		coin_score_highS_totCoin [1].hidden = true;
		coin_score_highS_totCoin [2].hidden = true;
		coin_score_highS_totCoin [3].hidden = true;

		score.hidden = true;
		coins.hidden = true;
		highestScore.hidden = true;
		totalCoins.hidden = true;

		deathToolkit.myTransform.position = new Vector3(-1000,0,0);
		deathToolkit.DisableToolkit();
	}
	/// <summary>
	/// Re-enables the toolkit and moves it back to the origin first. It then refreshes the four
	/// numbers and places the coin icons, and finally requests the full-screen ad tagged
	/// "deathscreen".
	/// </summary>
	public void Show(){
		IsScreenHidden = false;
		deathToolkit.EnableToolkit();
		deathToolkit.myTransform.position = new Vector3(0,0,0);

		Bg.hidden = false;
		coinsIcon.hidden = false;
		totalCoinsIcon.hidden = false;
		menuButton.hidden = false;
		moreCoins.hidden = false;
		storeButton.hidden = false;
		restartButton.hidden = false;

		coins.text = Scoring.instance.Coins.ToString();
		// Math.Truncate drops the fraction, so a score of 1234.9 shows as 1234. The highest score
		// is shown the same way.
		score.text = Math.Truncate(Scoring.instance.Score).ToString();
		highestScore.text = Math.Truncate(GameConst.pref.HighestScore).ToString();
		totalCoins.text =GameConst.pref.BalanceCoins.ToString ();
		coin_score_highS_totCoin [0].hidden = false;
		coin_score_highS_totCoin [1].hidden = false;
		coin_score_highS_totCoin [2].hidden = false;
		coin_score_highS_totCoin [3].hidden = false;
		// Each icon is placed its own width to the left of its text and half the total-coins text
		// height lower, so both icons get the same vertical shift.
		coinsIcon.position = coins.position - (coinsIcon.width) * Vector3.right - ((totalCoins.height/2)*Vector3.up);
		totalCoinsIcon.position = totalCoins.position - (totalCoinsIcon.width) * Vector3.right - ((totalCoins.height/2)*Vector3.up);
		score.hidden = false;
		coins.hidden = false;
		highestScore.hidden = false;
		totalCoins.hidden = false;
		//ADS

		Mediation.Instance.ShowFullScreenAdCs ("deathscreen");
	}
	/// <summary>
	/// Refreshes only the run's score and coin texts, with the same truncation as Show.
	/// </summary>
	public void Update(){
		score.text = Math.Truncate(Scoring.instance.Score).ToString();
		coins.text = Scoring.instance.Coins.ToString();
}
}

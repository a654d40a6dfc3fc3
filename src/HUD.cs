/*
 * Builds and updates the in-run heads-up display on one toolkit: speed, score, coin and rocket
 * texts, a speedometer made of eight sprites named blink2 to blink9, a pause toggle and a camera
 * button. Create must run before the other methods. Update runs each frame while the toolkit is
 * enabled. It reads the score from Scoring and the speed and rockets from the active player, then
 * shows the one speedometer sprite that matches the speed. Show and Hide also switch the music
 * track and the banner ad, and the pause toggle moves control between this display and the pause
 * screen.
 */
using UnityEngine;
using System;

public class HUD  {

	public static HUD instance;

	public UIToolkit hudKit;
	
	public UIText font;
	public UIText BigFont;

	UITextInstance speed;
	UITextInstance score;
	UITextInstance coins;
	UITextInstance rockets;

	UISprite	coin;

	UIButton speedDial;
	UIButton mph;
	UIButton rocketIcon;
	UIButton x;
	UIButton shootButton;

	UIToggleButton pauseToggle;
	UIButton cameraChangeButton;

	SuperManager sp;

	public bool IsScreenHidden =  true;
	int rocketCount;
	int spriteIndex;





	public HUD(SuperManager sp){
		this.sp = sp;
		instance = this;
	}
	/// <summary>
	/// Only indices 2 to 9 are filled, and every loop over this array stays in that range.
	/// </summary>
	UIButton[] speedoMeterSprites = new UIButton[10];
	int newIndex = 2;
	public void Create(UIToolkit Toolkit){
		IsScreenHidden = false;
		hudKit = Toolkit;
		font = new UIText (hudKit, "hudFont", "hudFont");
		BigFont = new UIText (hudKit, "HudScore", "HudScore");

		// All eight speedometer sprites share one position, so showing exactly one of them at a
		// time gives the reading.
		for(int i = 2 ; i < 10; ++i){
			speedoMeterSprites[i] = UIButton.create (hudKit, "blink"+i, "blink"+i,0,0);
			speedoMeterSprites[i].positionFromBottomRight (75.0f/MyScreen.height,0);
			speedoMeterSprites[i].refreshPosition();
		}

		speedDial = UIButton.create (hudKit, "speedometer", "speedometer",0,0,0);
		speedDial.positionFromBottomRight (0.1f+(0.025f),0.045833334f);
		speedDial.refreshPosition ();
		
		mph = UIButton.create (hudKit, "mph", "mph",0,0,0);
		mph.positionFromBottomRight (0.14375f,0.10208333f);
		mph.refreshPosition ();

		shootButton = UIButton.create (hudKit, "shoot", "shootEnabled",0,0,0);
		shootButton.positionFromBottomLeft (0.10625f,0f);
		shootButton.refreshPosition ();

		rocketIcon = UIButton.create (hudKit, "rocketIcon", "rocketIcon",0,0,0);
		rocketIcon.positionFromTopRight (0.0625f	,0.14583333f);
		rocketIcon.refreshPosition ();

		x = UIButton.create (hudKit, "x", "x",0,0,0);
		x.positionFromTopRight (0.075f,0.104166664f);
		x.refreshPosition ();
		
		speed = font.addTextInstance ("0", 0, 0, 1f, -1);
		speed.positionFromBottomRight (0.15f+0.0375f,0.09583333f);

		score = BigFont.addTextInstance ("00000",0,0,1f, -1);
		score.positionFromTopRight (0.007f + 0.00175f,0.48f - 0.105f);

		rockets = BigFont.addTextInstance ("00000", 0, 0);
		rockets.positionFromTopRight (0.05875f,0.020833334f);

		coins = BigFont.addTextInstance ("0", 0, 0, 1f, -1);
		coins.positionFromTopRight (0.007f + 0.00175f,0.020833334f);

		coin = new UISprite();
		hudKit.addSprite(coin);
		coin.setSpriteImage ("coinIcon");
		coin.setSize (28, 28);
		coin.parentUIObject = coins;
		coin.position = new Vector3(0,0,9);
		coin.positionFromTopRight (0,0);
		coin.hidden = false;
		coin.refreshPosition();



		// pause
		pauseToggle = UIToggleButton.create(hudKit, "pauseButton","pauseButton","pauseButton", 0, 0);
		pauseToggle.positionFromBottomRight(-0.125f, -0.20833333f);
		pauseToggle.normalTouchOffsets = new UIEdgeOffsets(35,35,35,35);
		pauseToggle.highlightedTouchOffsets = new UIEdgeOffsets(35,35,35,35);


		// Forwards the toggle's new value: true pauses and false resumes.
		pauseToggle.onToggle += (sender, newValue)=>
		{
			pauseToggle_OnTouchUp(sender,newValue);
		};
		// Starts unselected, matching the unpaused state.
		pauseToggle.selected = false;

		
		cameraChangeButton = UIButton.create (hudKit, "camera", "camera",0,0);
		cameraChangeButton.positionFromTopLeft (0.0125f,0.020833334f);
		cameraChangeButton.normalTouchOffsets = new UIEdgeOffsets(35,35,35,35);
		cameraChangeButton.highlightedTouchOffsets = new UIEdgeOffsets(35,35,35,35);


		cameraChangeButton.onTouchUp += (sender)=>
		{
			cameraChangeButton_OnTouchUp(sender);
		};
	}
	public void cameraChangeButton_OnTouchUp(object sender){
		CameraFollow.instance.ChangeCam(CamConfig.GiveNextCam());
	}
	/// <summary>
	/// Also called directly with a chosen value by the Escape key, by application pause and by the
	/// death screen's restart. It therefore sets selected itself, to keep the toggle in step with
	/// the game state. Pausing hides this display before showing the pause screen; resuming only
	/// hides the pause screen and does not show this display.
	/// </summary>
	public void pauseToggle_OnTouchUp(object sender,bool newValue){		//if new value true ->paused
		if (newValue)
		{
			GameConst.pauseGame();
			Hide ();
			Pause.instance.Show ();
			pauseToggle.selected = true;
		}
		else
		{
			GameConst.resumeGame();
			Pause.instance.Hide ();
			pauseToggle.selected = false;
		}
	}
	
	/// <summary>
	/// Returns to the main menu, resetting the run and stopping every manager.
	/// </summary>
	public void backButton_OnTouchUp(object sender) {
		Hide();
		MainMenu.instance.Show();
		sp.Reset();
		sp.STOP ();
	}
	/// <summary>
	/// Plays the UI music track, moves the toolkit 1000 units left, disables it and closes the
	/// banner ad.
	/// </summary>
	public void Hide(){
		IsScreenHidden=true;
		coin.hidden = true;
		MusicManager.Instance.PlayTrack(MusicManager.Instance.UISoundIndex);
		speed.hidden = true;


		for(int i = 2; i <10;++i){
			speedoMeterSprites[i].hidden = true;
		}
		// Zero is not an index that Update produces for a non-negative speed. The next such Update
		// therefore finds a change and re-shows one speedometer sprite, which Show itself leaves
		// hidden.
		spriteIndex = 0;


		speedDial.hidden = true;
		mph.hidden = true;
		score.hidden = true;
		rockets.hidden = true;
		coins.hidden = true;
		pauseToggle.hidden = true;
		cameraChangeButton.hidden = true;
		hudKit.transform.position = new Vector3(-1000,0,0);
		hudKit.DisableToolkit();
		Mediation.Instance.CloseBannerAdCs();
	}
	/// <summary>
	/// Reverses Hide: gameplay music, the toolkit enabled at the origin, and a banner ad at the
	/// bottom.
	/// </summary>
	public void Show(){
		IsScreenHidden=false;
		MusicManager.Instance.PlayTrack(MusicManager.Instance.GamePlayIndex);
		hudKit.EnableToolkit();
		hudKit.transform.position = new Vector3(0,0,0);
		speed.hidden = false;
		coin.hidden = false;
		speedDial.hidden = false;
		mph.hidden = false;
		score.hidden = false;
		rockets.hidden = false;
		coins.hidden = false;
		pauseToggle.hidden = false;
		cameraChangeButton.hidden = false;
		Mediation.Instance.ShowBannerAdBottomCs(0);
	}
	
	
	public void Update (){
		// Skips all work while the HUD is hidden, using the score text's visibility as the flag.
		if(!score.hidden){
			score.text = Math.Truncate(Scoring.instance.Score).ToString();
		coins.text = Scoring.instance.Coins.ToString();
		rocketCount = SuperManager.sp.playerManager.players.playerScript[GameConst.activePlayerIndex].playerInfo.noOfRockets;
		// The speed text is velocityZ times 2.23694 times 1.2, cast to int. For example, a
		// velocityZ of 20 gives 53.686, shown as 53.
		speed.text = ((int)(SuperManager.sp.playerManager.players.playerScript[GameConst.activePlayerIndex].velocityZ*2.23694f*1.2)).ToString();

		// Maps speed to a sprite index in steps of 10, capped at 9. For example, a velocityZ of 35
		// gives 2 + 3 = 5, and 90 or more gives 9.
		newIndex = 2 + (int)Mathf.Min(SuperManager.sp.playerManager.players.playerScript[GameConst.activePlayerIndex].velocityZ/10, 7);
		// Visibility is rewritten only when the index changes, not every frame.
		if(newIndex != spriteIndex ){
			spriteIndex = newIndex;
			for(int i = 2; i <10;++i){
				if(i == spriteIndex)speedoMeterSprites[i].hidden = false;
				else speedoMeterSprites[i].hidden = true;
			}
		}

		// Each frame, keeps the coin icon one icon width to the left of the coin count and one
		// text height below it.
		coin.position = coins.position - (coin.width) * Vector3.right - (coins.height * Vector3.up);

				// A negative rocket count leaves the rocket text empty.
				if(rocketCount > -1){
						rockets.text = rocketCount.ToString();}
				else{
						rockets.text = string.Empty;
				}
		}

	}
}

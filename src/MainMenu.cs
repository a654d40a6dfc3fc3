/*
 * Builds and toggles the title screen. The constructor stores the SuperManager and publishes
 * itself through the static instance. Create lays out the background, title, high-score board,
 * score text and three buttons on the given toolkit and wires their touch-up events. Hide and Show
 * switch all of those elements together. Each button handler plays the click sound, hides this
 * screen and shows another, and Play also resets and starts a run through the SuperManager. Create
 * must run before Show or Hide, because both use the elements it creates.
 */
using UnityEngine;


public class MainMenu
{
	/// <summary>
	/// Set by the constructor, so the most recently built MainMenu is the one Pause and Settings
	/// reach when they return here.
	/// </summary>
	public static MainMenu instance;
	
	public UIToolkit mainMenuToolkit;
	
	public UISprite Bg;
	public UISprite highScoreBoard;
	public UISprite gamename;
	
	public UIButton playButton;
	public UIButton settingsButton;
	public UIButton storeButton;

	public UIText highScoreFont;
	public UITextInstance highScore;

	/// <summary>
	/// True after Hide and false after Create or Show; this class only writes it.
	/// </summary>
	public bool IsScreenHidden ;

	SuperManager sp;

	public MainMenu( SuperManager sp )
		{
			instance = this;
			this.sp = sp; 
		}
	
	public void Create(UIToolkit mainMenuToolkit){

		IsScreenHidden=false;

		this.mainMenuToolkit = mainMenuToolkit;
		
		highScoreFont = new UIText( mainMenuToolkit, "MenuHighScroeTransformers24",  "MenuHighScroeTransformers24" );
		
		Bg = new UISprite();
		this.mainMenuToolkit.addSprite(Bg);
		Bg.setSpriteImage( "mainmenuBg" );
		Bg.setSize( MyScreen.width, MyScreen.height );
		// Separate z depths give each layer its own slot: background 10, title 9, score board 8.
		Bg.position = new Vector3(0, 0, 10);
		Bg.positionFromTopLeft(0, 0);
		Bg.hidden = false;
		Bg.refreshPosition();
		
		gamename = new UISprite();
		this.mainMenuToolkit.addSprite(gamename);
		gamename.setSpriteImage( "gameName" );
		gamename.setSize( 337, 120 );
		gamename.position = new Vector3(0, 0, 9);
		gamename.positionFromTop( 0.0625f );
		gamename.hidden = false;
		gamename.refreshPosition();
		
		highScoreBoard = new UISprite();
		this.mainMenuToolkit.addSprite(highScoreBoard);
		highScoreBoard.setSpriteImage( "highscoreBoard" );
		highScoreBoard.setSize( 194, 206);
		highScoreBoard.position = new Vector3(0, 0, 8);
		highScoreBoard.positionFromBottomLeft(0, 0.5f);
		highScoreBoard.hidden = false;
		highScoreBoard.refreshPosition();		

		// The int cast drops any fraction, so a stored 123.9 shows as 123. Show repeats this
		// conversion so the text is current each time the menu returns.
		highScore = highScoreFont.addTextInstance( ((int)(GameConst.pref.HighestScore)).ToString(), 0, 0 );
		highScore.positionFromCenter( 0.3625f, 0.20833333f );
		highScore.hidden = false;


		
		playButton = UIButton.create(mainMenuToolkit, "playButtonSelect", "playButtonNormal", 0, 0);
		playButton.allowTouchBeganWhenMovedOver = true;
		// The buttons sit at 0.2875, 0.425 and 0.5625 of the screen from the top, one step of
		// 0.1375 apart, with a zero offset from the right edge.
		playButton.positionFromTopRight( 0.2875f, 0);
		playButton.highlightedTouchOffsets = new UIEdgeOffsets(10);

		settingsButton = UIButton.create(mainMenuToolkit, "settingButtonSelect", "settingButtonNormal", 0, 0);
		settingsButton.allowTouchBeganWhenMovedOver = true;
		settingsButton.positionFromTopRight( 0.425f, 0);
		settingsButton.highlightedTouchOffsets = new UIEdgeOffsets(10);

		storeButton = UIButton.create(mainMenuToolkit, "storeButtonSelect", "storeButtonNormal", 0, 0);
		storeButton.allowTouchBeganWhenMovedOver = true;
		storeButton.positionFromTopRight( 0.5625f, 0);
		storeButton.highlightedTouchOffsets = new UIEdgeOffsets(10);

		

		playButton.onTouchUp += delegate (UIButton sender) {
			playButton_OnTouchUp(sender);
		};
		settingsButton.onTouchUp += delegate (UIButton sender) {
			settingsButton_OnTouchUp(sender);
		};
		storeButton.onTouchUp += delegate(UIButton obj) 
		{
			storeButton_OnTouchUp(obj);
		};

	}

void storeButton_OnTouchUp (object sender)
{
		SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
	instance.Hide ();
	Store.instance.Show();
}
void playButton_OnTouchUp (object sender)
{
		SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
	// Reset runs before Hide and StartRun, the same order that the pause screen's restart and the
	// settings screen's play use.
	sp.Reset ();
	Hide ();
	HUD.instance.Show ();
	sp.StartRun ();
}
void settingsButton_OnTouchUp (object sender)
{
		SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
	Hide ();
	Settings.instance.Show ();

}

	public void Hide(){

		IsScreenHidden = true;

		Bg.hidden = true;
		gamename.hidden = true;
		highScoreBoard.hidden = true;
		highScore.hidden = true;
		playButton.hidden = true;
		settingsButton.hidden = true;
		storeButton.hidden = true;

		// Besides hiding each element, the whole toolkit is moved to x -1000, and Show moves it
		// back to the origin. Unlike Pause and Settings, this screen does not disable or enable
		// its toolkit.
		mainMenuToolkit.myTransform.position = new Vector3( -1000,0,0);

	}

	public void Show(){
		IsScreenHidden = false;

		mainMenuToolkit.myTransform.position = new Vector3( 0,0,0);

		Bg.hidden = false;
		gamename.hidden = false;
		highScoreBoard.hidden = false;

		highScore.hidden = false;
		highScore.text =  ((int)(GameConst.pref.HighestScore)).ToString();

		playButton.hidden = false;
		settingsButton.hidden = false;
		storeButton.hidden = false;


	}

}

/*
 * Provides the pause overlay. Create lays out a full-screen background, a title sprite and resume,
 * restart and menu buttons, and hooks each button to a handler that plays the click sound and
 * hands control elsewhere. Resume shows the HUD again, restart also resets and starts a new run,
 * and menu stops and resets the run before showing the main menu. Hide and Show switch every
 * element and also disable or enable the toolkit. Create must run before Show or Hide.
 */
using UnityEngine;


public class Pause
{
	public static Pause instance;

	public UIToolkit pauseToolkit;

	public UISprite Bg;

	public UIButton resumeButton;
	public UIButton restartButton;
	public UIButton menuButton;

	public UISprite pause;

	public bool IsScreenHidden ;

	SuperManager sp;

	public Pause( SuperManager sp )
	{
		instance = this;
		this.sp = sp; 
	}

	public void Create(UIToolkit pauseToolkit){

		IsScreenHidden = false;

		this.pauseToolkit = pauseToolkit;

		Bg = new UISprite();
		this.pauseToolkit.addSprite(Bg);
		Bg.setSpriteImage( "pausescreenBG" );
		Bg.setSize( MyScreen.width, MyScreen.height );
		Bg.position = new Vector3(0, 0, 10);
		Bg.positionFromTopLeft(0, 0);
		Bg.hidden = false;
		Bg.refreshPosition();

		resumeButton = UIButton.create(pauseToolkit, "resumeButtonNormal", "resumeButtonSelect", 0, 0);
		resumeButton.allowTouchBeganWhenMovedOver = true;
		// Buttons are placed at 0.385, 0.56875 and 0.75375 of the screen from the top, steps of
		// 0.18375 and 0.185.
		resumeButton.positionFromTop(0.385f);
		resumeButton.highlightedTouchOffsets = new UIEdgeOffsets(10);

		restartButton = UIButton.create(pauseToolkit, "restartButtonNormal", "restartButtonSelect", 0, 0);
		restartButton.allowTouchBeganWhenMovedOver = true;
		restartButton.positionFromTop(0.56875f);
		restartButton.highlightedTouchOffsets = new UIEdgeOffsets(10);

		menuButton = UIButton.create(pauseToolkit, "menuButtonNormal", "menuButtonSelect", 0, 0);
		menuButton.allowTouchBeganWhenMovedOver = true;
		menuButton.positionFromTop(0.75375f);
		menuButton.highlightedTouchOffsets = new UIEdgeOffsets(10);


		pause = new UISprite();
		this.pauseToolkit.addSprite(pause);
		pause.setSpriteImage( "pause" );
		pause.setSize( 313, 82 );
		pause.position = new Vector3(0, 0, 9);
		pause.positionFromTop( 0.23875f );
		pause.hidden = false;
		pause.refreshPosition();


		resumeButton.onTouchUp += delegate (UIButton sender) {
			resumeButton_OnTouchUp(sender);
		};
		restartButton.onTouchUp += delegate (UIButton sender) {
			restartButton_OnTouchUp(sender);
		};
		menuButton.onTouchUp += delegate (UIButton sender) {
			menuButton_OnTouchUp(sender);
		};

	}

public void resumeButton_OnTouchUp (object sender)
{
	SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
	Hide ();
	HUD.instance.Show();
	// All three handlers make this same call, passing null and false to the HUD's pause toggle
	// handler after showing or hiding the HUD.
	HUD.instance.pauseToggle_OnTouchUp(null,false);
}
	void restartButton_OnTouchUp (object sender)
{
	SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
	sp.Reset ();
	Hide ();
	HUD.instance.Show();
	HUD.instance.pauseToggle_OnTouchUp(null,false);
	// StartRun comes last, after Reset, Hide and the HUD calls, matching the main menu's Play
	// order.
	sp.StartRun ();
}
	void menuButton_OnTouchUp (object sender)
{
	SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
	// STOP is called before Reset. The HUD is hidden rather than shown here because control passes
	// to the main menu.
	sp.STOP ();
	sp.Reset ();
	Hide ();
	HUD.instance.Hide();
	HUD.instance.pauseToggle_OnTouchUp(null,false);
	MainMenu.instance.Show ();

}

	public void Hide(){

		IsScreenHidden = true;
		Bg.hidden = true;
		pause.hidden = true;
		resumeButton.hidden = true;
		restartButton.hidden = true;
		menuButton.hidden = true;

		// The toolkit is moved to x -1000 and then disabled. Show enables it first, then moves it
		// back to the origin before unhiding the elements.
		pauseToolkit.myTransform.position = new Vector3( -1000,0,0);
		pauseToolkit.DisableToolkit ();
	}
	
	public void Show(){

		IsScreenHidden = false;
		pauseToolkit.EnableToolkit ();
		pauseToolkit.myTransform.position = new Vector3( 0,0,0);
		Bg.hidden = false;
		pause.hidden = false;
		resumeButton.hidden = false;
		restartButton.hidden = false;
		menuButton.hidden = false;

	}

}

/*
 * Builds the settings screen and ties its controls to GameConst.pref. Create lays out labels,
 * three on/off toggles, a volume slider paired with a progress bar, and play and back buttons,
 * reading each control's starting state from the preferences. The toggle and slider handlers write
 * straight back into those preferences and drive the sound and music managers. Hide calls
 * savePrefs before hiding everything and disabling the toolkit, so edits reach it whichever button
 * is used to leave. Show reloads the preferences into the controls. Create must run before Show or
 * Hide.
 */
using UnityEngine;


public class Settings
{
	/// <summary>
	/// Assigned in the constructor; MainMenu opens this screen through it.
	/// </summary>
	public static Settings instance;
	
	public UIToolkit settingsToolkit;
	/// <summary>
	/// Fixed slots filled in Create: 0 vibration label, 1 sfx label, 2 music label, 3 volume label,
	/// 4 settings title, 5 caution sprite. Hide and Show address all six by index, so every slot
	/// must be filled before either runs.
	/// </summary>
	public UISprite[] vib_sfx_music_vol_set_rod = new UISprite[6];
	/// <summary>
	/// Toggles for vibration, sfx and music, in that order, matching label slots 0 to 2 and the
	/// Vibration, Sfx and Music preferences.
	/// </summary>
	public UIToggleButton[] vib_sfx_music = new UIToggleButton[3];
	public UISprite Bg;
	public UISprite leaf;
	public UISprite plate;
	public UIButton playButton;
	public UIButton backButton;
	public UIButton settingsButton;
	public UIButton storeButton;
	public UIProgressBar volumeProgress;
	public UIKnob volumeKnob;
	public UISlider volumeSlider;
	public bool IsScreenHidden;
	
	SuperManager sp;
	
	public Settings( SuperManager sp )
	{
		instance = this;
		this.sp = sp; 
	}
	
	public void Create(UIToolkit settingsToolkit){

		IsScreenHidden = false;

		this.settingsToolkit = settingsToolkit;

		Bg = new UISprite();
		this.settingsToolkit.addSprite(Bg);
		Bg.setSpriteImage( "settingsBG" );
		Bg.setSize( MyScreen.width, MyScreen.height );
		Bg.position = new Vector3(0, 0, 10);
		Bg.positionFromTopLeft(0, 0);
		Bg.hidden = false;
		Bg.refreshPosition();

		plate = new UISprite();
		this.settingsToolkit.addSprite(plate);
		plate.setSpriteImage( "plate" );
		plate.setSize( 444, 530 );
		plate.position = new Vector3(0, 0, 9);
		plate.positionFromTop( 0.15625f );
		plate.hidden = false;
		plate.refreshPosition();

		playButton = UIButton.create(settingsToolkit, "playNormal", "playSelect", 0, 0);
		playButton.allowTouchBeganWhenMovedOver = true;
		playButton.positionFromTopRight( 0.835f, 0);
		playButton.highlightedTouchOffsets = new UIEdgeOffsets(10);

		backButton = UIButton.create(settingsToolkit, "backNormal", "backSelect", 0, 0);
		backButton.allowTouchBeganWhenMovedOver = true;
		backButton.positionFromTopLeft( 0.835f, 0);
		backButton.highlightedTouchOffsets = new UIEdgeOffsets(10);

		vib_sfx_music_vol_set_rod[0] = new UISprite();
		this.settingsToolkit.addSprite(vib_sfx_music_vol_set_rod[0]);
		vib_sfx_music_vol_set_rod[0].setSpriteImage( "vibration" );
		vib_sfx_music_vol_set_rod[0].setSize( 214, 31 );
		vib_sfx_music_vol_set_rod[0].position = new Vector3(0, 0, 9);
		// Label rows sit at 0.27625, 0.40625, 0.55375 and 0.69125 of the screen from the top, all
		// at 0.11875 from the left. The toggles and the volume bar reuse these tops, so each
		// control lines up with its label.
		vib_sfx_music_vol_set_rod[0].positionFromTopLeft( 0.27625f, 0.11875f);
		vib_sfx_music_vol_set_rod[0].hidden = false;
		vib_sfx_music_vol_set_rod[0].refreshPosition();

		vib_sfx_music_vol_set_rod[1] = new UISprite();
		this.settingsToolkit.addSprite(vib_sfx_music_vol_set_rod[1]);
		vib_sfx_music_vol_set_rod[1].setSpriteImage( "sfx" );
		vib_sfx_music_vol_set_rod[1].setSize( 85, 28 );
		vib_sfx_music_vol_set_rod[1].position = new Vector3(0, 0, 9);
		vib_sfx_music_vol_set_rod[1].positionFromTopLeft( 0.40625f, 0.11875f);
		vib_sfx_music_vol_set_rod[1].hidden = false;
		vib_sfx_music_vol_set_rod[1].refreshPosition();

		vib_sfx_music_vol_set_rod[2] = new UISprite();
		this.settingsToolkit.addSprite(vib_sfx_music_vol_set_rod[2]);
		vib_sfx_music_vol_set_rod[2].setSpriteImage( "music" );
		vib_sfx_music_vol_set_rod[2].setSize( 126, 31 );
		vib_sfx_music_vol_set_rod[2].position = new Vector3(0, 0, 9);
		vib_sfx_music_vol_set_rod[2].positionFromTopLeft( 0.55375f, 0.11875f);
		vib_sfx_music_vol_set_rod[2].hidden = false;
		vib_sfx_music_vol_set_rod[2].refreshPosition();
		
		vib_sfx_music_vol_set_rod[3] = new UISprite();
		this.settingsToolkit.addSprite(vib_sfx_music_vol_set_rod[3]);
		vib_sfx_music_vol_set_rod[3].setSpriteImage( "volume" );
		vib_sfx_music_vol_set_rod[3].setSize( 165, 31 );
		vib_sfx_music_vol_set_rod[3].position = new Vector3(0, 0, 9);
		vib_sfx_music_vol_set_rod[3].positionFromTopLeft( 0.69125f, 0.11875f);
		vib_sfx_music_vol_set_rod[3].hidden = false;
		vib_sfx_music_vol_set_rod[3].refreshPosition();
		

		vib_sfx_music_vol_set_rod[5] = new UISprite();
		this.settingsToolkit.addSprite(vib_sfx_music_vol_set_rod[5]);
		vib_sfx_music_vol_set_rod[5].setSpriteImage( "caution" );
		vib_sfx_music_vol_set_rod[5].setSize( 431, 197 );
		vib_sfx_music_vol_set_rod[5].position = new Vector3(0, 0, 9);
		vib_sfx_music_vol_set_rod[5].positionFromTopLeft( 0, 0);
		vib_sfx_music_vol_set_rod[5].hidden = false;
		vib_sfx_music_vol_set_rod[5].refreshPosition();

		leaf = new UISprite();
		this.settingsToolkit.addSprite(leaf);
		leaf.setSpriteImage( "leaf" );
		leaf.setSize( 126, 160 );
		leaf.position = new Vector3(0, 0, 9);
		leaf.positionFromTopRight( 0, 0);
		leaf.hidden = false;
		leaf.refreshPosition();
		
		vib_sfx_music_vol_set_rod[4] = new UISprite();
		this.settingsToolkit.addSprite(vib_sfx_music_vol_set_rod[4]);
		vib_sfx_music_vol_set_rod[4].setSpriteImage( "settings" );
		vib_sfx_music_vol_set_rod[4].setSize( 336, 81 );
		vib_sfx_music_vol_set_rod[4].position = new Vector3(0, 0, 9);
		vib_sfx_music_vol_set_rod[4].positionFromTop(0.04375f);
		vib_sfx_music_vol_set_rod[4].hidden = false;
		vib_sfx_music_vol_set_rod[4].refreshPosition();

		// Each toggle's selected state mirrors its preference bool in both directions: it is set
		// from the preference below and written back to it in onToggle.
		vib_sfx_music[0] = UIToggleButton.create(settingsToolkit, "off", "on", "on", 0, 0);
		vib_sfx_music[0].normalTouchOffsets= new UIEdgeOffsets(30);
		vib_sfx_music[0].highlightedTouchOffsets = new UIEdgeOffsets(30);
		vib_sfx_music[0].allowTouchBeganWhenMovedOver = true;

		vib_sfx_music[0].positionFromTopLeft( 0.27625f, 0.72291666f);
		vib_sfx_music[0].highlightedTouchOffsets = new UIEdgeOffsets(10);

		vib_sfx_music[1] = UIToggleButton.create(settingsToolkit, "off", "on", "on", 0, 0);
		vib_sfx_music[1].normalTouchOffsets= new UIEdgeOffsets(30);
		vib_sfx_music[1] .highlightedTouchOffsets = new UIEdgeOffsets(30);
		vib_sfx_music[1].allowTouchBeganWhenMovedOver = true;
		vib_sfx_music[1].positionFromTopLeft( 0.40625f, 0.72291666f);
		vib_sfx_music[1].highlightedTouchOffsets = new UIEdgeOffsets(10);
		
		vib_sfx_music[2] = UIToggleButton.create(settingsToolkit, "off", "on", "on", 0, 0);
		vib_sfx_music[2].normalTouchOffsets= new UIEdgeOffsets(30);
		vib_sfx_music[2] .highlightedTouchOffsets = new UIEdgeOffsets(30);
		vib_sfx_music[2] .allowTouchBeganWhenMovedOver = true;
		vib_sfx_music[2].positionFromTopLeft( 0.55375f, 0.72291666f);
		vib_sfx_music[2].highlightedTouchOffsets = new UIEdgeOffsets(10);

		// Starting states are copied from the preferences before the onToggle handlers are
		// attached further down.
		vib_sfx_music[0].selected= GameConst.pref.Vibration;
		vib_sfx_music[1].selected= GameConst.pref.Sfx;
		vib_sfx_music[2].selected = GameConst.pref.Music;

		volumeProgress = UIProgressBar.create(settingsToolkit, "slidebarSelect", 0, 0, false, 0);
		volumeProgress.positionFromTopLeft( 0.69125f, 0.5520833f);
		volumeProgress.resizeTextureOnChange = true;
		// The bar shows Volume mapped into 0.1 to 0.95. For example, a volume of 0 gives 0.1, 0.5
		// gives 0.525 and 1 gives 0.95. The slider's onChange applies the same mapping.
		volumeProgress.value =  (GameConst.pref.Volume*.85f+.1f);
		
		volumeSlider = UISlider.myCreate(settingsToolkit, "slidebarCircle", "slidebarNormal", 0, 0, UISliderLayout.Horizontal,1,-1);
		volumeSlider.positionFromTopLeft( 0.695f, 0.5541667f);
		volumeSlider.highlightedTouchOffsets = new UIEdgeOffsets(40,40,40,40);
		volumeSlider.normalTouchOffsets=new UIEdgeOffsets(30,0,30,0);
		// With continuous set, onChange fires while the knob is dragged, so the bar and the stored
		// volume follow the drag.
		volumeSlider.continuous = true;
		volumeSlider.value = GameConst.pref.Volume;


		// Here the click sound plays after the handler runs, whereas MainMenu and Pause play it
		// first.
		playButton.onTouchUp += delegate (UIButton sender) {
			playButton_OnTouchUp(sender);
			SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
		};

		backButton.onTouchUp += delegate (UIButton sender) {
			backButton_OnTouchUp(sender);
			SoundManager.Instance.Play(SoundAssets.inst.buttonPress);
		};
		
		// Each change moves the bar using the same 0.85 scale and 0.1 offset as Create and stores
		// the raw slider value as Volume. That value reaches savePrefs only when Hide runs.
		volumeSlider.onChange += delegate (UISlider sender, float val) {
			Debug.Log (val);
			volumeProgress.value =val*.85f+0.1f;
			GameConst.pref.Volume=val;
			MusicManager.Instance.SetVolume(1);
		};
		
		vib_sfx_music[0].onToggle += delegate( UIToggleButton sender, bool selected )
		{GameConst.pref.Vibration = selected;SoundManager.Instance.Play(SoundAssets.inst.buttonPress); };
		
		vib_sfx_music[1].onToggle += delegate( UIToggleButton sender, bool selected )
		{GameConst.pref.Sfx = selected; SoundManager.Instance.Play(SoundAssets.inst.buttonPress);};
		
		// Besides storing the preference, the music toggle sets MusicManager's music flag, then
		// stops playback when turned off or starts it when turned on. The vibration and sfx
		// toggles only store their preference and play the click.
		vib_sfx_music[2].onToggle += delegate( UIToggleButton sender, bool selected )
		{ GameConst.pref.Music = selected; MusicManager.Instance.music = selected; SoundManager.Instance.Play(SoundAssets.inst.buttonPress); if(!selected){ MusicManager.Instance.Stop();} else {MusicManager.Instance.Play ();}};


	}

	public void onKnobChanged (UIKnob sender, float value)
	{
		Debug.Log ("onKnobChanged: " + value);
	}

void playButton_OnTouchUp (object sender)
{
	Debug.Log ("eventttttt");
	// Follows the same order as the main menu's Play: Reset, then Hide (which also saves the
	// preferences), HUD.Show, and StartRun last.
	sp.Reset ();
	Hide ();
	HUD.instance.Show ();
	sp.StartRun ();
}
	
	public void backButton_OnTouchUp (object sender)
{
	Debug.Log ("eventttttt");
	// Hide runs before the main menu is shown, so any toggle or volume change made here has
	// already been passed to savePrefs.
	Hide ();
	MainMenu.instance.Show ();
}


	public void Hide(){
		IsScreenHidden=true;
		// savePrefs is called first, so the preferences are saved on every exit from this screen,
		// through play or back.
		GameConst.pref.savePrefs  ();

		Bg.hidden = true;
		leaf.hidden = true;
		plate.hidden = true;
		
		vib_sfx_music_vol_set_rod[0].hidden = true;
		vib_sfx_music_vol_set_rod[1].hidden = true;
		vib_sfx_music_vol_set_rod[2].hidden = true;
		vib_sfx_music_vol_set_rod[3].hidden = true;
		vib_sfx_music_vol_set_rod[4].hidden = true;
		vib_sfx_music_vol_set_rod[5].hidden = true;

		vib_sfx_music[0].hidden = true;
		vib_sfx_music[1].hidden = true;
		vib_sfx_music[2].hidden = true;
		volumeSlider.hidden= true;
		volumeProgress.hidden = true;

		playButton.hidden = true;
		backButton.hidden = true;

		// After the elements are hidden, the toolkit is moved to x -1000 and disabled. Show
		// reverses both steps before unhiding.
		settingsToolkit.myTransform.position = new Vector3( -1000,0,0);
		settingsToolkit.DisableToolkit ();

	}
	
	public void Show(){

		IsScreenHidden=false;
		settingsToolkit.EnableToolkit ();
		settingsToolkit.myTransform.position = new Vector3( 0,0,0);

		Bg.hidden = false;
		leaf.hidden = false;
		plate.hidden = false;

		vib_sfx_music_vol_set_rod[0].hidden = false;
		vib_sfx_music_vol_set_rod[1].hidden = false;
		vib_sfx_music_vol_set_rod[2].hidden = false;
		vib_sfx_music_vol_set_rod[3].hidden = false;
		vib_sfx_music_vol_set_rod[4].hidden = false;
		vib_sfx_music_vol_set_rod[5].hidden = false;
		// The toggles and slider are reloaded from the preferences each time the screen opens,
		// rather than keeping whatever state they had when it was hidden.
		vib_sfx_music[0].selected = GameConst.pref.Vibration;
		vib_sfx_music[1].selected = GameConst.pref.Sfx;
		vib_sfx_music[2].selected = GameConst.pref.Music;
		vib_sfx_music[0].hidden = false;
		vib_sfx_music[1].hidden = false;
		vib_sfx_music[2].hidden = false;

		volumeSlider.value =GameConst.pref.Volume;
		volumeSlider.hidden= false;
		volumeProgress.hidden = false;

		

		playButton.hidden = false;
		backButton.hidden = false;
		volumeSlider.hidden= false;
		volumeProgress.hidden = false;

	}
	
}

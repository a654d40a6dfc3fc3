/*
 * Sets up every UI screen at startup and routes global input to them. Start builds each screen
 * with the shared SuperManager, creates it on its own toolkit, and then hides every screen except
 * the main menu. Update drives the HUD and the store each frame and maps the Escape key to the
 * back action of the first visible screen. Sending the app to the background pauses a running
 * game.
 */
using UnityEngine;

public class MultiAtlasMy : MonoBehaviour {

	public UIToolkit buttonToolkit;
	public UIToolkit hudToolkit;
	public UIToolkit gameoverToolkit;
	public UIToolkit mainmenuToolkit;
	public UIToolkit pausescreenToolkit;
	public UIToolkit settingsToolkit;
	public UIToolkit splashscreenToolkit;
	public UIToolkit storeToolkit;

	public SuperManager sp;
	MainMenu mainMenu;
	HUD hud;
	Settings settings;
	Pause pauseScreen;
	DeathScreen deathScreen;
	Store store;










	void Start() {
		sp = SuperManager.sp;

		mainMenu = new MainMenu(sp);
		hud = new HUD (sp);
		settings = new Settings(sp);
		pauseScreen = new Pause(sp);
		deathScreen = new DeathScreen (sp);
		store = new Store (sp);

		mainMenu.Create(mainmenuToolkit);
		hud.Create (hudToolkit);
		settings.Create (settingsToolkit);
		pauseScreen.Create (pausescreenToolkit);
		deathScreen.Create (gameoverToolkit);
		// All screens are created before any is hidden, since Hide touches elements that Create
		// makes. The main menu is the one screen left shown.
		store.Create (storeToolkit,splashscreenToolkit);

		store.Hide ();
		hud.Hide ();
		settings.Hide ();
		pauseScreen.Hide ();
		deathScreen.Hide ();
	}
	void Update () {
		if(hud.hudKit.enabled){
			hud.Update ();
		}
		store.StoreUpdate ();
		// Screens are checked in a fixed order and only the first visible one reacts. The HUD
		// pauses, the pause screen resumes, the death screen goes to the menu, settings and the
		// store go back, and the main menu quits the app.
		if (Input.GetKeyUp(KeyCode.Escape)) {
			//HUD -> pauseToggle
			if(!HUD.instance.IsScreenHidden){
				HUD.instance.pauseToggle_OnTouchUp (this,true);
			}
			else if(!pauseScreen.IsScreenHidden){
				pauseScreen.resumeButton_OnTouchUp (this);
				//Resume Button
			}
			else if(!DeathScreen.instance.IsScreenHidden){
				deathScreen.menuButton_OnTouchUp(this);
			}
			else if(!settings.IsScreenHidden){
				//settings
				settings.backButton_OnTouchUp(this);
			}
			else if(!store.IsScreenHidden){
				//store
				store.backButton_OnTouchUp(this);
			}
			else if(!mainMenu.IsScreenHidden){
				//quit
				Application.Quit ();
			}
		}
	}
	/// <summary>
	/// Pauses the run when the app is paused while the HUD is visible.
	/// </summary>
	void OnApplicationPause(bool pause) {
		if (pause) {
			// Do whatever on pause
			if(!HUD.instance.IsScreenHidden){
				HUD.instance.pauseToggle_OnTouchUp (this,true);
			}
		}
	}
}

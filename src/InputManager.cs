/*
 * Reads touch state each frame and routes input handling by GameConst.currentView. Only the game
 * screen has a handler, and it is empty.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

    private Touch[] myTouches;
    private int touchCount;
    private bool _isPausePressed;

    /// <summary>
    /// Read-once flag: getting it returns the stored value and clears it, so a single press is seen
    /// by one reader only.
    /// </summary>
    public bool IsPausePressed
    {
        get
        {
            bool retVal = _isPausePressed;
            if (_isPausePressed)
            {
                _isPausePressed = false;
            }
            return retVal;
        }
    }

    void Update()
    {
        myTouches = Input.touches;
        touchCount = Input.touchCount;

        switch (GameConst.currentView)
        {
            case View.Loading:
                break;
            case View.MainMenu:
                break;
            case View.Settings:
                break;
            case View.GameScreen:
                GameScreenInputUpdate();
                break;
            case View.CharacterSclect:
                break;
            case View.PowerUpUpgrede:
                break;
            case View.UtilitiesBuy:
                break;
        }
    }

    void GameScreenInputUpdate()
    {

    }

    void OnGUI()
    {
    }
}

public class GameScreenButtons
{
	/// <summary>
	/// Rect takes x, y, width, height, so this is a 100-by-100 area with its corner at 380, 100.
	/// </summary>
	public static Rect PausePlay = new Rect (380, 100, 100, 100);
}

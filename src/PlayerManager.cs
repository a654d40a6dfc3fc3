/*
 * Picks the active player from saved preferences and mirrors the index into
 * GameConst.activePlayerIndex, which the collision and rock-cover code read. It then tags the
 * chosen transform as the active player and the other as a plain player. RESET and STOP go to
 * every player script, while PLAY goes only to the active one.
 */
using UnityEngine;

public class PlayerManager : MonoBehaviour {
    public const string playerTAG = "player";
    public const string activePlayerTAG = "activePlayer";

    public PLAYERS players;

    public int activePlayer;

    public Transform activePlayerTransform;

	// Use this for initialization
	void Awake () {
	
	}

    void Start()
    {
        activePlayer = GameConst.pref.ActivePlayer;
        GameConst.activePlayerIndex = activePlayer;

        // Only indexes 0 and 1 are handled; any other value leaves activePlayerTransform at
        // whatever the inspector set.
        switch (activePlayer)
        {
            case 0:
                activePlayerTransform = players.p[0];
                // The second player may be missing and is checked for null; the first is assumed
                // to exist when player 1 is active.
                if (players.p[1] != null)
                {
                    players.p[1].tag = playerTAG;
                }
                break;
            case 1:
                activePlayerTransform = players.p[1];
                players.p[0].tag=playerTAG;
                break;
        }
        activePlayerTransform.tag = activePlayerTAG;
    }

    /// <summary>
    /// Saves the choice to preferences and GameConst and updates the transform, but does not change
    /// any tags as Start does.
    /// </summary>
    public void SetActivePlayer(int activePlayer)
    {
        this.activePlayer = activePlayer;

        GameConst.pref.ActivePlayer = activePlayer;
        GameConst.activePlayerIndex = activePlayer;

        switch (activePlayer)
        {
            case 0:
                activePlayerTransform = players.p[0];
                break;
            case 1:
                activePlayerTransform = players.p[1];
                break;
        }
    }

    public void RESET()
    {
        foreach (PlayerScript p in players.playerScript)
        {
            p.RESET();
        }
    }

    public void STOP()
    {
        foreach (PlayerScript p in players.playerScript)
        {
            p.STOP();
        }
    }

    public void PLAY()
    {
        players.playerScript[GameConst.activePlayerIndex].PLAY();
    }
}

/// <summary>
/// Serializable so the inspector can fill it; p, playerScript and pGO are parallel arrays indexed
/// by player number.
/// </summary>
[System.Serializable]
public class PLAYERS
{
    public int Size;
    public Transform[] p;
    public PlayerScript[] playerScript;
    public GameObject[] pGO;
}

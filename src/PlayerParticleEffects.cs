/*
 * Singleton of player-following effects: in each frame where the active player is not stopped, it
 * moves to that player's position plus (0, 1, 1). It exposes triggers for sparks, coin bursts,
 * skid trails, a fire trail and floating score text. Score popups add bonus and coins through
 * Scoring and reuse a fixed pool of PopText objects in round-robin order. The countdown text shows
 * only in frames where showCountdown was called since the last Update, so callers must request it
 * every frame.
 */
using UnityEngine;
using System.Collections;

public class PlayerParticleEffects : MonoBehaviour {


    public static PlayerParticleEffects instance;
    PLAYERS players;
    Transform myTransform;

    public ParticleEmitter sparkLeft;
    public ParticleEmitter sparkRight;
    public ParticleEmitter coinPEchild1;
    public ParticleEmitter coinPEchild2;

    public PopText[] popText;
    int popTextSize = 0, popTextIndex = 0;

    public TailRenderOnOf Skid;
    public Transform fireTailTransform;

    public TextMesh countDownTextMesh;

    bool isShowingCountDown;

    Vector3 deltaPos = new Vector3(0,1,1);
    string countDownText = string.Empty;

    void Awake()
    {
        myTransform = transform;
        instance = this;

        popTextSize = 0;

        // The count equals popText.Length and is the wrap bound for textPopper and ResetPopText.
        foreach (PopText p in popText)
        {
            popTextSize++;
        }
    }
	void Start () {
        players = SuperManager.sp.playerManager.players;
        // Parks the fire trail far behind in local space until emitFireTrailThisFrame moves it.
        fireTailTransform.localPosition = new Vector3(0, -0.66f, -1000);
	}

	// Update is called once per frame
	void Update () {
        if (players.playerScript[GameConst.activePlayerIndex]._STOP == false)
        {
            myTransform.position = players.p[GameConst.activePlayerIndex].position + deltaPos;

            if (isShowingCountDown)
            {
                countDownTextMesh.text = countDownText;
            }
            else {
                countDownTextMesh.text = string.Empty;
            }
            // Clearing the flag after use means the countdown disappears one frame after callers
            // stop calling showCountdown.
            isShowingCountDown = false;
        }
	
	}
    
    public void emitSparkLeft()
    {
        sparkLeft.Emit(4);
    }

    public void emitSparkRight()
    {
        sparkRight.Emit(4);
    }

    public void emitCoinPE()
    {
        coinPEchild1.Emit(2);
        coinPEchild2.Emit(2);
    }

    public void plus50()
    {
        // Each bonus pop also adds 10 coins, whatever the bonus.
        Scoring.instance.addBonus(50);
        Scoring.instance.addCoins(10);
        textPopper("+50");
    }

    public void plus100()
    {
        Scoring.instance.addBonus(100);
        Scoring.instance.addCoins(10);
        textPopper("+100");
    }

    /// <summary>
    /// Takes the next pool slot, resets it, sets its text and tweens it up one unit over 0.4 s;
    /// LeanTween then calls the slot's Reset by name. With a pool of three, successive calls use
    /// slots 0, 1, 2, 0.
    /// </summary>
    void textPopper(string text)
    {
        popText[popTextIndex].Reset();
        popText[popTextIndex].textMesh.text = text;

        Hashtable ht = new Hashtable();
        ht.Add("ease", LeanTweenType.easeOutQuad);
        ht.Add("onComplete", "Reset");
        LeanTween.moveLocalY(popText[popTextIndex].go, popText[popTextIndex].myTransform.localPosition.y + 1f, .4f, ht);

        popTextIndex++;

        if (popTextIndex > popTextSize - 1)
            popTextIndex = 0;
    }

    public void showCountdown(string text)
    {
        isShowingCountDown = true;
        countDownText = text;
    }

    public void ResetPopText()
    {
        for(int i = 0; i < popTextSize; i++)
            popText[i].Reset();
    }


    
    public void SkidBike() {
        Skid.RenderBriefly();
    }

    public void emitFireTrailThisFrame(bool emit)
    {
        // When emitting, places the trail 0.5 along the player's up vector and 0.3 forward from
        // its position; otherwise parks it behind in local space.
        if(emit)
            fireTailTransform.position = SuperManager.sp.playerManager.players.p[GameConst.activePlayerIndex].position +
                SuperManager.sp.playerManager.players.p[GameConst.activePlayerIndex].up * .5f + Vector3.forward * .3f;
        else
            fireTailTransform.localPosition = new Vector3(0, -0.66f, -100);

    }
}

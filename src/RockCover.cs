/*
 * Shell shown around the active player while the player's isRock flag is set. Each frame it
 * follows the player's position and rotation and scrolls its texture vertically. During the last 4
 * seconds of rockCountDown it flickers, jumping 20 units back on z every other 0.2-second
 * interval. When the flag is off it is parked at z -100.
 */
using UnityEngine;

public class RockCover : MonoBehaviour {

    Transform myTransform;
    Renderer myRenderer;
    Material myMaterial;

    bool startFollow;
    PlayerManager pm;

    float offset;

    Vector3 resetPosition = new Vector3(0, 0, -100);
    Vector3 shiftPositionBy=new Vector3(0,0,-20);

    float toggleCounter = 0.2f;

    void Awake()
    {
        // Renderer.material returns this object's own material instance, so scrolling its texture
        // offset does not change other objects sharing the material.
        myRenderer = renderer;
        myMaterial = myRenderer.material;
        myTransform = transform;
    }

    void Start()
    {
        pm = SuperManager.sp.playerManager;
    }
	// Update is called once per frame
	void Update () {

        PlayerScript activePlayerScript=pm.players.playerScript[GameConst.activePlayerIndex];
        if (activePlayerScript.playerInfo.isRock)
        {
            // Keeps the offset in [0, 1): for example, 0.02 minus a delta of 0.05 gives -0.03,
            // which becomes 0.97.
            offset -= GameConst.DeltaTime;

            if (offset < 0)
            {
                offset += 1;
            }
            myMaterial.SetTextureOffset("_MainTex", new Vector2(0, offset));
            myTransform.position = activePlayerScript.myTransform.position;
            myTransform.rotation = activePlayerScript.myTransform.rotation;
            if (activePlayerScript.playerInfo.rockCountDown < 4f)
            {
                // Alternates the shell between sitting on the player and sitting 20 units behind
                // it, switching each time the 0.2-second counter runs out.
                togglePosition();
                if (addShift)
                {
                    myTransform.position += shiftPositionBy;
                }
            }
        }
        else
        {
            myTransform.position = resetPosition;
        }
	}

    bool addShift;

    /// <summary>
    /// Counts down by GameConst.DeltaTime; when the counter drops below zero it resets to 0.2 and
    /// flips addShift.
    /// </summary>
    void togglePosition()
    {
        toggleCounter -= GameConst.DeltaTime;
        if (toggleCounter < 0)
        {
            toggleCounter = 0.2f;
            addShift = !addShift;
        }
    }
}

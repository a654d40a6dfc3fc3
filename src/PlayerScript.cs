/*
 * Holds the runner's power-up timers and the per-frame movement, input, crash and ramp logic for
 * the active player. While PLAY has cleared _STOP, Update ticks PlayerInfo's timers, raises
 * forward speed in stages by z position, reads touches for boost or rocket fire, turns device tilt
 * into sideways speed and checks the road edges at x ±6.3 and ±6.5 for crashes. FixedUpdate then
 * moves the transform with those velocities, following the ramp height while on a ramp. Collisions
 * arrive through bikeColliderHitByCar and bikeColliderHitByPower. RESET places the bike at z -15
 * with four rockets.
 */
using UnityEngine;
using System;

/// <summary>
/// Power-up state for one player: flags, their remaining seconds, a rocket count, and a short guard
/// so that rocket grants arriving too close together are ignored.
/// </summary>
[Serializable]
public class PlayerInfo
{
    // powerUpStatus

    public bool isMagnet, isRock, isGhost;

    // countdowns

    public float magnetCountDown, rockCountDown, ghostCountDown;

    // constants


    public float GHOST_TIME, MAGNET_TIME, ROCK_TIME;

    // amount

    public int noOfRockets;
    /// <summary>
    /// Seconds left before SetNoOfRockets accepts another assignment; counted down in
    /// updateTimeCounters.
    /// </summary>
    float rocketSetCooldown;

    /// <summary>
    /// The setter applies only once the cooldown has run out, then restarts it at 0.2 s; any
    /// assignment inside that window is dropped. For example, two rocket grants 0.1 s apart keep
    /// only the first.
    /// </summary>
    public int SetNoOfRockets
    {
        get { return noOfRockets; }
        set { if (rocketSetCooldown <= 0) { noOfRockets = value; rocketSetCooldown = .2f; } }
    }

    /// <summary>
    /// Runs each Update through updatePowers. rocketSetCooldown uses Time.deltaTime, while the
    /// countdowns use GameConst.DeltaTime.
    /// </summary>
    public void updateTimeCounters()
    {
        if (rocketSetCooldown > 0)
            rocketSetCooldown -= Time.deltaTime;


        // magnet

        if (isMagnet)
        {
            if (magnetCountDown > 0)
            {
                magnetCountDown -= GameConst.DeltaTime;

            }
            else
            {
                // A power ends on the first tick after its countdown reaches zero or below, which
                // snaps the countdown to 0.
                magnetCountDown = 0f;
                isMagnet = false;
            }
        }

        // ghost powerup 

        
        if (isGhost)
        {
            if (ghostCountDown > 0)
            {
                ghostCountDown -= GameConst.DeltaTime;

                // In the last three seconds the ghost look blinks, with toggleMaterial deciding
                // every 0.2 s which material set to show.
                if (ghostCountDown < 3)
                    SuperManager.sp.playerManager.players.playerScript[GameConst.activePlayerIndex].toggleMaterial();

            }
            else
            {
                ghostCountDown = 0f;
                isGhost = false;
                // Restores the normal look, since blinking may have left the ghost materials on.
                SuperManager.sp.playerManager.players.playerScript[GameConst.activePlayerIndex].changeMaterialToDefault();
                
            }

        }

        // rock
        if (isRock)
        {
            if (rockCountDown > 0)
            {
                rockCountDown -= GameConst.DeltaTime;

            }
            else
            {
                rockCountDown = 0f;
                isRock = false;
            }
        }
    }


    /// <summary>
    /// Argument order is ghost, magnet, rock, which differs from the field order;
    /// rocketSetCooldown is left untouched.
    /// </summary>
    public void init(bool isGhost, bool isMagnet, bool isRock, float ghostCountDown, float magnetCountDown, float rockCountDown, int noOfRockets)
    {
        this.isMagnet = isMagnet;
        this.isRock = isRock;
        this.isGhost = isGhost;

        this.magnetCountDown = magnetCountDown;
        this.rockCountDown = rockCountDown;
        this.ghostCountDown = ghostCountDown;

        this.noOfRockets = noOfRockets;


    }


}

/// <summary>
/// Drives the bike; all Update and FixedUpdate work is skipped while _STOP is true, which is its
/// starting value.
/// </summary>
public class PlayerScript : MonoBehaviour
{

    public PlayerInfo playerInfo = new PlayerInfo();



    /// <summary>
    /// Z positions at which each speed stage starts, paired by index with targetVelocities. The
    /// first threshold, -500, lies below the start at z -15, so stage one (37) applies on the first
    /// running frame.
    /// </summary>
    float[] changeVelocitiesAfter = new float[] { -500f, 1000f, 3000f, 6000f, 11000f };
    float[] targetVelocities = new float[] { 37, 43, 48, 53, 55 };

    public bool isPlayerKilledByCar;
    public Transform ReplaceByTransform;
    public Animation ReplaceByAnimation;
    public Material[] defaultMaterials, ghostMaterial;
    public Renderer[] myRenderers;
   
    Animation deathAnimation;
    public bool isDeath;
    public Transform myTransform; //!!caching
    public float velocityZ;
    float baseVelocityZ;
    public float touchVelocityZ; //! speed up power when tapped (also adding to velocityZ)
    public float accel;
    public float activeDrag;
    public float activeBrake;
    public bool playerIsAtBoundary;
    public float velocitySideWays;
    /// <summary>
    /// Seconds the bike may scrape an edge before it counts as a crash.
    /// </summary>
    public float BoundaryWaitTime = 3.0f;

    public float targetVelocityZ;
    
    /// <summary>
    /// VelocityMax also scales the roll angle from tilt, and VelocityMin scales sideways speed from
    /// smoothed tilt.
    /// </summary>
    public const float VelocityMax = 60;
    public const float VelocityMin = 30;

    int velocityStageIndex;
    Vector3 TempV3;
    public float boundaryCountDown;

    public CarHitPhysics rampWhichHit;
    public Vector3 hitRampAt;

    public bool isBikeOnRamp = false;

    public static readonly Vector3 rocketSpawnPositionDelta = new Vector3(0f, 0.3f, 2f);

    bool fireRocketThisFrame;

    public bool _STOP = true;

    float deltaVelocity;
    float FixedDeltaTime;
    Quaternion tempQC;
    Quaternion tempQP;

    void Awake()
    {
        myTransform = this.transform;

        deathAnimation = null;
        myRenderers = GetComponentsInChildren<Renderer>();
        // Only the first renderer's materials are cached, and changeMaterialToDefault gives this
        // same array to every renderer.
        defaultMaterials = myRenderers[0].materials;
    }

    void Start()
    {
        // Start clears powers and gives zero rockets; RESET later gives four.
        playerInfo.init(false, false, false, 0, 0, 0, 0);
    }

    // Update is called once per frame
    float smoothedTiltY;
    void Update()
    {

        if (_STOP == false)
        {
            updatePowers();

            if (isPlayerKilledByCar == false)
            {
                // velocityStageIndex 5 means the last stage (55) is reached; the check keeps the
                // index inside both arrays.
                if (velocityStageIndex < 5)
                {
                    // At most one stage advances per frame, and each target is applied once its
                    // threshold is passed. For example, crossing z 1000 sets the target to 43 and
                    // moves the index to 2.
                    if ((transform.position.z > (changeVelocitiesAfter[velocityStageIndex])))
                    {
                        targetVelocityZ = targetVelocities[velocityStageIndex];
                        velocityStageIndex++;
                    }
                }


                // Eases the base speed toward the stage target at rate 3 per second, so a step
                // from 37 to 43 closes about 95% of the gap within one second. The boost is added
                // on top.
                baseVelocityZ = Mathf.Lerp(baseVelocityZ, targetVelocityZ, GameConst.DeltaTime * 3);
                velocityZ = touchVelocityZ + baseVelocityZ;


                // The boost is rebuilt from the current touches each frame, so it lasts only while
                // a finger is held.
                touchVelocityZ = 0;
                if (Input.touchCount > 0)
                {
                    foreach (Touch t in Input.touches)
                    {
                        // Touches on the right half, below the top 20% of the screen, add a boost
                        // of 8; touches in that top strip are ignored.
                        if (t.position.x > Screen.width / 2)
                        {
                            if (t.position.y < Screen.height * .8f)
                            {
                                touchVelocityZ = 8f;
                                // The skid trail fires only on the frame the touch begins, not
                                // while it is held.
                                if (t.phase == TouchPhase.Began)
                                {
                                    PlayerParticleEffects.instance.SkidBike();
                                }
                            }
                        }
                        else
                            if (t.position.x < Screen.width / 2 && playerInfo.noOfRockets > 0)
                            {
                                // Any touch phase counts here, so a left-half touch that is held
                                // sets the flag again on every frame while rockets remain.
                                if (t.position.y < Screen.height * .8f)
                                {
                                    fireRocketThisFrame = true;
                                }
                            }
                    }
                }
                else
                {
                    touchVelocityZ = 0;
                }

                // The fire trail is set again at the end of Update with the crash state added, and
                // that later call decides the frame's result.
                PlayerParticleEffects.instance.emitFireTrailThisFrame(touchVelocityZ > 2f);

                if (fireRocketThisFrame)
                {
                    SuperManager.sp.rocketManager.FireRocketAt(myTransform.position, velocityZ);
                    fireRocketThisFrame = false;
                }

                // Yaw is -40° and roll 60° (VelocityMax) per unit of tilt y; for example, tilt 0.5
                // gives yaw -20° and roll 30°.
                myTransform.rotation = Quaternion.Euler(0, -SmoothAcceleration.AccelerationInput().y * 40f, (SmoothAcceleration.AccelerationInput().y * VelocityMax));

                // Low-pass at rate 10 per second; sideways speed is then -30 times the smoothed
                // tilt, so a steady tilt of 0.5 steers at -15 units per second.
                smoothedTiltY = Mathf.Lerp(smoothedTiltY, SmoothAcceleration.AccelerationInput().y, GameConst.DeltaTime * 10);

                velocitySideWays = -smoothedTiltY * VelocityMin;

                // break at boundaries
                if ((myTransform.position.x >= (6.3f) || myTransform.position.x <= (-6.3f)) && myTransform.position.y < .5f)
                {
                        // Shows the whole seconds left: with a wait of 3 and 1.2 s elapsed, 3 -
                        // 1.2 + 0.9 = 2.7, which truncates to 2.
                        PlayerParticleEffects.instance.showCountdown(System.Math.Truncate(BoundaryWaitTime - boundaryCountDown + .9f).ToString());
                        if (myTransform.position.x >= (6.3f))
                            PlayerParticleEffects.instance.emitSparkRight();
                        else
                            PlayerParticleEffects.instance.emitSparkLeft();

                        playerIsAtBoundary = true;
                        // The timer grows only while the bike stays in the edge zone below y 0.5;
                        // leaving the zone or jumping clears it in the else branch.
                        boundaryCountDown += GameConst.DeltaTime;

                        if (boundaryCountDown > BoundaryWaitTime)
                        {
                            playerIsAtBoundary = false;
                            isPlayerKilledByCar = true;
                            SoundManager.Instance.Play(SoundAssets.inst.scratchingHit);

                            // The death animation leans away from the wall, so a crash on the
                            // right wall plays "left".
                            if (myTransform.position.x > 0)
                                replaceAndPlayDeathAnimation(-1);
                            else
                                replaceAndPlayDeathAnimation(1);
                        }
                }
                else
                {
                    boundaryCountDown = 0f;
                    playerIsAtBoundary = false;
                }

                // At x 6.5 the bike is clamped only while it still steers outward. It crashes only
                // when it is rolled more than 25° toward the wall, is on the ground and has
                // neither rock nor ghost.
                if (myTransform.position.x >= (6.5f))
                {

                    if (velocitySideWays > 0)
                    {
                        velocitySideWays = 0f;
                        TempV3 = myTransform.position;
                        TempV3.x = 6.5f;
                        myTransform.position = TempV3;
                    }
                    //hit
                    if (myTransform.rotation.eulerAngles.z < (360 - 25))
                    {
                        if (myTransform.rotation.eulerAngles.z > 180)
                        {
                            if (myTransform.position.y < .5f)
                            {
                                if (!(playerInfo.isRock || playerInfo.isGhost))
                                {
                                    isPlayerKilledByCar = true;
                                    SoundManager.Instance.Play(SoundAssets.inst.scratchingHit);
                                    replaceAndPlayDeathAnimation(-1);
                                }
                            }
                        }
                    }
                }

                else if (myTransform.position.x <= (-6.5f))
                {

                    if (velocitySideWays < 0)
                    {    
                        velocitySideWays = 0.0f;
                        TempV3 = myTransform.position;
                        TempV3.x = -6.5f;
                        myTransform.position = TempV3;
                    }

                    // Roll of 25° to 180°, the mirror of the right-wall test.
                    if (myTransform.rotation.eulerAngles.z > (25))
                    {
                        if (myTransform.rotation.eulerAngles.z < 180) 
                        {
                            if (myTransform.position.y < .5f)
                            {
                                if (!(playerInfo.isRock || playerInfo.isGhost))
                                {

                                    isPlayerKilledByCar = true;
                                    playerIsAtBoundary = false;
                                    SoundManager.Instance.Play(SoundAssets.inst.scratchingHit);
                                    replaceAndPlayDeathAnimation(1);
                                }
                            }
                        }
                    }
                }

            }
            else
            {
                // After a crash, forward speed decays at rate 1.5 per second. RunEnded is called
                // in every frame where the speed is at or below 1.8 while _STOP is false.
                velocityZ = Mathf.Lerp(velocityZ, 0, GameConst.DeltaTime * 1.5f);
                velocitySideWays = 0;

                if (velocityZ <= 1.8f)
                    SuperManager.sp.RunEnded();

            }
            PlayerParticleEffects.instance.emitFireTrailThisFrame((touchVelocityZ > 2f) && (isPlayerKilledByCar == false));
        }
    }


    /// <summary>
    /// Decrements the rocket count and plays the fire sound, and does nothing when no rockets are
    /// left. It writes noOfRockets directly, so the SetNoOfRockets cooldown does not apply.
    /// </summary>
    public void rocketPressed()
    {
        if (playerInfo.noOfRockets > 0)
        {
            playerInfo.noOfRockets--;

            SoundManager.Instance.Play(SoundAssets.inst.rocketFire, 1f, 1f);
        }
    }

    /// <summary>
    /// Resolves a car or ramp contact in priority order: already dead, rock, ghost, ramp, plain
    /// car. The getIsHit checks make each car count only once.
    /// </summary>
    public void bikeColliderHitByCar(CarHitPhysics carHit)
    {

        if (isPlayerKilledByCar)
        {
            carHit.setIsHit(true);
            carHit.setTransNRotationDeltaVelocities(Vector3.zero, Vector3.forward, 0f);
        }
        else
            if (playerInfo.isRock && !carHit.getIsHit())
            {
                SoundManager.Instance.Play(SoundAssets.inst.rockHit);
                carHit.setIsHit(true);
                Scoring.instance.addCarDestroyed(1);
                Debug.Log("hi" + Time.time + "   \n " + myTransform.position.z);
                float carOffsetX = carHit.myTransform.position.x - myTransform.position.x;

                // Knock-back example: a car 1 unit to the right at bike speed 50 gives a push of
                // (10, 10, 10) and a spin of (4, -0.5, -2).
                float deltaZ = velocityZ - 40;

                carHit.setTransNRotationDeltaVelocities(
                    new Vector3(carOffsetX * 10, 5 + velocityZ / 10, deltaZ),
                    new Vector3(4, -0.5f * carOffsetX, -carOffsetX * 2), -8f);

                PlayerParticleEffects.instance.plus50();
            }
            else
                if (playerInfo.isGhost && !carHit.getIsHit())
                {
                    PlayerParticleEffects.instance.plus100();
                    carHit.setIsHit(true);
                    carHit.setTransNRotationDeltaVelocities(Vector3.zero, Vector3.forward, 0f);
                }
                else
                    if (carHit.isRamp && !carHit.getIsHit())
                    {
                        carHit.setIsHit(true);
                        carHit.setTransNRotationDeltaVelocities(Vector3.zero, Vector3.forward, 0f);
                        // Offset of a point 2 units ahead of the bike from the ramp. Mounting
                        // needs |z| < 1 and |x| < 1.5, otherwise the bike crashes. For example, a
                        // bike at x 0.5, z 8 and a ramp at x 0, z 10, both at the same height,
                        // give (0.5, 0, 0), so the bike mounts.
                        hitRampAt = myTransform.position + Vector3.forward * 2 - carHit.myTransform.position;

                        if (hitRampAt.z < 1 && hitRampAt.z > -1 && hitRampAt.x < 1.5 && hitRampAt.x > -1.5)
                        {
                            PlayerParticleEffects.instance.plus100();
                            rampWhichHit = carHit;
                            isBikeOnRamp = true;
                        }
                        else
                        {

                            isPlayerKilledByCar = true;

                            // A positive x means the bike is right of the ramp; above 1.5 plays
                            // "right" and anything else plays "left".
                            if (hitRampAt.x > 1.5)
                            {
                                replaceAndPlayDeathAnimation(1);
                            }
                            else
                                replaceAndPlayDeathAnimation(-1);


                            carHit.setIsHit(true);
                            carHit.setTransNRotationDeltaVelocities(Vector3.zero, Vector3.forward, 0f);

                        }
                    }
                    else
                        if (!carHit.getIsHit())
                        {
                            SoundManager.Instance.Play(SoundAssets.inst.bikeHitCar);
                            isPlayerKilledByCar = true;

                            // A car more than 1.5 to the right plays "right", one more than 1.5 to
                            // the left plays "left", otherwise "front".
                            if (carHit.myTransform.position.x - myTransform.position.x > 1.5f)
                            {
                                replaceAndPlayDeathAnimation(1);
                            }
                            else
                                if (carHit.myTransform.position.x - myTransform.position.x < -1.5f)
                                {
                                    replaceAndPlayDeathAnimation(-1);
                                }
                                else
                                {
                                    replaceAndPlayDeathAnimation(0);
                                }

                            carHit.setIsHit(true);
                            carHit.setTransNRotationDeltaVelocities(Vector3.zero, Vector3.forward, 0f);

                        }
    }


    /// <summary>
    /// Blink step, called on each ghost tick in the last three seconds; it flips between ghost and
    /// default materials whenever 0.2 s of GameConst.DeltaTime has built up. toggleCounter starts
    /// at 0, so the first call flips at once, and because showingDefaultMaterials starts false,
    /// that first flip shows the default set.
    /// </summary>
    public void toggleMaterial()
    {
            toggleCounter -= GameConst.DeltaTime;

            if (toggleCounter < 0)
            {
                toggleCounter = 0.2f;

                if (showingDefaultMaterials)
                {
                    showingDefaultMaterials = false;
                    foreach (Renderer r in myRenderers)
                    {
                        r.materials = ghostMaterial;
                    }
                }
                else
                {
                    showingDefaultMaterials = true;
                    foreach (Renderer r in myRenderers)
                    {
                        r.materials = defaultMaterials;
                    }
                }
            }
    }
    float toggleCounter;
    bool showingDefaultMaterials;

    public void changeMaterialToDefault()
    {
        foreach (Renderer r in myRenderers)
        {
            r.materials = defaultMaterials;
        }
    }

    public void replaceAndPlayDeathAnimation(float direction)
    {
        SuperManager.sp.stateSoundManager.STOP();

        if (GameConst.pref.Vibration == true)
            Handheld.Vibrate();

        foreach (Renderer r in myRenderers)
            r.enabled = false;


        ReplaceByTransform.position = myTransform.position ;
        ReplaceByTransform.parent = myTransform;
	
        ReplaceByAnimation.Stop();

        if (direction > .5f)
            ReplaceByAnimation.Play("right", PlayMode.StopAll);
        else
            if (direction < -.5f)
            ReplaceByAnimation.Play("left", PlayMode.StopAll);
            else
            ReplaceByAnimation.Play("front", PlayMode.StopAll);
    }

    public void replaceBackOriginal()
    {

        foreach (Renderer r in myRenderers)
            r.enabled = true;

        ReplaceByTransform.position = new Vector3(0, 0, -50);
        ReplaceByTransform.parent = null;
    }

    /// <summary>
    /// The power-up reacts first, then the effect is applied with a duration looked up by the
    /// player's upgrade level. Ghost switches materials at once. Rockets go through SetNoOfRockets,
    /// so a second rocket pickup within 0.2 s adds nothing.
    /// </summary>
    public void bikeColliderHitByPower(PowerUp powerUpHit)
    {
        powerUpHit.hitPlayer(this);

        switch (powerUpHit.powerType)
        {
            case Power.GHOST:
                playerInfo.isGhost = true;
                playerInfo.ghostCountDown = GameConst.Info._ghostPowerTime[GameConst.pref.GhostLvl];

                SoundManager.Instance.PlayStateClip(SoundAssets.inst.ghostBg);
                
                foreach (Renderer r in myRenderers)
                {
                    r.materials = ghostMaterial;
                }
                break;
            case Power.MAGNET:
                playerInfo.isMagnet = true;
                playerInfo.magnetCountDown = GameConst.Info._magnetPowerTime[GameConst.pref.MagnetLvl];
                SoundManager.Instance.PlayStateClip(SoundAssets.inst.magnetBg);
                break;
            case Power.ROCK:
                playerInfo.isRock = true;
                playerInfo.rockCountDown = GameConst.Info._rockPowerTime[GameConst.pref.RockLvl];
                SoundManager.Instance.PlayStateClip(SoundAssets.inst.rockBg);
                break;
            case Power.ROCKET:
                playerInfo.SetNoOfRockets += GameConst.Info._rocketMaxNo[GameConst.pref.RocketLvl];
                break;
        }

    }

    /// <summary>
    /// Lifts the bike 0.01 above the ground so FixedUpdate takes the airborne branch, where an
    /// upward speed of 10 falls by 15 per second each second. If both time steps match, that is
    /// about 0.67 s of rise to a peak near 3.3.
    /// </summary>
    public void Jump()
    {
        // to be called when jump happens
        myTransform.position = myTransform.position + new Vector3(  0,0.01f,0);
        velocityY = 10;

    }
    public float velocityY;

    float oldY;
    float y;

    void FixedUpdate()
    {
        if (_STOP == false)
        {
            FixedDeltaTime = GameConst.FixedDeltaTime;
            if (isBikeOnRamp)
            {
                oldY = y;
                // Height grows linearly from the ramp's z minus 1; for example, a
                // height-per-length of 0.5 and a bike 4 units past that point give y 2. Once y
                // exceeds rampHeight the bike leaves the ramp, but this step still uses that y.
                y = rampWhichHit.rampHeightByLength * (myTransform.position.z - ((rampWhichHit.myTransform.position.z - 1)));

                if (y > rampWhichHit.rampHeight)
                {
                    isBikeOnRamp = false;
                }
                if (y <= 0)
                    y = 0;

                // Vertical speed comes from this step's height change, capped at 6.5. It carries
                // over as the launch speed after the bike leaves the ramp, while on the ramp the
                // next line's y is replaced by the ramp height.
                velocityY = Mathf.Min((y - oldY) / GameConst.DeltaTime, 6.5f);
                myTransform.position += ((velocityZ * Vector3.forward) + (velocityY * Vector3.up) + (Vector3.right * velocitySideWays)) * GameConst.FixedDeltaTime;
                myTransform.position = new Vector3(myTransform.position.x, y, myTransform.position.z);
            }
            else
            {
                // On or below the ground the bike is held at y 0; otherwise gravity of 15 per
                // second squared acts.
                if (myTransform.position.y <= 0)
                {
                    velocityY = 0;
                    myTransform.position += ((velocityZ * Vector3.forward) + (velocityY * Vector3.up) + (Vector3.right * velocitySideWays)) * GameConst.FixedDeltaTime;
                    myTransform.position = new Vector3(myTransform.position.x, 0, myTransform.position.z);
                }
                else
                {
                    velocityY += -15 * GameConst.DeltaTime;
                    myTransform.position += ((velocityZ * Vector3.forward) + (velocityY * Vector3.up) + (Vector3.right * velocitySideWays)) * GameConst.FixedDeltaTime;
                }
            }
        }
    }

    /// <summary>
    /// Only the timer tick has an effect here; the magnet and rock branches are empty.
    /// </summary>
    void updatePowers()
    {
        playerInfo.updateTimeCounters();

        if (playerInfo.isMagnet == true)
        {
        }

        if (playerInfo.isRock == true)
        {
        }
    }


    /// <summary>
    /// Restores a fresh-run state but leaves _STOP alone, so PLAY is still needed. With the index
    /// back at 0 and z at -15, the first running frame sets the target to 37 again, while the base
    /// speed eases down or up from its old value.
    /// </summary>
    public void RESET()
    {
        myTransform.position = new Vector3(0, 0, -15); //! acts as start postion..so change this acccordingly to start position
        isPlayerKilledByCar = false;
        isBikeOnRamp = false;
        velocityStageIndex = 0;
        velocityZ = 0;
        velocityY = 0;
        velocitySideWays = 0;
        replaceBackOriginal();
        changeMaterialToDefault();
        // Each run starts with 4 rockets and no powers; targetVelocityZ and baseVelocityZ are not
        // reset here.
        playerInfo.init(false, false, false, 0, 0, 0, 4);
    }

    public void PLAY()
    {
        _STOP = false;
    }

    public void STOP()
    {
        _STOP = true;
    }
}

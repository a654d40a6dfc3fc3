/*
 * Plays single runs of the game through the device commands of GameTest and checks them against
 * rules the tests spell out: tilt steering, boost and rocket touches, coin rows, power-up timings,
 * crashes, ramps and the score formula. Every test but the first starts with Ride, then steps
 * frames with Until, SteerTo or RideInto until the rider meets an object, found with Next or put
 * in place with Place. Score checks rest on Counted, which strips the distance and bonus parts
 * from the score. Noting and AssertOneMoreCar share countedBefore and coinsBefore: Noting records
 * them on each frame before a hit, and AssertOneMoreCar compares against them after it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// A run: the start, riding, steering, boost, rockets, coins, power-ups, crashes and ramps, and the
/// rules they rest on.
/// </summary>
public class RunTests : GameTest
{
    static SuperManager Sp
    {
        get { return SuperManager.sp; }
    }

    /// <summary>
    /// The rider's world position: x runs across the road and z along it, so the tests treat z as
    /// distance ridden.
    /// </summary>
    static Vector3 At
    {
        get { return Rider.myTransform.position; }
    }

    /// <summary>
    /// Pool 0 of the car manager holds the cars and pool 1 the ramps; Next, Place and RideInto take
    /// either one.
    /// </summary>
    static CarCache Cars
    {
        get { return Sp.carManager.caches[0]; }
    }

    static CarCache Ramps
    {
        get { return Sp.carManager.caches[1]; }
    }

    /// <summary>
    /// Launches as a fresh program does, taps Play once the menu has settled and rides half a
    /// second. The tilt filter and the hit cooldown are statics that outlive a launch; they settle
    /// in those frames.
    /// </summary>
    void Ride(int seed = 1)
    {
        Launch(1, seed);
        // Sixty frames let the menu settle before Play is tapped, and the thirty after it bring
        // the rider up to speed.
        Frames(60);
        Play();
        Frames(30);
    }

    static List<string> Texts()
    {
        // Each on-screen text item is named by the string it shows, so this returns the displayed
        // strings in screen-list order.
        return UIToolkit.ScreenItems().Where(i => i.isText).Select(i => i.name).ToList();
    }

    /// <summary>The HUD's texts: speed, score, rockets, coins.</summary>
    static List<string> Hud()
    {
        List<string> t = Texts();
        // Requiring exactly four texts lets callers index 0 to 3 as speed, score, rockets and
        // coins; any extra text, such as a popup's, fails here.
        Assert.Equal(4, t.Count);
        return t;
    }

    /// <summary>The score less its distance and bonus parts: 3 x (50 x power-ups + 100 x cars + 2 x coins).</summary>
    static double Counted()
    {
        // The score is 3 x (bonus + 50 x power-ups + 100 x cars + z + 2 x coins), so subtracting 3
        // x (bonus + z) leaves the counted part. For example, one car and 5 coins give 3 x (100 +
        // 10) = 330.
        return Scoring.instance.Score - 3 * (Scoring.instance.BonusScore + At.z);
    }

    /// <summary>
    /// Snapshot shared by Noting and AssertOneMoreCar; it holds the values from the last frame
    /// before the hit.
    /// </summary>
    double countedBefore, coinsBefore;

    /// <summary>Passes a hit through, noting the score's counted part until it happens.</summary>
    bool Noting(bool hit)
    {
        // The snapshot is overwritten on every frame the hit is still false and left alone on the
        // frame it turns true. Coins are recorded too, because coins picked up in the same frames
        // also move Counted.
        if (!hit)
        {
            countedBefore = Counted();
            coinsBefore = Scoring.instance.Coins;
        }
        return hit;
    }

    /// <summary>The hit counted one car destroyed: 100 x 3 more in the score.</summary>
    void AssertOneMoreCar()
    {
        // Each coin picked up alongside the hit adds 6. For example, one coin on the hit frame
        // makes the expected gain 300 + 6 = 306, compared to 3 decimals.
        Assert.Equal(300 + 6 * (Scoring.instance.Coins - coinsBefore), Counted() - countedBefore, 3);
    }

    /// <summary>The score as the rules give it, with the cars destroyed and power-ups picked so far.</summary>
    static string Formula(int cars, int powerUps)
    {
        Scoring s = Scoring.instance;
        // Truncated as the HUD shows it. For example, bonus 100, 1 car, z 500.4 and 10 coins give
        // (100 + 100 + 500.4 + 20) x 3 = 2161.2, shown as "2161".
        return Math.Truncate((s.BonusScore + 50 * powerUps + 100 * cars + At.z + 2 * s.Coins) * 3).ToString();
    }

    static void Tilt(float y)
    {
        // Only the y component steers, and negative values move the rider toward +x. The invariant
        // culture keeps '.' as the decimal sign whatever the machine's locale.
        Do("tilt 0 " + y.ToString("0.000", CultureInfo.InvariantCulture) + " 0");
    }

    /// <summary>Runs frames one at a time until the condition holds; fails after max frames.</summary>
    static int Until(Func<bool> done, int max, string what)
    {
        // The condition is checked before each step, so this returns 0 when it already holds and
        // otherwise the number of frames it took.
        for (int i = 0; i < max; i++)
        {
            if (done())
            {
                return i;
            }
            Frames(1);
        }
        // Assert.Fail throws, so the return after it never runs.
        Assert.Fail("not reached: " + what);
        return max;
    }

    /// <summary>Tilts the phone toward x as a player does, gently: the lean stays under 25 degrees.</summary>
    static void TiltToward(float x)
    {
        // The tilt grows with the gap and is capped at 0.35 either way. For example, with the
        // rider at x 0 and the target at 3, 0.1 x (0 - 3) = -0.3, which steers toward +x.
        Tilt(Mathf.Clamp(0.1f * (At.x - x), -0.35f, 0.35f));
    }

    static void SteerTo(float x, int frames)
    {
        // The tilt is recomputed every frame as the gap closes, and reset to 0 afterwards so the
        // rider stops drifting.
        for (int i = 0; i < frames; i++)
        {
            TiltToward(x);
            Frames(1);
        }
        Tilt(0);
    }

    /// <summary>Places the pool's next object at p with the pool's own build method.</summary>
    static Transform Place(CarCache c, Vector3 p)
    {
        // buildCarAt takes the pool's next slot. The placed object is found again by its exact
        // position, so First throws if no slot sits at p.
        c.buildCarAt(p);
        return c.myTransforms.First(t => t.position == p);
    }

    /// <summary>The nearest placed, unhit object of the cache ahead of the rider.</summary>
    static Transform Next(CarCache c)
    {
        // Only objects with an enabled collider, not yet hit and more than 3 units ahead count.
        // The nearest by z wins, and null means none.
        return Enumerable.Range(0, c.size).Where(i => c.colliders[i].isEnabled && !c.carHitPhysics[i].getIsHit()
            && c.myTransforms[i].position.z > At.z + 3).Select(i => c.myTransforms[i]).OrderBy(t => t.position.z).FirstOrDefault();
    }

    /// <summary>Rides the middle of the road until the object is about a second ahead, then steers into its lane.</summary>
    static Transform RideInto(CarCache c, float closing, Func<Transform, bool> done)
    {
        Transform t = null;
        // closing is the distance the gap shrinks in about a second (17 for cars, 37 for ramps),
        // so steering starts a little over a second out. For example, a car is met within 17 x 1.2
        // = 20.4 units.
        Until(() => (t = Next(c)) != null && t.position.z - At.z < closing * 1.2f, 3000, "an object ahead");
        // The tilt is set before done is checked and the frame runs, so each frame steers toward
        // the lane of the object captured by the first wait.
        Until(() =>
        {
            TiltToward(t.position.x);
            return done(t);
        }, 300, "meeting it");
        Tilt(0);
        return t;
    }

    [Fact]
    public void LaunchShowsTheMenuWithTheBestScoreAndEverythingHalted()
    {
        // The best score is saved as text with a fraction; the menu shows it truncated to "1234".
        PlayerPrefs.SetString("highestScore", "1234.7");
        // Level 0 opens with the splash screen, which is gone 180 frames later.
        Launch(0);
        Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(SplashScreenScript)));
        Frames(180);
        Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(SplashScreenScript)));
        Assert.True(OnScreen("playButtonSelect") && OnScreen("settingButtonSelect") && OnScreen("storeButtonSelect"), Screen());
        Assert.Equal(new[] { "1234" }, Texts());
        Assert.False(OnScreen("pauseButton"));
        // On the menu, every manager and the rider report _STOP, so nothing moves until Play.
        Assert.True(Sp.carManager._STOP && Sp.coinManager._STOP && Sp.roadManager._STOP && Sp.powerUpManager._STOP
            && Sp.rocketManager._STOP && Sp.collisionManager._STOP && Sp.cameraFollower._STOP && Sp.scoring._STOP
            && Sp.envirnoment._STOP && Rider._STOP);
        Assert.Equal(new Vector3(0, 0, -15), At);
    }

    [Fact]
    public void PlayStartsARunThatPlacesTheRoadAheadAndCountsOnTheHud()
    {
        Ride();
        EnvirnomentType scenery = Sp.envirnoment.activeEnvirnomentType;
        Frames(600);
        Assert.True(OnScreen("pauseButton") && OnScreen("camera") && !OnScreen("playButtonSelect"), Screen());
        AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip.name == "gameplayTrack");
        // Base speed is about 37 along z, so after some 10 s the rider has covered 300 to 400
        // units.
        Assert.InRange(Rider.velocityZ, 36.9f, 37f);
        Assert.InRange(At.z, 300, 400);
        float cam = Sp.cameraFollower.transform.position.z;
        // The camera trails the rider by 5 to 15 units. Road, scenery, coins, boxes, cars and
        // ramps must already be placed beyond it.
        Assert.InRange(At.z - cam, 5, 15);
        Assert.Contains(Sp.roadManager.caches[0].objects, o => o.transform.position.z > cam + 20);
        Assert.Contains(Sp.envirnoment.caches.SelectMany(c => c.objects), o => o.transform.position.z > cam + 20);
        Assert.Contains(Sp.coinManager.caches.SelectMany(c => Enumerable.Range(0, c.size).Where(i => c.isEnabled[i]).Select(i => c.coinTransform[i])), t => t.position.z > cam + 50);
        Assert.Contains(Sp.powerUpManager.powerBoxes.SelectMany(c => c.myTransforms), t => t.position.z > cam + 50);
        Assert.NotNull(Next(Cars));
        Assert.NotNull(Next(Ramps));
        List<string> hud = Hud();
        // The speedometer truncates velocityZ x 2.23694 x 1.2. For example, 36.95 gives 99.19,
        // shown as "99".
        Assert.Equal(((int)(Rider.velocityZ * 2.23694f * 1.2)).ToString(), hud[0]);
        Assert.Equal(Math.Truncate(Scoring.instance.Score).ToString(), hud[1]);
        Assert.True(Scoring.instance.Score > 3 * At.z);
        // A run starts with 4 rockets.
        Assert.Equal("4", hud[2]);
        Assert.Equal(Scoring.instance.Coins.ToString(), hud[3]);
        Assert.NotEqual("0", hud[3]);
        // 200 m on, the scenery switches at random once 4 s have gone by, well before the forced
        // switch 1000 m on.
        Until(() => Sp.envirnoment.activeEnvirnomentType != scenery, 1200, "a scenery switch");
        Assert.InRange(At.z, 200, 600);
        Frames(10);
        Assert.Contains(Sp.envirnoment.caches.First(c => c.envirnomentType != scenery).objects, o => o.transform.position.z > At.z);
        Until(() => At.z > 1050, 1200, "z 1050");
        // By z 1050 the speed has risen to 42 or 43.
        Assert.InRange(Rider.velocityZ, 42, 43);
    }

    [Fact]
    public void TiltSteersAndLeansAndThreeSecondsAtTheEdgeEndTheRun()
    {
        Ride();
        // A tilt of -0.3 moves the rider toward +x and leans it 10 to 30 degrees, read as 330 to
        // 350 because Euler angles wrap.
        Tilt(-0.3f);
        Frames(20);
        Assert.True(At.x > 0.5f, "moved to +x");
        Assert.InRange(Rider.myTransform.rotation.eulerAngles.z, 330, 350);
        Until(() => Rider.playerIsAtBoundary, 120, "the edge");
        Frames(1);
        // At the edge, sparks fly on the right side and the scratch sound plays.
        Assert.True(PlayerParticleEffects.instance.sparkRight.emitted > 0);
        Assert.True(Sp.stateSoundManager.scratchAudioSource.isPlaying);
        List<string> shown = new List<string>();
        // Records each distinct countdown text once, in order. Ending the run takes 170 to 185
        // frames, about three seconds.
        int frames = Until(() =>
        {
            string text = PlayerParticleEffects.instance.countDownTextMesh.text;
            if (shown.LastOrDefault() != text)
            {
                shown.Add(text);
            }
            return Rider.isPlayerKilledByCar;
        }, 400, "the end of the countdown");
        Assert.Equal(new[] { "3", "2", "1", "0" }, shown);
        Assert.InRange(frames, 170, 185);
        // Leaving at the +x edge plays the "left" animation, and the scratch sound stops.
        Assert.Equal("left", Rider.ReplaceByAnimation.playing);
        Assert.False(Sp.stateSoundManager.scratchAudioSource.isPlaying);
    }

    [Fact]
    public void HoldingTheRightHalfBoostsWithFireAndSkidTrails()
    {
        Ride();
        Frames(300);
        Transform fire = PlayerParticleEffects.instance.fireTailTransform;
        TrailRenderer skid = PlayerParticleEffects.instance.Skid.GetComponent<TrailRenderer>();
        Assert.False(skid.enabled);
        // x 400 lies in the right half of the screen, which boosts; the left half fires rockets.
        Do("touch 400 200 10");
        // The boost sets the speed to 45 at once, shown as 45 x 2.23694 x 1.2 = 120.8, or "120".
        // The fire tail sits within 2 units of the rider and the skid trail is on.
        Assert.InRange(Rider.velocityZ, 44.9f, 45f);
        Assert.Equal("120", Hud()[0]);
        Assert.InRange(fire.position.z - At.z, 0, 2);
        Assert.True(skid.enabled);
        Frames(20);
        // Twenty frames later the speed is back near 37, the fire tail is left over 50 behind and
        // the skid trail is off.
        Assert.InRange(Rider.velocityZ, 36.9f, 37f);
        Assert.True(fire.position.z < At.z - 50);
        Assert.False(skid.enabled);
    }

    [Fact]
    public void ATouchOnTheLeftFiresARocketThatKnocksOutTheCarItMeets()
    {
        // Seed 9 puts a car on the road within 300 frames; ninety frames of steering bring the
        // rider into its lane.
        Ride(9);
        Transform car = null;
        Until(() => (car = Next(Cars)) != null, 300, "a car");
        SteerTo(car.position.x, 90);
        Until(() => car.position.z - At.z < 80, 600, "the car 80 ahead");
        Do("touch 100 200 1");
        // Firing uses one rocket, and exactly one rocket is flying.
        Assert.Equal("3", Hud()[2]);
        RocketScript rocket = Sp.rocketManager.allRocketScript.Single(r => r.UpdateVelocity);
        Assert.True(rocket.transform.position.z > At.z);
        // The car counts as knocked out once it drops below y 0. It comes to rest at y -30, the
        // rocket stops, and each explosion emitter emits 30 particles.
        Until(() => Noting(car.position.y < 0), 120, "the hit");
        AssertOneMoreCar();
        Assert.Equal(-30, car.position.y, 2);
        Assert.False(rocket.UpdateVelocity);
        Assert.All(ExplosionCache.instance.objects[0].GetComponentsInChildren<ParticleEmitter>(), e => Assert.Equal(30, e.emitted));
    }

    [Fact]
    public void RidingThroughARowCollectsCoinsWithRisingPitchAndParticles()
    {
        Ride();
        int coins = 0, pickups = 0;
        double counted = Counted();
        // Counted is refreshed every frame, so any gain seen belongs to that frame's coins alone.
        for (int i = 0; i < 300; i++)
        {
            Frames(1);
            if (Scoring.instance.Coins > coins)
            {
                // Each coin is 2 x 3 in the score.
                Assert.Equal(6 * (Scoring.instance.Coins - coins), Counted() - counted, 3);
                pickups++;
            }
            coins = Scoring.instance.Coins;
            counted = Counted();
        }
        Assert.True(pickups > 1);
        Assert.Equal(coins.ToString(), Hud()[3]);
        Assert.True(PlayerParticleEffects.instance.coinPEchild1.emitted > 0 && PlayerParticleEffects.instance.coinPEchild2.emitted > 0);
        AudioSource[] shots = MyMultiAudioSource.MyScript.GetComponents<AudioSource>();
        // The coin sound must have played with its pitch raised above 0.95.
        Assert.Contains(shots, a => a.lastOneShot != null && a.lastOneShot.name == "coin" && a.pitch > 0.95f);
    }

    [Fact]
    public void ABoxGivesItsPowerAndTrampleKnocksCarsAwayUntilItsTimeRunsOut()
    {
        // Seed 8 puts the trample box on the rider's path within 400 frames.
        Ride(8);
        Until(() => Rider.playerInfo.isRock, 400, "the trample box");
        float picked = Time.time;
        // A picked box stays in its pool with all its renderers disabled.
        Assert.Contains(Sp.powerUpManager.powerBoxes[4].objects, o => o.GetComponentsInChildren<Renderer>().All(r => !r.enabled));
        Transform cover = ((RockCover)UnityEngine.Object.FindObjectOfType(typeof(RockCover))).transform;
        AudioSource loop = Sp.stateSoundManager.rockAudioSource;
        Frames(1);
        // The cover follows the rider one frame after the pickup, and its loop sound plays.
        Assert.Equal(At, cover.position);
        Assert.True(loop.isPlaying);
        // Under trample, a car met head-on counts as destroyed while the rider survives. The car
        // is thrown above y 0.5, the hit adds 50 to the bonus and "+50" pops up.
        Transform car = RideInto(Cars, 17, t => Noting(t.GetComponent<CarHitPhysics>().getIsHit()));
        AssertOneMoreCar();
        Frames(10);
        Assert.False(Rider.isPlayerKilledByCar);
        Assert.True(car.position.y > 0.5f, "knocked up");
        Assert.Equal(50, Scoring.instance.BonusScore);
        Assert.Equal("+50", PlayerParticleEffects.instance.popText[0].textMesh.text);
        Until(() => !Rider.playerInfo.isRock, 600, "the end of trample");
        // With no trample level saved, the power lasts 7 seconds. The cover is then parked at (0,
        // 0, -100) and its sound stops.
        Assert.InRange(Time.time - picked, 7, 7.05f);
        Frames(1);
        Assert.Equal(new Vector3(0, 0, -100), cover.position);
        Assert.False(loop.isPlaying);
    }

    [Fact]
    public void RidingIntoACarEndsTheRunAndSavesIt()
    {
        // Seed 3 puts a car on the road that the rider can be steered into.
        Ride(3);
        Transform car = RideInto(Cars, 17, t => Rider.isPlayerKilledByCar);
        Assert.True(car.GetComponent<CarHitPhysics>().getIsHit());
        // A head-on crash plays "front", vibrates once and cuts the speed below 60% within 30
        // frames.
        Assert.Equal("front", Rider.ReplaceByAnimation.playing);
        Assert.Equal(1, Handheld.vibrations);
        float speed = Rider.velocityZ;
        Frames(30);
        Assert.True(Rider.velocityZ < speed * 0.6f);
        Until(() => OnScreen("restartButtonNormal"), 300, "the death screen");
        Assert.False(OnScreen("pauseButton"));
        string score = Math.Truncate(Scoring.instance.Score).ToString();
        string coins = Scoring.instance.Coins.ToString();
        // The death screen shows coins, score, score, coins, in that order.
        Assert.Equal(new[] { coins, score, score, coins }, Texts());
        // The preferences start empty, so this run's score becomes the saved best and its coins
        // the whole balance. The car crashed into is not counted as destroyed.
        Assert.Equal(score, Math.Truncate(double.Parse(PlayerPrefs.GetString("highestScore"))).ToString());
        Assert.Equal(coins, PlayerPrefs.GetInt("balanceCoins").ToString());
        Assert.Equal("0", PlayerPrefs.GetString("carsDestroyed"));
        Assert.Contains("JoyAd4Unity.ShowAd(deathscreen)", Printed);
    }

    [Fact]
    public void ARampMountedHeadOnLiftsTheRiderWhoFliesAndLands()
    {
        Ride();
        // Ramps stand still, so the gap closes at the rider's speed of about 37 a second. Waiting
        // stops on a mount or a crash so that a crash fails the next check.
        Transform ramp = RideInto(Ramps, 37, t => Rider.isBikeOnRamp || Rider.isPlayerKilledByCar);
        Assert.True(Rider.isBikeOnRamp);
        Assert.Equal(100, Scoring.instance.BonusScore);
        Assert.Equal("+100", PlayerParticleEffects.instance.popText[0].textMesh.text);
        Until(() => At.y > 1, 30, "the lift");
        // The height follows the distance along the ramp, taken before each step's move.
        Assert.InRange(0.5f * (At.z - ramp.position.z + 1) - At.y, 0, 0.4f);
        Until(() => !Rider.isBikeOnRamp, 30, "the take-off");
        float top = 0;
        // The peak height is tracked every frame until the rider is back at y 0; the flight must
        // top 2.5.
        Until(() => (top = Mathf.Max(top, At.y)) > 0 && At.y == 0, 120, "the landing");
        Assert.True(top > 2.5f);
        Assert.False(Rider.isPlayerKilledByCar);
    }

    [Fact]
    public void CarsCollideOnlyWhenOverlappingAndAHitPausesCarChecksFor16FixedSteps()
    {
        // Car 2 wide, rider 1 wide: 1.5 apart their sides touch.
        Ride();
        // With the rider at x 0, a car at 1.5 just touches (1 + 0.5 = 1.5) and passes harmlessly;
        // at 1.4 they overlap by 0.1 and crash.
        Transform touching = Place(Cars, new Vector3(1.5f, 0, At.z + 10));
        Frames(90);
        Assert.True(touching.position.z < At.z - 3, "passed");
        Assert.False(Rider.isPlayerKilledByCar);
        Place(Cars, new Vector3(1.4f, 0, At.z + 10));
        Until(() => Rider.isPlayerKilledByCar, 60, "the crash");
        Assert.Equal("front", Rider.ReplaceByAnimation.playing);

        // A ghost passes two cars side by side: the second is only checked 16 steps after the first hit.
        Ride();
        // Both cars at x ±0.9 overlap the ghost rider. Each pass adds 100 to the bonus, so the
        // frames where the bonus first reads 100 and 200 are 16 fixed steps apart.
        Sp.powerUpManager.powerBoxes[0].BuildPowerUpAt(At + 5 * Vector3.forward);
        Until(() => Rider.playerInfo.isGhost, 20, "the ghost box");
        Place(Cars, new Vector3(-0.9f, 0, At.z + 10));
        Place(Cars, new Vector3(0.9f, 0, At.z + 10));
        List<double> bonus = new List<double>();
        for (int i = 0; i < 60; i++)
        {
            // Frames of one fixed step each, so steps can be counted.
            Host.Frame(Time.fixedDeltaTime);
            bonus.Add(Scoring.instance.BonusScore);
        }
        Assert.Equal(16, bonus.IndexOf(200) - bonus.IndexOf(100));
        Assert.False(Rider.isPlayerKilledByCar);
    }

    [Fact]
    public void RocketsFireAtTheirLevelsPaceOneLessEachShotAndNoneAtZero()
    {
        foreach (int level in new[] { 1, 4 })
        {
            PlayerPrefs.SetInt("rocketLvl", level);
            Ride();
            // Off the middle, where the boxes are.
            SteerTo(2, 120);
            // Rocket levels above 2 use the second rocket pool.
            RocketCache cache = Sp.rocketManager.caches[level > 2 ? 1 : 0];
            List<int> shots = new List<int>();
            for (int i = 0; i < 400; i++)
            {
                int before = Rider.playerInfo.noOfRockets;
                // The left half is touched every frame; a shot is counted only when the rocket
                // count drops by one.
                Do("touch 100 200 0");
                if (Rider.playerInfo.noOfRockets == before - 1)
                {
                    shots.Add(i);
                    // Rockets take pool slots in turn: shot k flies from slot k mod the pool size.
                    Assert.True(cache.rocketScript[(shots.Count - 1) % cache.size].UpdateVelocity);
                }
            }
            Assert.Equal(4, shots.Count);
            Assert.Equal(0, shots[0]);
            // Shots come 60 to 61 frames apart at level 1 and 34 to 35 at level 4. All 4 rockets
            // fire, the first on the first frame, and none are still flying after 400 frames.
            int wait = level == 1 ? 61 : 35;
            Assert.All(shots.Skip(1).Select((s, k) => s - shots[k]), d => Assert.InRange(d, wait - 1, wait));
            Assert.Equal(0, Rider.playerInfo.noOfRockets);
            Assert.Equal("0", Hud()[2]);
            Assert.DoesNotContain(Sp.rocketManager.allRocketScript, r => r.UpdateVelocity);
        }
    }

    [Fact]
    public void ARampIsMountedOnlyWithinItsWindowElseTheRiderCrashes()
    {
        // Ramp 4 wide, 3 long: met head-on within 1.5 of its middle it lifts the rider for +100.
        foreach (float dx in new[] { 1.4f, -1.4f })
        {
            Ride();
            // A ramp placed at x ±1.4 from the rider is within its window, so it mounts, adds 100
            // and lifts the rider past 1.5 without a crash.
            Place(Ramps, new Vector3(At.x + dx, 0, At.z + 10));
            Until(() => Rider.isBikeOnRamp, 30, "mounting at " + dx);
            Assert.Equal(100, Scoring.instance.BonusScore);
            Until(() => At.y > 1.5f, 30, "the lift");
            Assert.False(Rider.isPlayerKilledByCar);
        }
        // Off-centre, or met past its start (as from the side): a crash.
        foreach (Vector3 d in new[] { new Vector3(1.6f, 0, 10), new Vector3(-1.6f, 0, 10), new Vector3(0, 0, 0.5f) })
        {
            Ride();
            Place(Ramps, At + d);
            Until(() => Rider.isPlayerKilledByCar, 30, "the crash at " + d);
            Assert.False(Rider.isBikeOnRamp);
            Assert.Equal(0, Scoring.instance.BonusScore);
            Assert.Equal(d.x < 0 ? "right" : "left", Rider.ReplaceByAnimation.playing);
        }
    }

    [Fact]
    public void CoinRowsFollowTheirPatternsSwitchColourByTheCoinUpgradeAndReuseTheOldestSlot()
    {
        // Coin upgrade level 2 is what gives the 6 s red period checked at the end.
        PlayerPrefs.SetInt("coin2Lvl", 2);
        Ride(3);
        CoinCache[] caches = Sp.coinManager.caches;
        // Last seen z of every coin slot, per pool, used to spot rebuilt slots.
        float[][] z = caches.Select(c => c.coinTransform.Select(t => t.position.z).ToArray()).ToArray();
        int[] next = new int[caches.Length], total = new int[caches.Length];
        HashSet<string> kinds = new HashSet<string>();
        List<float> redAt = new List<float>(), goldAt = new List<float>();
        // Play was tapped half a second ago.
        float start = Time.time - 0.5f;
        for (int f = 0; f < 3000; f++)
        {
            Frames(1);
            for (int c = 0; c < caches.Length; c++)
            {
                // A slot whose coin moved ahead was just built.
                List<int> built = Enumerable.Range(0, caches[c].size).Where(i => caches[c].coinTransform[i].position.z > z[c][i] + 1).ToList();
                for (int i = 0; i < caches[c].size; i++)
                {
                    z[c][i] = caches[c].coinTransform[i].position.z;
                }
                if (built.Count == 0)
                {
                    continue;
                }
                // Rebuilt slots must be the next ones in turn from next[c], wrapping round. For
                // example, with size 10, next 8 and 4 built, the sorted slots are 0, 1, 8 and 9.
                Assert.Equal(Enumerable.Range(next[c], built.Count).Select(i => i % caches[c].size).OrderBy(i => i), built);
                next[c] = (next[c] + built.Count) % caches[c].size;
                total[c] += built.Count;
                (caches[c].coinType == CoinType.RED ? redAt : goldAt).Add(Time.time - start);
                Vector3 p = caches[c].coinTransform[built[0]].position;
                // Rows sit at z values that are multiples of 10.
                Assert.Equal(0, (p.z - 100) % 10, 3);
                // The snake patterns follow sin(z / 20). For example, at z 200 w is sin(10) =
                // -0.544, so a single snake coin sits at x -2.18.
                float w = Mathf.Sin(p.z / 20);
                Dictionary<string, float[]> patterns = new Dictionary<string, float[]>
                {
                    { "left", new[] { -4f } }, { "right", new[] { 4f } }, { "mid", new[] { 0f } },
                    { "leftTwo", new[] { -4f, -2f } }, { "rightTwo", new[] { 2f, 4f } }, { "outer", new[] { -4f, 4f } },
                    { "three", new[] { -4f, 0, 4f } }, { "snake", new[] { 4 * w } },
                    { "snakeDouble", new[] { (w - 0.25f) * 3.4f, (w + 0.25f) * 3.4f } }
                };
                // Every coin built this frame must lie in the row, at the same z and at height
                // 0.1. The row's x values, sorted, must match one pattern to within 0.001.
                float[] row = built.Select(i => caches[c].coinTransform[i].position).Where(q => q.z == p.z && q.y == 0.1f).Select(q => q.x).OrderBy(x => x).ToArray();
                Assert.Equal(built.Count, row.Length);
                string kind = patterns.Where(k => k.Value.Length == row.Length && k.Value.Zip(row, (a, b) => Mathf.Abs(a - b)).All(e => e < 0.001f))
                    .Select(k => k.Key).FirstOrDefault();
                Assert.True(kind != null, "no pattern at z " + p.z + ": " + string.Join(" ", row));
                kinds.Add(kind);
            }
        }
        Assert.True(kinds.Count >= 6, string.Join(" ", kinds));
        // Building more than twice the gold pool's size proves the pool wrapped round.
        Assert.True(total[0] > 2 * caches[0].size, "the gold pool went round");
        // Gold for 25 s, then red for 6 s (coin upgrade level 2).
        Assert.NotEmpty(redAt);
        // Times are counted from Play. Red rows appear only between 25 and 31.1 s, and no gold row
        // appears between 25.1 and 31.
        Assert.All(redAt, t => Assert.InRange(t, 25, 31.1f));
        Assert.DoesNotContain(goldAt, t => t > 25.1f && t < 31);
    }

    [Fact]
    public void PowerUpsLastTheTimeOfTheirSavedLevelAndThenEnd()
    {
        PlayerPrefs.SetInt("ghostLvl", 3);
        PlayerPrefs.SetInt("magnetLvl", 2);
        PlayerPrefs.SetInt("rockLvl", 4);
        PlayerPrefs.SetInt("rocketLvl", 3);
        Ride();
        // Off the middle, where the road's own boxes are; the four boxes are put in the rider's path.
        SteerTo(2, 120);
        PowerUpCache[] boxes = Sp.powerUpManager.powerBoxes;
        foreach (int b in new[] { 0, 1, 2, 4 })
        {
            boxes[b].BuildPowerUpAt(At + 10 * Vector3.forward);
        }
        PlayerInfo info = Rider.playerInfo;
        // All four boxes are met on the same frame: ghost, magnet and trample switch on, and the
        // rockets rise to 12.
        Until(() => info.isGhost, 30, "the boxes");
        float picked = Time.time;
        Assert.True(info.isMagnet && info.isRock);
        Assert.Equal(12, info.noOfRockets);
        StateSoundManager loops = Sp.stateSoundManager;
        Frames(1);
        Assert.True(loops.ghostAudioSource.isPlaying && loops.magnetAudioSource.isPlaying && loops.rockAudioSource.isPlaying);
        Assert.Equal("ghost", Rider.myRenderers[0].materials[0].name);
        float[] ended = new float[3];
        int flips = 0, pulls = 0;
        string look = "ghost";
        while (info.isGhost || info.isMagnet || info.isRock)
        {
            float bikeX = At.x;
            // Looks for a gold coin 2 to 14 ahead and more than 0.5 off the rider's x. Its gap is
            // measured before the frame so a magnet pull shows as the gap shrinking by over 0.01.
            int c = Array.FindIndex(Sp.coinManager.caches[0].coinTransform, t => t.position.z - At.z > 2 && t.position.z - At.z < 14 && Mathf.Abs(t.position.x - bikeX) > 0.5f);
            float gap = c < 0 ? 0 : Mathf.Abs(Sp.coinManager.caches[0].coinTransform[c].position.x - bikeX);
            bool[] was = { info.isGhost, info.isMagnet, info.isRock };
            Frames(1);
            bool[] on = { info.isGhost, info.isMagnet, info.isRock };
            for (int k = 0; k < 3; k++)
            {
                // Records when each power switches off, in seconds since the pickup.
                if (was[k] && !on[k])
                {
                    ended[k] = Time.time - picked;
                }
            }
            if (c >= 0 && info.isMagnet && Mathf.Abs(Sp.coinManager.caches[0].coinTransform[c].position.x - At.x) < gap - 0.01f)
            {
                pulls++;
            }
            string now = Rider.myRenderers[0].materials[0].name;
            if (now != look)
            {
                // The ghost look flashes in its last 3 seconds.
                Assert.InRange(Time.time - picked, 9.95f, 13.05f);
                flips++;
                look = now;
            }
            // The loop must end within 17 s of the pickup.
            Assert.True(Time.time - picked < 17, "powers still on");
        }
        // Ghost level 3, magnet level 2, trample level 4.
        Assert.InRange(ended[0], 13, 13.05f);
        Assert.InRange(ended[1], 10, 10.05f);
        Assert.InRange(ended[2], 16, 16.05f);
        Assert.InRange(flips, 12, 16);
        Assert.Equal("bike1", look);
        Assert.True(pulls > 0, "the magnet pulled no coin");
        Frames(1);
        Assert.False(loops.ghostAudioSource.isPlaying || loops.magnetAudioSource.isPlaying || loops.rockAudioSource.isPlaying);
        Assert.False(Rider.isPlayerKilledByCar);
    }

    [Fact]
    public void TheScoreIsThreeTimesBonusPowerUpsCarsDistanceAndCoinsOnHudAndDeathScreen()
    {
        Ride();
        Frames(40);
        // A car placed 40 ahead and a rocket fired at once knock it out, counting one car.
        Transform car = Place(Cars, At + 40 * Vector3.forward);
        Do("touch 100 200 0");
        Until(() => car.position.y < 0, 90, "the rocket's hit");
        // The ghost box lets the rider pass the next car for a bonus of 100, and that car is not
        // counted as destroyed.
        Sp.powerUpManager.powerBoxes[0].BuildPowerUpAt(At + 5 * Vector3.forward);
        Place(Cars, At + 15 * Vector3.forward);
        Until(() => Scoring.instance.BonusScore == 100, 90, "the ghost's pass");
        Frames(1);
        // One car knocked out; nothing adds to the power-ups count (Scoring._powerups stays 0).
        Assert.Equal(Formula(1, 0), Hud()[1]);
        // Tilting off the edge ends the run; the score, the second text on the death screen, must
        // still match the formula.
        Tilt(-0.3f);
        Until(() => OnScreen("restartButtonNormal"), 900, "the death screen");
        Assert.Equal(Formula(1, 0), Texts()[1]);
    }
}

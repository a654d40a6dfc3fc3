/*
 * End-to-end tests that start the game through the GameTest base, drive it with Do commands (tilt,
 * tap, touch, mouse) and step it with Frames, then check live objects, PlayerPrefs, on-screen
 * items and the Printed log of bridge calls. The helpers at the top are shared by the tests:
 * EndRun drives a run to the death screen, while TapNth and Texts read the UI toolkit's screen
 * items. Each test calls Launch before Play and before any Frames. Several tests write state, call
 * Launch again and read that state back, so what they check is what the game saved, not what it
 * still holds in memory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// Tutorial, camera, sounds, saved progress, ads, the level 2 editor tools and the older helpers.
/// </summary>
public class SystemTests : GameTest
{
    /// <summary>
    /// The expected tutorial texts in order. The comparison is exact, so the embedded line breaks
    /// and the trailing space must match what TutorialText shows.
    /// </summary>
    static readonly string[] Hints = { "Tilt to turn", "Tap right to \nincrease speed ", "Tap left to\n shoot", "Tap camera icon\n to switch view" };

    /// <summary>Steers toward the road edge until the run ends and the death screen shows.</summary>
    static void EndRun()
    {
        // A full tilt to one side, held while the loop steps up to 600 frames, one at a time,
        // until the death screen's coin button appears.
        Do("tilt 0 -1 0");
        for (int i = 0; i < 600 && !OnScreen("freecoinsNormal"); i++)
        {
            Frames(1);
        }
        // Levels the tilt again so the steering does not carry into whatever the caller does next;
        // the assert then fails with a screen dump if the 600 frames ran out.
        Do("tilt 0 0 0");
        Assert.True(OnScreen("freecoinsNormal"), Screen());
    }

    /// <summary>Taps the n-th (top to bottom) visible touchable sprite showing the image.</summary>
    static void TapNth(string image, int n)
    {
        // n is zero-based and counts in order of ascending rect.y, so TapNth("on", 1) taps the
        // second match; ElementAt throws when fewer than n + 1 sprites match.
        UIScreenItem item = UIToolkit.ScreenItems().Where(i => i.touchable && i.name == image).OrderBy(i => i.rect.y).ElementAt(n);
        // Touches the sprite's centre, flipping y against a height of 800: a rect at y 100 with
        // height 40 is touched at y 800 - 100 - 20 = 680.
        Do("touch " + (item.rect.x + item.rect.width / 2) + " " + (800 - item.rect.y - item.rect.height / 2) + " 1");
    }

    static string[] Texts()
    {
        // Trimmed names of the text items in ScreenItems order, so an index into this array, such
        // as Texts()[2], depends on that order.
        return UIToolkit.ScreenItems().Where(i => i.isText).Select(i => i.name.Trim()).ToArray();
    }

    static TextMesh TutorialText
    {
        get { return SuperManager.sp.tutorialManager.GetComponent<TextMesh>(); }
    }

    static AudioSource[] SfxSources
    {
        get { return SoundManager.Instance.GetComponents<AudioSource>(); }
    }

    [Fact]
    public void FirstRunShowsTheFourHintsThenNeverAgain()
    {
        Launch();
        Play();
        // Records each hint once as it appears: empty frames are skipped and a text is added only
        // when it differs from the last one recorded, so a hint held for many frames, or back
        // after a blank, counts once.
        List<string> shown = new List<string>();
        // Riding straight down the middle passes between the lanes of cars.
        for (int i = 0; i < 34 * 60; i++)
        {
            Frames(1);
            string text = TutorialText.text;
            if (text != "" && (shown.Count == 0 || shown[shown.Count - 1] != text))
            {
                shown.Add(text);
            }
        }
        // The hints must appear exactly in order, with no extras, and the rider must still be
        // alive after 34 * 60 frames down the middle.
        Assert.Equal(Hints, shown);
        Assert.False(Rider.isPlayerKilledByCar);
        EndRun();
        // The finished tutorial is stored as the string "True", written once the run ends.
        Assert.Equal("True", PlayerPrefs.GetString("tutorialDone"));

        Launch();
        Play();
        // After a fresh launch and 600 frames of play, the tutorial text must stay empty on every
        // frame.
        for (int i = 0; i < 10 * 60; i++)
        {
            Frames(1);
            Assert.Equal("", TutorialText.text);
        }
    }

    [Fact]
    public void CameraButtonMovesTheCameraToTheNextView()
    {
        Launch();
        Play();
        Frames(60);
        Transform cam = Camera.main.transform;
        // Offsets are taken from the rider, so the bike's own movement is not counted as a camera
        // move.
        Vector3 before = cam.position - Rider.myTransform.position;
        Quaternion turnBefore = cam.rotation;
        Do("tap camera");
        Frames(30);
        Vector3 after = cam.position - Rider.myTransform.position;
        Assert.True((after - before).magnitude > 2, before + " -> " + after);
        // The precision argument compares the pitch angles rounded to one decimal place, so the
        // new view must tilt the camera differently.
        Assert.NotEqual(turnBefore.eulerAngles.x, cam.rotation.eulerAngles.x, 1);
        // It keeps to the rider at the new view.
        Frames(60);
        Assert.True(((cam.position - Rider.myTransform.position) - after).magnitude < 1);
    }

    [Fact]
    public void MusicAndSoundsFollowTheScreensTheSettingsAndThePowers()
    {
        Launch();
        AudioSource music = MusicManager.Instance.GetComponent<AudioSource>();
        Assert.Equal("menuTrack", music.clip.name);
        Assert.True(music.isPlaying);
        Play();
        Assert.Equal("gameplayTrack", music.clip.name);
        Assert.True(music.isPlaying);
        // Single throws unless exactly one sound-effect source has played a one-shot by this
        // point, so the Play button's click must be the only effect heard.
        AudioSource click = SfxSources.Single(s => s.oneShots > 0);
        Assert.Equal("buttonPress", click.lastOneShot.name);
        Assert.Equal(0.8f, click.volume, 3);

        // Over a minute down the middle the rider picks up each power: its loop plays while it lasts.
        StateSoundManager states = SuperManager.sp.stateSoundManager;
        AudioSource[] loops = { states.ghostAudioSource, states.magnetAudioSource, states.rockAudioSource };
        Func<bool>[] powers = { () => Rider.playerInfo.isGhost, () => Rider.playerInfo.isMagnet, () => Rider.playerInfo.isRock };
        bool[] was = new bool[3];
        bool[] heard = new bool[3];
        bool coins = false;
        for (int i = 0; i < 60 * 60; i++)
        {
            Frames(1);
            // Accumulated over every frame, so a single coin pickup at volume 0.8 anywhere in the
            // minute is enough.
            coins |= SfxSources.Any(s => s.lastOneShot != null && s.lastOneShot.name == "coin" && Math.Abs(s.volume - 0.8f) < 0.001f);
            for (int k = 0; k < 3; k++)
            {
                // A loop may match the power's state on this frame or on the previous one. If a
                // power starts at frame 100, the loop may still be off at 100 but must be on from
                // 101.
                bool now = powers[k]();
                // The loop may follow the power a frame late.
                Assert.True(loops[k].isPlaying == now || loops[k].isPlaying == was[k], "loop " + k + " at frame " + i);
                // A power only counts as heard once it has been held for two frames in a row, when
                // its loop must be playing at volume 0.8.
                if (now && was[k])
                {
                    Assert.True(loops[k].isPlaying);
                    Assert.Equal(0.8f, loops[k].volume, 3);
                    heard[k] = true;
                }
                was[k] = now;
            }
        }
        Assert.Equal(new[] { true, true, true }, heard);
        Assert.True(coins);

        // Scraping the road edge: its loop, silenced on pause and when the run ends. Waits for a
        // gap in the right lane's cars and ramps, then steers into the edge.
        Func<bool> laneClear = () => !SuperManager.sp.carManager.caches.Any(c => Enumerable.Range(0, c.size).Any(j =>
            c.colliders[j].isEnabled && c.myTransforms[j].position.x > 0 && Math.Abs(c.myTransforms[j].position.z - Rider.myTransform.position.z - 30) < 35));
        for (int i = 0; i < 600 && !laneClear(); i++)
        {
            Frames(1);
        }
        // A gentle tilt, so the bike scrapes the edge instead of crashing into it.
        Do("tilt 0 -0.3 0");
        // Waits up to 120 frames for the rider to reach the edge, then steps one more frame so the
        // scrape loop has started before it is checked.
        for (int i = 0; i < 120 && !Rider.playerIsAtBoundary; i++)
        {
            Frames(1);
        }
        Frames(1);
        Assert.True(states.scratchAudioSource.isPlaying, Device.Rider());
        // Pausing must stop the scrape loop and switch the music back to the menu track; resuming
        // must start the scrape loop again.
        Do("tap pauseButton");
        Frames(1);
        Assert.False(states.scratchAudioSource.isPlaying);
        Assert.Equal("menuTrack", music.clip.name);
        Do("tap resumeButtonNormal");
        Frames(1);
        Assert.True(states.scratchAudioSource.isPlaying);
        EndRun();
        Assert.False(states.scratchAudioSource.isPlaying);
        Assert.Equal("menuTrack", music.clip.name);

        // Sound effects off and music off: nothing is heard.
        PlayerPrefs.SetInt("sfx", 0);
        PlayerPrefs.SetInt("music", 0);
        Launch();
        music = MusicManager.Instance.GetComponent<AudioSource>();
        Play();
        Frames(600);
        // Across 600 frames of play, no source may play even one effect and the music must stay
        // stopped.
        Assert.All(SfxSources, s => Assert.Equal(0, s.oneShots));
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void ProgressComesBackAfterARestart()
    {
        // Seeds the balance before launch so the store purchases below can be afforded.
        PlayerPrefs.SetInt("balanceCoins", 6000);
        Launch();
        Play();
        Frames(120);
        EndRun();
        // The third text on the death screen is taken as the best score and must be shown again
        // after the restart.
        string best = Texts()[2];
        Do("tap storeButtonNormal");
        Do("tap upgradeNormal");
        Do("tap bikeButtonNormal");
        // Moves to the next bike, buys and equips it. The second "on" switch in settings is then
        // turned off, which the restart must keep as on, off, on.
        Do("tap arrowRight");
        Frames(30);
        Do("tap buyButton");
        Do("tap equipButton");
        Do("tap backButtonNormal");
        Do("tap settingButtonSelect");
        TapNth("on", 1);
        Do("tap backNormal");

        Launch();
        Assert.Contains(best, Texts());
        Assert.NotEqual("0", best);
        Do("tap settingButtonSelect");
        Assert.Equal(new[] { "on", "off", "on" }, UIToolkit.ScreenItems().Where(i => i.name == "on" || i.name == "off").OrderBy(i => i.rect.y).Select(i => i.name));
        Do("tap backNormal");
        Do("tap storeButtonSelect");
        // 6000 - 500 for the magnet - 5000 for the bike; the magnet's next price is shown.
        Assert.Contains("500", Texts());
        Assert.Contains("1000", Texts());
        Do("tap bikeButtonNormal");
        Do("tap arrowRight");
        Frames(30);
        Assert.True(OnScreen("bike2"));
        Do("tap playButtonNormal");
        Frames(2);
        // Index 1 means the second bike, the one bought and equipped before the restart, is the
        // one used in play.
        Assert.Equal(1, GameConst.activePlayerIndex);
    }

    [Fact]
    public void AdsFollowTheHudAndTheDeathScreen()
    {
        Launch();
        Assert.Contains("java: com.letang.adunion.JoyAd4Unity.InitAdunionUnity", Printed);
        // Marks the length of the log, so Substring(mark) checks only what was printed after that
        // point.
        int mark = Printed.Length;
        Play();
        Assert.Contains("JoyAd4Unity.ShowBannerAd(0)", Printed.Substring(mark));
        mark = Printed.Length;
        Do("tap pauseButton");
        Assert.Contains("JoyAd4Unity.CloseBannerAd()", Printed.Substring(mark));
        Do("tap resumeButtonNormal");
        mark = Printed.Length;
        EndRun();
        string atDeath = Printed.Substring(mark);
        Assert.Contains("JoyAd4Unity.CloseBannerAd()", atDeath);
        Assert.Contains("JoyAd4Unity.ShowAd(deathscreen)", atDeath);
    }

    [Fact]
    public void RightMouseButtonExportsThePatternsOnlyIntoAnExistingFile()
    {
        // A unique temporary folder stands in for the data path; finally restores the path and
        // deletes the folder even when an assert fails.
        string folder = Path.Combine(Path.GetTempPath(), "data-" + Guid.NewGuid());
        Directory.CreateDirectory(folder);
        string dataPath = Application.dataPath;
        try
        {
            Application.dataPath = folder;
            string file = Path.Combine(folder, "myXMLL.xml");
            Launch(2);
            // A right click while no file exists must not create one, so the export only writes
            // into a file that is already there.
            Do("mouse 1 240 400 2");
            Assert.False(File.Exists(file));

            File.WriteAllText(file, "");
            Do("mouse 1 240 400 2");
            XmlDocument doc = new XmlDocument();
            doc.Load(file);
            XmlNodeList patterns = doc.SelectNodes("/PatternDoc/pattern");
            // The export holds two patterns, pattern0 and pattern1, each with three cars.
            Assert.Equal(new[] { "pattern0", "pattern1" }, patterns.Cast<XmlNode>().Select(p => p["id"].InnerText));
            Assert.All(patterns.Cast<XmlNode>(), p => Assert.Equal(3, p.SelectNodes("car").Count));
            XmlNodeList cars = patterns[1].SelectNodes("car");
            // The third car of pattern1 is a standing ramp with id 12 at (-4.7, 0, 40), and its
            // first car moves with a z velocity of 15.
            XmlNode ramp = cars[2];
            Assert.Equal("12", ramp["id"].InnerText);
            Assert.Equal(new[] { -4.7f, 0f, 40f }, ramp["position"].ChildNodes.Cast<XmlNode>().Select(n => float.Parse(n.InnerText)));
            Assert.Equal(new[] { 0f, 0f, 0f }, ramp["velocity"].ChildNodes.Cast<XmlNode>().Select(n => float.Parse(n.InnerText)));
            Assert.Equal("RAMP", ramp["catagory"].InnerText);
            Assert.Equal("STANDING", ramp["dynamics"].InnerText);
            Assert.Equal("15", cars[0]["velocity"]["z"].InnerText);
            Assert.Equal("MOVING", cars[0]["dynamics"].InnerText);
        }
        finally
        {
            Application.dataPath = dataPath;
            Directory.Delete(folder, true);
        }
    }

    [Fact]
    public void LeftMouseButtonDentsTheRipplePlaneWhichThenSettles()
    {
        Launch(2);
        MeshFilter plane = ((Component)UnityEngine.Object.FindObjectOfType(typeof(proceduralPlaneMesh))).GetComponent<MeshFilter>();
        Frames(30);
        // A 51 by 51 grid, 2601 vertices, all flat at first; vertex (row, column) sits at index
        // row * 51 + column.
        Assert.Equal(51 * 51, plane.mesh.vertices.Length);
        Assert.All(plane.mesh.vertices, v => Assert.Equal(0f, v.y));

        // The camera looks straight down on the plane's middle, (25, 0, 25).
        Do("mouse 0 240 400 3");
        Frames(3);
        Vector3[] dented = plane.mesh.vertices;
        // Index 25 * 51 + 25 = 1300 is the middle vertex, which the click must push below -0.5.
        // Vertex 5 * 51 + 5 = 260, far from the click, must stay flat after 3 frames.
        Vector3 hit = dented[25 * 51 + 25];
        Assert.Equal(new Vector3(25, 0, 25), new Vector3(hit.x, 0, hit.z));
        Assert.True(hit.y < -0.5f, "dent " + hit.y);
        Assert.Equal(0f, dented[5 * 51 + 5].y);

        // The ripple spreads from the dent.
        Frames(60);
        // Ten columns from the dent, the surface has moved after 60 frames. After 1200 more, every
        // vertex must lie within 0.01 of flat.
        Assert.NotEqual(0f, plane.mesh.vertices[25 * 51 + 35].y);
        Frames(60 * 20);
        Assert.All(plane.mesh.vertices, v => Assert.True(Math.Abs(v.y) < 0.01f, "still " + v.y));
    }

    [Fact]
    public void OlderPreferencesKeepValuesAndObjectives()
    {
        PrefrencesOLD old = new PrefrencesOLD();
        old.loadPrefs();
        // A fresh set of old preferences starts with a multiplier of 2.
        Assert.Equal(2, old.getMultiplier());
        old.setHighestScore(1234.5);
        old.setBalanceMoney(77);
        old.setTotalGames(9);
        old.setSound(0.25f);
        old.setObjective(3, true);
        old.setObjective(7, true);
        // Every shop item at level 2 or more completes the first two "all level" objectives.
        old.setCoin2Level(2);
        old.setCoin3Level(2);
        old.setMagnetLevel(2);
        old.setSuperSpeedLevel(2);
        old.setSuperCoinLevel(3);
        old.setGhostLevel(2);
        old.savePrefs();

        // Forgets what is in memory, so the values are read back from the prefs file.
        Host.Clear();
        PrefrencesOLD back = new PrefrencesOLD();
        back.loadPrefs();
        Assert.Equal(1234.5, back.getHighestScore());
        Assert.Equal(77, back.getBalanceMoney());
        Assert.Equal(9, back.getTotalGames());
        Assert.Equal(0.25f, back.getSound());
        Assert.Equal(3, back.getSuperCoinLevel());
        // Objectives 18 and 19 are completed by the shop levels alone, while 20 is not.
        Assert.True(back.getObjective(3) && back.getObjective(7) && back.getObjective(18) && back.getObjective(19));
        Assert.False(back.getObjective(20));
        // The multiplier is 2 plus one for each completed objective: 3, 7, 18 and 19 give 6, and
        // clearing objective 3 drops it to 5.
        Assert.Equal(2 + 4, back.getMultiplier());
        back.setObjective(3, false);
        Assert.Equal(2 + 3, back.getMultiplier());
    }

    [Fact]
    public void SlowResumeClimbsBackToFullSpeedOverFrames()
    {
        Launch();
        Play();
        Frames(60);
        Do("tap pauseButton");
        // Pausing freezes time completely, and resumeGameSlowly starts the climb from there.
        Assert.Equal(0f, Time.timeScale);
        GameConst.resumeGameSlowly();
        List<float> scales = new List<float>();
        for (int i = 0; i < 240; i++)
        {
            Frames(1);
            scales.Add(Time.timeScale);
        }
        // The first frame runs slowly but not frozen. By frame 60 the scale has risen by at least
        // 0.1 and is still under 0.9. Zip pairs each frame with the next to check that the scale
        // never drops, and after 240 frames it must be back at exactly 1.
        Assert.InRange(scales[0], 0.001f, 0.1f);
        Assert.InRange(scales[60], scales[0] + 0.1f, 0.9f);
        Assert.True(scales.Zip(scales.Skip(1), (a, b) => b >= a).All(up => up));
        Assert.Equal(1f, scales.Last());

        // Paused again while climbing back, a resume from the pause screen restores the physics step.
        float step = Time.fixedDeltaTime;
        Do("tap resumeButtonNormal");
        Do("tap pauseButton");
        GameConst.resumeGameSlowly();
        Frames(30);
        Do("tap resumeButtonNormal");
        Do("tap pauseButton");
        Do("tap resumeButtonNormal");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(step, Time.fixedDeltaTime);
    }

    [Fact]
    public void PackageNameIsAskedOfTheJavaBridge()
    {
        Launch();
        // The package name is asked of the bridge once at launch. A later call must print its own
        // request and return the same value as the static packName.
        Assert.Contains("java: com.cave.run.a3d.running.game.MyADAdapter.packageName()", Printed);
        int mark = Printed.Length;
        string name = MyPackageNameGetter.GiveMePackageName();
        Assert.Contains("java: com.cave.run.a3d.running.game.MyADAdapter.pkgName", Printed.Substring(mark));
        Assert.Equal(MyPackageNameGetter.packName, name);
    }

    [Fact]
    public void PreferencesStartAtTheDefaultsAndEveryFieldSurvivesARestart()
    {
        Launch();
        Prefrences p = GameConst.pref;
        // All five item levels, and Coin2Lvl, start at 1; only rider 0 is unlocked and active.
        Assert.Equal(new[] { 1, 1, 1, 1, 1 }, new[] { p.CoinLvl, p.GhostLvl, p.MagnetLvl, p.RocketLvl, p.RockLvl });
        Assert.Equal(1, p.Coin2Lvl);
        Assert.Equal(0.8f, p.Volume);
        Assert.True(p.Sfx && p.Music && p.Vibration);
        Assert.True(p.isRiderIndexUnlocked(0));
        Assert.False(p.isRiderIndexUnlocked(1));
        Assert.Equal(0, p.BalanceCoins);
        Assert.Equal(0, p.HighestScore);
        Assert.False(p.IsTutorialDone);
        Assert.Equal(0, p.getActiveRiderIndex());

        p.ActivePlayer = 1;
        p.CoinLvl = 2;
        p.GhostLvl = 3;
        p.MagnetLvl = 4;
        p.RocketLvl = 2;
        p.RockLvl = 3;
        p.Coin2Lvl = 4;
        p.BalanceCoins = 4321;
        p.HighestScore = 98765.25;
        p.CarsDestroyed = 17;
        p.Vibration = false;
        p.Sfx = false;
        p.Music = false;
        p.Volume = 0.35f;
        p.IsTutorialDone = true;
        p.unlockRiderIndex(1);
        // Writes the unlock array directly instead of calling unlockRiderIndex; the value must
        // still be saved by savePrefs.
        p._isRiderUnlocked[2] = true;
        p.setActiveRiderIndex(1);
        p.savePrefs();

        Launch();
        p = GameConst.pref;
        // The order of the expected values matches the order of the properties in the second
        // array.
        Assert.Equal(new[] { 1, 2, 3, 4, 2, 3, 4 }, new[] { p.ActivePlayer, p.CoinLvl, p.GhostLvl, p.MagnetLvl, p.RocketLvl, p.RockLvl, p.Coin2Lvl });
        Assert.Equal(4321, p.BalanceCoins);
        Assert.Equal(98765.25, p.HighestScore);
        Assert.Equal(17, p.CarsDestroyed);
        Assert.False(p.Vibration || p.Sfx || p.Music);
        Assert.Equal(0.35f, p.Volume);
        Assert.True(p.IsTutorialDone);
        Assert.True(p.isRiderIndexUnlocked(1));
        Assert.True(p._isRiderUnlocked[2]);
        Assert.Equal(1, p.getActiveRiderIndex());
    }
}

// The engine's part: what the game's three scenes would hold, created in code for the engine stand-in.
using System.Collections.Generic;
using UnityEngine;

public static class Levels
{
    public static void Register()
    {
        // Each number is the index Host.LoadLevel takes, and the method passed with it builds that
        // level's objects; Program starts at 0 unless its first argument names another level.
        Host.RegisterLevel(0, Splash);
        Host.RegisterLevel(1, Game);
        Host.RegisterLevel(2, EditorTools);
    }

    /// <summary>
    /// Creates a bare named object. With a parent it is placed under that transform; without one it
    /// stays at the top of the scene.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.parent = parent;
        return go;
    }

    /// <summary>
    /// Makes a named child object that carries one component of type T and returns that component,
    /// so the object itself is reached through its .gameObject or .transform.
    /// </summary>
    static T Child<T>(string name, Transform parent) where T : Component
    {
        return Obj(name, parent).AddComponent<T>();
    }

    static Material Mat(string name)
    {
        return new Material(name);
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip(name);
    }

    /// <summary>
    /// Builds a car, ramp or power-up box: a MyBoxCollider with the given size and centre, plus a
    /// child called Mesh whose one material is named after the object, so each kind can be told
    /// apart by material name. The tag is set only when one is given.
    /// </summary>
    static GameObject Box(string name, Vector3 size, Vector3 center, string tag = null)
    {
        GameObject go = Obj(name);
        if (tag != null)
            go.tag = tag;
        MyBoxCollider col = go.AddComponent<MyBoxCollider>();
        col._Size = size;
        col.Center = center;
        Child<MeshRenderer>("Mesh", go.transform).materials = new Material[] { Mat(name) };
        return go;
    }

    // Level 0: the splash screen, which loads the game by itself.
    static void Splash()
    {
        GameObject splash = Obj("SplashScreen");
        splash.AddComponent<Camera>();
        splash.AddComponent<MeshFilter>();
        splash.AddComponent<SplashScreenScript>();
    }

    // Level 1: the game.
    static void Game()
    {
        Obj("GameConst").AddComponent<GameConst>();

        GameObject cam = Obj("Main Camera");
        // The MainCamera tag is what Camera.main looks for, and Rider reports that camera's
        // position.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<CameraFollow>();
        // This one transform goes to the sky and to every manager below. CarManager, for one,
        // places its next car once the camera comes within howFarAheadToFormCar of the build
        // point.
        Transform mainCam = cam.transform;

        Sky sky = Obj("Sky").AddComponent<Sky>();
        sky.howFarAhead = new Vector3(0, 20, 400);
        sky.MainCamera = mainCam;

        Transform managers = Obj("Managers").transform;
        Child<SuperManager>("SuperManager", managers);
        Child<CollisionManager>("CollisionManager", managers);
        Child<InputManager>("InputManager", managers);
        Child<Scoring>("Scoring", managers);

        // CarManager's Awake walks caches and has each pool instantiate its prefab size times, so
        // caches, prefabs and sizes must all be set before that Awake runs.
        CarManager carManager = Child<CarManager>("CarManager", managers);
        carManager.MainCam = mainCam;
        // CarCache.Initialize looks up a MyBoxCollider and a CarHitPhysics on every copy, so each
        // car and ramp prefab needs both: Box supplies the collider and the lines below add the
        // physics. The centre is half the height (1.5 high, centre 0.75), so the box rests on the
        // road.
        GameObject car = Host.MakePrefab(Box("Car", new Vector3(2, 1.5f, 4), new Vector3(0, 0.75f, 0), "car"));
        car.GetComponent<MyBoxCollider>().skipCollisionMathFewFramesOnCollision = true;
        car.AddComponent<CarHitPhysics>();
        // The ramp carries the car tag as well, so a check on the tag alone cannot tell the two
        // apart; the isRamp flag set below is what separates them.
        GameObject ramp = Host.MakePrefab(Box("Ramp", new Vector3(4, 1, 3), new Vector3(0, 0.5f, 0), "car"));
        ramp.GetComponent<MyBoxCollider>().skipCollisionMathFewFramesOnCollision = true;
        CarHitPhysics rampPhysics = ramp.AddComponent<CarHitPhysics>();
        // With isRamp set, CarCache.driveCars skips this object, so ramps stand still while cars
        // move forward at carVelocityZ.
        rampPhysics.isRamp = true;
        rampPhysics.rampHeight = 2;
        rampPhysics.rampHeightByLength = 0.5f;
        // Pools of 8 cars and 2 ramps. Each placement picks a pool with Random.Range(0, 2), so
        // about half of all placements go to the ramp pool, and its 2 copies are reused in turn.
        carManager.caches = new CarCache[] {
            new CarCache { prefab = car, size = 8 },
            new CarCache { prefab = ramp, size = 2 }
        };

        CoinManager coinManager = Child<CoinManager>("CoinManager", managers);
        coinManager.MainCam = mainCam;
        coinManager.cacheSize = 2;
        coinManager.caches = new CoinCache[] {
            new CoinCache { coinType = CoinType.GOLD, coinValue = 1, prefab = Host.MakePrefab(Obj("GoldCoin")), size = 40 },
            new CoinCache { coinType = CoinType.RED, coinValue = 2, prefab = Host.MakePrefab(Obj("RedCoin")), size = 40 }
        };

        RoadManager roadManager = Child<RoadManager>("RoadManager", managers);
        roadManager.MainCam = mainCam;
        roadManager.caches = new RoadCache[] {
            new RoadCache { roadType = RoadType.NORMAL, prefab = Host.MakePrefab(Obj("Road")), size = 12 }
        };

        PowerUpManager powerUpManager = Child<PowerUpManager>("PowerUpManager", managers);
        powerUpManager.MainCam = mainCam;
        // boxes and powers are parallel arrays: the box at index i grants the power at index i, so
        // both rocket boxes grant Power.ROCKET. Each box object is named after its enum value, for
        // example ROCKET_BOX2.
        PowerUpBox[] boxes = { PowerUpBox.GHOST_BOX, PowerUpBox.MAGNET_BOX, PowerUpBox.ROCKET_BOX, PowerUpBox.ROCKET_BOX2, PowerUpBox.ROCK_BOX };
        Power[] powers = { Power.GHOST, Power.MAGNET, Power.ROCKET, Power.ROCKET, Power.ROCK };
        powerUpManager.powerBoxes = new PowerUpCache[boxes.Length];
        for (int i = 0; i < boxes.Length; i++)
        {
            GameObject box = Box(boxes[i].ToString(), new Vector3(1.5f, 1.5f, 1.5f), new Vector3(0, 0.75f, 0));
            box.AddComponent<PowerUp>().powerType = powers[i];
            // Each of the five boxes gets a pool of three copies.
            powerUpManager.powerBoxes[i] = new PowerUpCache { powerUpBox = boxes[i], prefab = Host.MakePrefab(box), size = 3 };
        }

        RocketManager rocketManager = Child<RocketManager>("RocketManager", managers);
        rocketManager.MainCam = mainCam;
        rocketManager.caches = new RocketCache[2];
        for (int i = 0; i < 2; i++)
        {
            GameObject rocket = Obj("Rocket" + (i + 1));
            rocket.AddComponent<RocketScript>();
            rocket.GetComponent<MyBoxCollider>()._Size = new Vector3(0.5f, 0.5f, 1);
            // The cast turns index 0 and 1 into the first two RocketType values, so the loop count
            // has to match the length of the cache array created above.
            rocketManager.caches[i] = new RocketCache { rocketType = (RocketType)i, prefab = Host.MakePrefab(rocket), size = 4 };
        }
        GameObject explosion = Obj("Explosion");
        Child<ParticleEmitter>("Fire", explosion.transform);
        Child<ParticleEmitter>("Smoke", explosion.transform);
        rocketManager.explosionCache = new ExplosionCache { prefab = Host.MakePrefab(explosion), size = 3 };

        Envirnoment envirnoment = Child<Envirnoment>("Envirnoment", managers);
        envirnoment.MainCam = mainCam;
        envirnoment.caches = new EnvirnomentCache[2];
        for (int i = 0; i < 2; i++)
        {
            // Index i becomes the EnvirnomentType with that value. Each type gets 8 scenery
            // prefabs, named from the enum name plus the index 0 to 7, and its pool size equals
            // the number of those objects.
            EnvirnomentType type = (EnvirnomentType)i;
            GameObject[] scenery = new GameObject[8];
            for (int j = 0; j < scenery.Length; j++)
                scenery[j] = Host.MakePrefab(Obj(type + "Scenery" + j));
            envirnoment.caches[i] = new EnvirnomentCache { envirnomentType = type, objects = scenery, size = scenery.Length };
        }

        StateSoundManager stateSounds = Child<StateSoundManager>("StateSoundManager", managers);
        // Five separate AudioSources sit on one object, one per state-sound field, so each can be
        // started or stopped without cutting off the others.
        stateSounds.ghostAudioSource = stateSounds.gameObject.AddComponent<AudioSource>();
        stateSounds.rockAudioSource = stateSounds.gameObject.AddComponent<AudioSource>();
        stateSounds.magnetAudioSource = stateSounds.gameObject.AddComponent<AudioSource>();
        stateSounds.scratchAudioSource = stateSounds.gameObject.AddComponent<AudioSource>();
        stateSounds.bikeSoundAudioSource = stateSounds.gameObject.AddComponent<AudioSource>();

        GameObject tutorial = Obj("TutorialManager", managers);
        tutorial.AddComponent<TextMesh>();
        tutorial.AddComponent<TutorialManager>();

        PlayerManager playerManager = Child<PlayerManager>("PlayerManager", managers);
        // The three arrays are parallel: index i holds bike i's transform, its PlayerScript and
        // its GameObject. CameraFollow and Rider index them with GameConst.activePlayerIndex, so
        // that index has to stay below Size.
        playerManager.players = new PLAYERS { Size = 2, p = new Transform[2], playerScript = new PlayerScript[2], pGO = new GameObject[2] };
        for (int i = 0; i < 2; i++)
        {
            GameObject bike = Obj("Bike" + (i + 1));
            // z -15 is the starting point that CameraFollow.RESET frames.
            bike.transform.position = new Vector3(0, 0, -15);
            PlayerScript player = bike.AddComponent<PlayerScript>();
            MyBoxCollider col = bike.AddComponent<MyBoxCollider>();
            col._Size = new Vector3(1, 1.5f, 2);
            col.Center = new Vector3(0, 0.75f, 0);
            // The body has two materials, bike then rider, and ghostMaterial below has one entry
            // for each of them.
            Child<MeshRenderer>("Body", bike.transform).materials = new Material[] { Mat("bike" + (i + 1)), Mat("rider" + (i + 1)) };
            player.ghostMaterial = new Material[] { Mat("ghost"), Mat("ghost") };
            // The dead rider is a separate object waiting at z -50, behind the start. The bike
            // holds its transform as ReplaceByTransform and its Animation as ReplaceByAnimation.
            GameObject rider = Obj("DeadRider" + (i + 1));
            rider.transform.position = new Vector3(0, 0, -50);
            player.ReplaceByTransform = rider.transform;
            player.ReplaceByAnimation = rider.AddComponent<Animation>();
            playerManager.players.p[i] = bike.transform;
            playerManager.players.playerScript[i] = player;
            playerManager.players.pGO[i] = bike;
        }

        PlayerParticleEffects effects = Obj("PlayerParticleEffects").AddComponent<PlayerParticleEffects>();
        Transform fx = effects.transform;
        effects.sparkLeft = Child<ParticleEmitter>("SparkLeft", fx);
        effects.sparkRight = Child<ParticleEmitter>("SparkRight", fx);
        effects.coinPEchild1 = Child<ParticleEmitter>("CoinPE1", fx);
        effects.coinPEchild2 = Child<ParticleEmitter>("CoinPE2", fx);
        // Each of the three PopText objects has its own TextMesh on the same object.
        effects.popText = new PopText[3];
        for (int i = 0; i < 3; i++)
        {
            GameObject pop = Obj("PopText" + i, fx);
            pop.AddComponent<TextMesh>();
            effects.popText[i] = pop.AddComponent<PopText>();
        }
        GameObject skid = Obj("Skid", fx);
        skid.AddComponent<TrailRenderer>();
        // The Skid object carries the TrailRenderer and, next to it, the TailRenderOnOf that the
        // effects script keeps.
        effects.Skid = skid.AddComponent<TailRenderOnOf>();
        effects.fireTailTransform = Obj("FireTail", fx).transform;
        effects.countDownTextMesh = Child<TextMesh>("CountDown", fx);

        GameObject cover = Obj("RockCover");
        cover.AddComponent<MeshRenderer>().materials = new Material[] { Mat("rockCover") };
        cover.AddComponent<RockCover>();

        GameObject sounds = Obj("Sounds");
        SoundAssets assets = sounds.AddComponent<SoundAssets>();
        // Every clip is created with a name, and the speaker prints that name whenever the clip
        // plays.
        assets.rocketFire = Clip("rocketFire");
        assets.rocketHitCar = Clip("rocketHitCar");
        assets.bikeHitCar = Clip("bikeHitCar");
        assets.bikeSound = Clip("bikeSound");
        assets.buttonPress = Clip("buttonPress");
        assets.ghostBg = Clip("ghostBg");
        assets.magnetBg = Clip("magnetBg");
        assets.rockBg = Clip("rockBg");
        assets.rockHit = Clip("rockHit");
        assets.scratching = Clip("scratching");
        assets.scratchingHit = Clip("scratchingHit");
        assets.purchaseCant = Clip("purchaseCant");
        assets.purchase = Clip("purchase");
        assets.coin = Clip("coin");
        // The coin clip also goes to MyMultiAudioSource, which is what SoundManager plays its
        // one-shots through.
        sounds.AddComponent<MyMultiAudioSource>().coinSound = assets.coin;
        sounds.AddComponent<SoundManager>();
        GameObject music = Obj("Music");
        // The AudioSource goes on first because MusicManager's Awake fetches it from its own
        // object. Track 0 is the menu track and track 1 the gameplay track, matching UISoundIndex
        // and GamePlayIndex.
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicManager>().tracks = new AudioClip[] { Clip("menuTrack"), Clip("gameplayTrack") };

        MultiAtlasMy atlas = Obj("MultiAtlas").AddComponent<MultiAtlasMy>();
        // There are eight UIToolkit objects, one for each field, and each is a top-level object
        // made by Toolkit below.
        atlas.buttonToolkit = Toolkit("buttonToolkit");
        atlas.hudToolkit = Toolkit("hudToolkit");
        atlas.gameoverToolkit = Toolkit("gameoverToolkit");
        atlas.mainmenuToolkit = Toolkit("mainmenuToolkit");
        atlas.pausescreenToolkit = Toolkit("pausescreenToolkit");
        atlas.settingsToolkit = Toolkit("settingsToolkit");
        atlas.splashscreenToolkit = Toolkit("splashscreenToolkit");
        atlas.storeToolkit = Toolkit("storeToolkit");

        GameObject services = Obj("Services");
        // Apart from the coin material for coinTestRotation, nothing here sets fields on these
        // service components; they are only added.
        services.AddComponent<MyMediationEntry>();
        services.AddComponent<MyAdunionEntry>();
        services.AddComponent<MyTapjoyCall>();
        services.AddComponent<MyPackageNameGetter>();
        services.AddComponent<AnalyticData>();
        services.AddComponent<coinTestRotation>().coinMaterial = Mat("coin");
    }

    static UIToolkit Toolkit(string name)
    {
        // A top-level object carrying one UIToolkit, named after the field it is assigned to.
        return Obj(name).AddComponent<UIToolkit>();
    }

    // Level 2: the editor tools, pattern export and the ripple plane.
    static void EditorTools()
    {
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        // The camera sits 40 above the point (25, 25) and is pitched 90 degrees about x, so it
        // looks straight down.
        cam.transform.position = new Vector3(25, 40, 25);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);

        GameObject plane = Obj("RipplePlane");
        plane.AddComponent<MeshFilter>();
        plane.AddComponent<proceduralPlaneMesh>();

        GameObject maker = Obj("Patterns");
        maker.AddComponent<patternXMLMaker>();
        maker.AddComponent<ShowAllCars>();
        // Builds two patterns of three cars under Patterns. Cars alternate lanes, left for even c
        // and right for odd c, and are spaced 20 apart in z. Ids are p*10+c, so pattern 1's cars
        // are 10, 11 and 12. The third car (c 2) is a standing ramp with zero velocity, and the
        // other two move at 15.
        for (int p = 0; p < 2; p++)
        {
            GameObject pattern = Obj("pattern" + p, maker.transform);
            pattern.AddComponent<patternMy>().patternId = p;
            for (int c = 0; c < 3; c++)
            {
                GameObject car = Obj("car" + c, pattern.transform);
                car.transform.localPosition = new Vector3(c % 2 == 0 ? GameConst.LeftLaneMid : GameConst.RightLaneMid, 0, 20 * c);
                CarBlank blank = car.AddComponent<CarBlank>();
                blank.id = p * 10 + c;
                blank.velocity = new Vector3(0, 0, c == 2 ? 0 : 15);
                blank.carCatagory = c == 2 ? CarCatagory.RAMP : CarCatagory.CAR;
                blank.carDynamics = c == 2 ? CarDynamics.STANDING : CarDynamics.MOVING;
            }
        }
    }
}

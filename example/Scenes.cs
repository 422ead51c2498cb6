/*
 * Register maps scene indices to builder methods, and Application.LoadLevel calls the builder for
 * its index after clearing the previous scene, so Register has to run before the first load. Each
 * builder creates objects and wires the fields that the game's scripts would otherwise get from
 * the editor. Add creates an object with one component whose Awake runs inside AddComponent,
 * before the builder sets any fields, so Awake sees only default values. Hidden gives inactive
 * objects, which frames, FindObjectOfType, FindGameObjectWithTag and Host.Find skip until
 * something activates them.
 */
using UnityEngine;
using UnityEngine.UI;

// What the game's scene files hold, built in code for the engine stand-in: 0 splash, 1 main menu,
// 2 level list, 3 play.
public static class Scenes
{
    /// <summary>
    /// Time limits in seconds, index i for level i + 1: level 1 gets 240 and level 5 gets 150; each
    /// value also goes into that level's instruction text.
    /// </summary>
    public static readonly int[] LevelTimes = { 240, 220, 200, 180, 150, 130, 120, 110, 100, 120 };

    public static void Register()
    {
        Host.Scenes[0] = Splash;
        // The main menu scene holds one empty object and no scripts.
        Host.Scenes[1] = () => new GameObject("Main Menu");
        Host.Scenes[2] = LevelList;
        Host.Scenes[3] = Play;
    }

    static GameObject Hidden(string name)
    {
        GameObject hidden = new GameObject(name);
        hidden.SetActive(false);
        return hidden;
    }

    static T Add<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    static void Splash()
    {
        // The board name is set after LeaderBoardScript's Awake has run, so only later calls see
        // it.
        Add<LeaderBoardScript>("Leader Board").leaderboard = "crane_best_scores";
        Add<DontDestroy>("Music");
    }

    static void LevelList()
    {
        LevelSelect select = Add<LevelSelect>("Level Select");
        select.Locked = true;
        select.Load_Screen = Hidden("Load Screen");
        select.FillBar = Add<Slider>("Fill Bar");
        select.levelInstruction = Add<Text>("Level Instruction");
        select.levelImages = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            select.LevelButtons.Add(Add<Button>("Level Button " + (i + 1)));
            select.levelImages[i] = Hidden("Level Image " + (i + 1));
        }
    }

    static void Play()
    {
        LevelManager level = Add<LevelManager>("Game Controller");
        // Tagged after Awake, so only code that runs later, such as Start in the first frame,
        // finds it by this tag.
        level.gameObject.tag = "GameController";
        level.Game_Elements = new Game_Dialogues
        {
            Timer = Hidden("Timer"), Instruction_Panel = Hidden("Instruction Panel"), GameExit = Hidden("Exit Dialog"),
            LevelFailed = Hidden("Level Failed"), LevelComplete = Hidden("Level Complete"), FinalComplete = Hidden("Final Complete"),
            Timer_txt = Add<Text>("Timer Text"), InstructionText = Add<Text>("Instruction Text")
        };
        level.SFX_Elements = new SFX_Objects
        {
            CoundDownSFX = Hidden("Countdown Sound"), FXAudioSource = Add<AudioSource>("Effects"),
            LevelFailedSFX = new AudioClip { name = "Level Failed" }, LevelCompleteSFX = new AudioClip { name = "Level Complete" }
        };
        level.Levels = new Level_Data[10];
        level.truckSpawnings = new Transform[10];
        for (int i = 0; i < 10; i++)
        {
            // For i = 2, which is level 3: LevelTime is 200, the crane spawns at (200, 0, 40) and
            // the truck at (200, 0, 0); levels sit 100 units apart on x, with each crane 40 units
            // along z from its truck.
            level.Levels[i] = new Level_Data
            {
                LevelObject = Hidden("Level " + (i + 1)), SpawnPoint = new GameObject("Crane Spawn " + (i + 1)).transform,
                isTimeBased = true, Objective = 1, LevelTime = LevelTimes[i],
                Instruction = "Set the house down on the finish point within " + LevelTimes[i] + " seconds."
            };
            level.Levels[i].SpawnPoint.position = new Vector3(100 * i, 0, 40);
            level.truckSpawnings[i] = new GameObject("Truck Spawn " + (i + 1)).transform;
            level.truckSpawnings[i].position = new Vector3(100 * i, 0, 0);
        }
        level.truckPlayer = new GameObject("Truck");
        level.truckPlayer.AddComponent<Rigidbody>();
        level.body = level.truckPlayer.AddComponent<MeshRenderer>();
        level.trailer = Add<MeshRenderer>("Trailer");
        level.trucks = new[] { new Material { name = "Red" }, new Material { name = "Blue" }, new Material { name = "Yellow" } };
        level.truckControlls = new GameObject("Truck Controls");
        level.craneControlls = Hidden("Crane Controls");
        level.Stars = Hidden("Stars");
        level.acheivedStars = new[] { Hidden("Star 1"), Hidden("Star 2"), Hidden("Star 3") };
        level.starsFX = Add<AudioSource>("Stars Sound");

        CraneArmControl arm = Add<CraneArmControl>("Crane");
        level.PlayerMain = arm.gameObject;
        arm.body = new GameObject("Crane Body").transform;
        arm.smallArmCraneSound = Add<AudioSource>("Small Arm Sound").gameObject;
        arm.bigArmCraneSound = Add<AudioSource>("Big Arm Sound").gameObject;
        Connectable hook = Add<Connectable>("Hook");
        arm.hook = hook.transform;
        hook.gameObject.AddComponent<Rigidbody>();
        hook.connectedTag = "Connect";
        hook.connectedFX = hook.gameObject.AddComponent<AudioSource>();
        // The house is the only object tagged Connect, which is the tag the hook's connectedTag
        // names and the one Program searches for.
        new GameObject("House") { tag = "Connect" }.AddComponent<Rigidbody>();
        Add<DetachHomeCheck>("finish point");
        Add<DetachHomeCheck>("Terrain");
        // Rock alone goes on layer 8; every other object stays on layer 0.
        Add<DetachHomeCheck>("Rock").gameObject.layer = 8;

        FollowCamera follow = Add<FollowCamera>("Main Camera");
        follow.gameObject.AddComponent<Camera>();
        follow.Target = level.truckPlayer;
        // 1 << 8 is 256, the mask for layer 8, so within this scene Physics.Raycast with this mask
        // can only hit Rock.
        follow.lineOfSightMask = 1 << 8;
        follow.cameraSwitchView = new[] { new GameObject("Camera View 1").transform, new GameObject("Camera View 2").transform };
        level.mainCamera = follow.gameObject;
        Fader fader = Add<Fader>("Fader");
        // The overlay is set after Fader's Awake has already pointed Fader.Instance at this
        // component.
        fader.overlay = fader.gameObject.AddComponent<CanvasGroup>();
    }
}

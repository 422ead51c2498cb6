/*
 * Runs a single level scene. Start reads the 1-based CurrentLevel from GameManager, places the
 * crane and truck, tints the truck, activates that level, and starts a once-a-second timer for
 * timed levels. A timeout in GameTimer, or an outside call to GameManager.LevelCheck, leads to
 * OnLevelCheck. It reads the shared GameStatus and Objectives to decide between loss and win,
 * mutes audio and plays the result clip. OnLevelStatus then waits two seconds, stops the timer,
 * awards stars and coins, unlocks the next level, shows the result panel, freezes time and
 * requests an ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour
{

    [Header("Main Player", order = 1)]
    public GameObject PlayerMain;
    public GameObject truckPlayer;

    [Header("Game Dialogues")]
    public Game_Dialogues Game_Elements;

    [Header("SFX Objects")]
    public SFX_Objects SFX_Elements;


    [Header("Game Levels")]
    public Level_Data[] Levels;

    [Header("Main Camera")]
    public GameObject mainCamera;

    [Header("Truck Controlls")]
    public GameObject truckControlls;

    [Header("Crane Controlls")]
    public GameObject craneControlls;

    [Header("Dummy Truck")]
    public GameObject dummyTruck;
    public GameObject[] dummyModels;


    [Header("Crane Secondary Spawn Points")]
    public Transform[] spawnings;

    [Header("Truck Spawn Points")]
    public Transform[] truckSpawnings;


    [Header("House on Truck")]
    public GameObject[] houses;
    public GameObject houseSpawnPt;

    [Header("Player Truck mesh")]
    public MeshRenderer body;
    public MeshRenderer trailer;

    [Header("Player Truck Material")]
    public Material[] trucks;

    public GameObject Stars;
    public GameObject[] acheivedStars;
    public AudioSource starsFX;

    /// <summary>
    /// Filled afresh on every OnLevelCheck call so that every AudioSource active at that moment can
    /// be silenced.
    /// </summary>
    private AudioSource[] AllaudioSource;
    // Debug Values

    [Header("Debug Values")]
    [Range(1, 6)]
    public int StartLevel = 1;


    /// <summary>
    /// A 1-based level number. Levels and truckSpawnings are indexed with Current - 1, so both need
    /// at least that many entries.
    /// </summary>
    private int Current;
    private bool isTimerEnabled = false;


    private bool leftPressed = false;
    private bool rightPressed = false;

    public float LevelTime;
    /// <summary>
    /// Reference seconds per level for the star rating in UpdateCoins. There are twelve entries,
    /// all 500.
    /// </summary>
    private int[] leveltotaltime = new int[] { 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500, 500 };



    // Use this for initialization
    void Start()
    {

        // These resets are needed because a previous pass through this scene can leave time frozen
        // and audio paused, through OnLevelStatus, PauseGame or ShowInstruction.
        GameManager.Instance.GameStatus = null;
        AudioListener.pause = false;
        Time.timeScale = 1;

        Current = GameManager.Instance.CurrentLevel;
        if (Levels[Current - 1].isTimeBased)
        {
            isTimerEnabled = true;
            Game_Elements.Timer.SetActive(true);
        }
        else
        {
            isTimerEnabled = false;
            Game_Elements.Timer.SetActive(false);
        }

        SpawnPlayer();
        ActiveDummyTruck();
        ActivateLevel();

        if (isTimerEnabled)
        {
            // A zero delay means the first tick runs at once, so a 240 s level shows 239 right
            // away. CancelInvoke in OnLevelStatus stops it.
            InvokeRepeating("GameTimer", 0.0f, 1.0f);
        }

        ConsoliAds.Instance.HideBanner();

    }

    // Update is called once per frame
    void Update()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            // GetKey is true on every frame the key is held, but setting the panel active again
            // has no further effect.
            if (Input.GetKey(KeyCode.Escape))
            {
                Game_Elements.GameExit.SetActive(true);

            }

        }



    }

    void FixedUpdate()
    {
        // Each physics step turns the truck by 0.5 degrees about Y, which is 25 degrees per second
        // at a 0.02 s fixed step. Holding both buttons cancels out.
        if (leftPressed)
        {
            truckPlayer.transform.eulerAngles = new Vector3(truckPlayer.transform.eulerAngles.x, truckPlayer.transform.eulerAngles.y - 0.5f, truckPlayer.transform.eulerAngles.z);
        }
        if (rightPressed)
        {
            truckPlayer.transform.eulerAngles = new Vector3(truckPlayer.transform.eulerAngles.x, truckPlayer.transform.eulerAngles.y + 0.5f, truckPlayer.transform.eulerAngles.z);
        }


    }

    public void OnPointerDownLeft()
    {
        leftPressed = true;
    }
    public void OnPointerUpLeft()
    {
        leftPressed = false;
    }

    public void OnPointerDownRight()
    {
        rightPressed = true;
    }
    public void OnPointerUpRight()
    {
        rightPressed = false;
    }

    void ActiveDummyTruck()
    {
        // Vehicle values 1, 2 and 3 map to trucks[0], trucks[1] and trucks[2]. Any other value,
        // including the default 0, falls back to trucks[0].
        if (GameManager.Instance.Vehicle == 1)
        {
            body.material = trucks[0];
            trailer.material = trucks[0];

        }
        else if (GameManager.Instance.Vehicle == 2)
        {
            body.material = trucks[1];
            trailer.material = trucks[1];
        }
        else if (GameManager.Instance.Vehicle == 3)
        {
            body.material = trucks[2];
            trailer.material = trucks[2];
        }
        else
        {
            body.material = trucks[0];
            trailer.material = trucks[0];
        }

    }


    /// <summary>
    /// The crane uses the level's own spawn point. The truck comes from the separate truckSpawnings
    /// array at the same index.
    /// </summary>
    void SpawnPlayer()
    {
        // Spawing Crane Player
        PlayerMain.transform.position = Levels[Current - 1].SpawnPoint.position;
        PlayerMain.transform.rotation = Levels[Current - 1].SpawnPoint.rotation;

        // Spawing Truck Player
        truckPlayer.transform.position = truckSpawnings[Current - 1].position;
        truckPlayer.transform.rotation = truckSpawnings[Current - 1].rotation;

    }

    /// <summary>
    /// The level counts as won when Objectives reaches zero. The timer and the result logic both
    /// read it through GameManager.
    /// </summary>
    void ActivateLevel()
    {
        // Active Level
        Levels[Current - 1].LevelObject.SetActive(true);

        // Level Info Setups
        GameManager.Instance.Objectives = Levels[Current - 1].Objective;
        LevelTime = Levels[Current - 1].LevelTime;
    }


    public void ShowInstruction()
    {
        // Freezing timeScale also halts FixedUpdate and scaled waits. HideInstruction reverses all
        // three changes.
        AudioListener.pause = true;
        Game_Elements.InstructionText.text = Levels[Current - 1].Instruction;
        Game_Elements.Instruction_Panel.SetActive(true);

        Time.timeScale = 0;
    }

    public void HideInstruction()
    {
        AudioListener.pause = false;
        Time.timeScale = 1;
        Game_Elements.Instruction_Panel.SetActive(false);
    }

    /// <summary>
    /// Ticks once a second. It counts down until the level is lost or won, updates the mm:ss
    /// display, warns in the last 15 seconds and declares a loss at zero.
    /// </summary>
    private void GameTimer()
    {
        // The countdown stops once the status is "Loose" or the objectives are met.
        if (LevelTime >= 0.0f && GameManager.Instance.GameStatus != "Loose" && GameManager.Instance.Objectives != 0)
        {
            LevelTime -= 1.0f;

        }
        // The cast applies to LevelTime before the division, so both are integer operations. For
        // example, 124 gives 2 and 4, shown as "02:04".
        int minutes = (int)LevelTime / 60;
        int seconds = (int)LevelTime % 60;

        Game_Elements.Timer_txt.text = string.Format("{0:00}:{1:00}", minutes, seconds);

        if (LevelTime <= 15.0f && LevelTime > 0.0f)
        {
            Game_Elements.Timer_txt.color = Color.red;
            SFX_Elements.CoundDownSFX.SetActive(true);
        }
        else if (LevelTime == 0.0f && GameManager.Instance.GameStatus != "Loose")
        {
            GameManager.Instance.GameStatus = "Loose";
            SFX_Elements.CoundDownSFX.SetActive(false);
            GameManager.Instance.LevelCheck();

        }
    }

    /// <summary>
    /// The loss check comes first, so a timeout wins over a finished objective. If neither
    /// condition holds, the call does nothing.
    /// </summary>
    public void OnLevelCheck()
    {
        AllaudioSource = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

        if (GameManager.Instance.GameStatus == "Loose")
        {
            mainCamera.SetActive(true);

            for (int i = 0; i < AllaudioSource.Length; i++)
            {
                AllaudioSource[i].enabled = false;

            }

            // Every AudioSource was just disabled, so the effects source is re-enabled alone to
            // play the result clip.
            SFX_Elements.FXAudioSource.enabled = true;
            SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelFailedSFX);
            StartCoroutine(OnLevelStatus());
        }
        else if (GameManager.Instance.Objectives == 0)
        {

            mainCamera.SetActive(true);

            for (int i = 0; i < AllaudioSource.Length; i++)
            {
                AllaudioSource[i].enabled = false;


            }


            SFX_Elements.FXAudioSource.enabled = true;
            starsFX.Play();
            SFX_Elements.FXAudioSource.PlayOneShot(SFX_Elements.LevelCompleteSFX);
            StartCoroutine(OnLevelStatus());

        }

    }
    /// <summary>
    /// The scaled two-second wait lets the result clip play before the panel appears. Because the
    /// wait is scaled, it would not finish while time is frozen.
    /// </summary>
    IEnumerator OnLevelStatus()
    {
        mainCamera.SetActive(true);

        yield return new WaitForSeconds(2.0f);
        // Stops GameTimer, so the clock stays fixed at the value used by UpdateCoins.
        CancelInvoke();
        SFX_Elements.CoundDownSFX.SetActive(false);

        if (GameManager.Instance.GameStatus == "Loose")
        {
            Game_Elements.LevelFailed.SetActive(true);
        }
        else
        {
            UpdateCoins();
            UpdateLevel();
            // Reaching the last entry in Levels shows the final-completion panel instead of the
            // normal one.
            if (Current == Levels.Length)
            {
                Game_Elements.FinalComplete.SetActive(true);
            }
            else
            {
                Game_Elements.LevelComplete.SetActive(true);
            }
        }

        // Time stays frozen until a later scene's Start resets timeScale.
        Time.timeScale = 0;

        ShowAds(3);


    }

    /// <summary>
    /// Unlocks the next level only when the current level is the highest unlocked one. For example,
    /// with 4 unlocked, finishing level 4 makes it 5, while replaying level 2 changes nothing. It
    /// never goes beyond Levels.Length.
    /// </summary>
    void UpdateLevel()
    {
        if (Current == Preferences.Instance.Level)
        {
            if (Current < Levels.Length)
            {
                Preferences.Instance.Level += 1;
            }
        }

    }

    /// <summary>
    /// The argument is passed straight to the interstitial call. Nothing is shown once RemoveAds is
    /// non-zero.
    /// </summary>
    private void ShowAds(int level)
    {
        if (Preferences.Instance.RemoveAds == 0)
        {
            ConsoliAds.Instance.ShowInterstitial(level);
        }

    }
    public void PauseGame()
    {
        ShowAds(2);

        // Hides the crane player and switches to the main camera, so the paused view does not come
        // from the player rig.
        PlayerMain.SetActive(false);
        mainCamera.SetActive(true);

        Time.timeScale = 0;
        AudioListener.pause = true;


    }

    public void ResumeGame()
    {

        Time.timeScale = 1;
        // The crane player and the main camera are only swapped back when the crane controls are
        // active. Otherwise the crane stays hidden and the main camera stays on.
        if (craneControlls.activeSelf)
        {
            PlayerMain.SetActive(true);
            mainCamera.SetActive(false);
        }
        AudioListener.pause = false;


    }

    public void RetryLevel()
    {
        // Reloading the scene runs Start again, which restores timeScale and audio and resets the
        // timer from the level data.
        Application.LoadLevel(Application.loadedLevel);

    }

    public void NextLevel()
    {
        if (Current != Levels.Length)
        {
            GameManager.Instance.CurrentLevel += 1;
            // Scene 3 reloads and Start reads the incremented CurrentLevel. On the last level this
            // does nothing.
            Application.LoadLevel(3);
        }
    }

    public void MainMenu()
    {
        Application.LoadLevel(1);

    }
    private void UpdateCoins()
    {

        // Elapsed time is the reference time minus the time left. For example, 500 - 320 = 180 s
        // gives three stars and 3 coins. A negative elapsed value adds no stars or coins.
        float TimeAchived = leveltotaltime[Preferences.Instance.Level - 1] - LevelTime;
        // Under 240 s earns three stars, 240 to just under 300 earns two, and 300 or more earns
        // one. The star objects are enabled cumulatively from index 0.
        if (TimeAchived >= 0.0f && TimeAchived < 240.0f)
        {
            acheivedStars[0].SetActive(true);
            acheivedStars[1].SetActive(true);
            acheivedStars[2].SetActive(true);
            Preferences.Instance.Coins += 3;
        }
        else if (TimeAchived >= 240.0f && TimeAchived < 300.0f)
        {
            acheivedStars[0].SetActive(true);
            acheivedStars[1].SetActive(true);
            Preferences.Instance.Coins += 2;
        }
        else if (TimeAchived >= 300.0f)
        {
            acheivedStars[0].SetActive(true);
            Preferences.Instance.Coins += 1;
        }
        // The stars panel is shown even when no band matched and no coins were added.
        Stars.SetActive(true);





    }
}

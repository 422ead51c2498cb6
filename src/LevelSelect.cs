/*
 * Drives the level-select screen. Start empties the load bar, disables buttons beyond the unlocked
 * count when Locked is set, and shows an interstitial unless ads are removed. SetLevel stores the
 * chosen 1-based level in GameManager, shows its preview image and sets its instruction text.
 * PlayLevel then loads scene 3 asynchronously, while Update copies the load progress into the
 * slider. Escape on Android, or the back button, returns to scene 1.
 */
using SimpleJSON;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.UI;

public class LevelSelect : MonoBehaviour
{
    public GameObject Load_Screen;

    public Slider FillBar;

    /// <summary>
    /// When false, every level button is left as it is in the scene.
    /// </summary>
    public bool Locked;
    [Header("Level Renderers")]
    public GameObject[] levelImages;
    public Text levelInstruction;
    /// <summary>
    /// Stays null until PlayLevel starts loading, so Update leaves the slider alone before then.
    /// </summary>
    AsyncOperation async = null;

    [Header("Level Buttons")]
    public List<Button> LevelButtons = new List<Button>();

    void Start()

    {


        FillBar.value = 0;

        LevelStatus();

        if (Preferences.Instance.RemoveAds == 0)
        {

            ConsoliAds.Instance.ShowInterstitial(1);

        }

    }

    void Update()
    {

        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the Escape key is reported by the system back button. Holding it loads
            // scene 1 at once and abandons any async load.
            if (Input.GetKey(KeyCode.Escape))
            {
                Application.LoadLevel(1);

            }

        }

        if (async != null)
        {
            FillBar.value = async.progress;
            // An async load reports at most 0.9 before the scene activates, so the bar is snapped
            // to full at that point.
            if (async.progress >= 0.9f)
            {
                FillBar.value = 1;
            }

        }




    }

    /// <summary>
    /// Preferences.Instance.Level counts unlocked levels, while i is 0-based. With 3 unlocked,
    /// buttons 0 to 2 stay usable and 3 onward are disabled. This only disables buttons and never
    /// re-enables them.
    /// </summary>
    void LevelStatus()
    {
        for (int i = 0; i < LevelButtons.Count; i++)
        {
            if (i >= Preferences.Instance.Level && Locked)
            {
                LevelButtons[i].interactable = false;
            }

        }
    }

    /// <summary>
    /// The level number is 1-based. The loop always walks ten entries, so levelImages must hold at
    /// least ten. A number outside 1 to 10 hides every image and leaves the text unchanged.
    /// </summary>
    public void SetLevel(int level)
    {
        GameManager.Instance.CurrentLevel = level;

        for (int i = 0; i < 10; i++)
        {
            if (i == level - 1)
            {
                levelImages[i].SetActive(true);
            }
            else
            {
                levelImages[i].SetActive(false);
            }
        }
        switch (level)
        {
            case 1:
                levelInstruction.text = "Move a small house from one location to another in limited time of 240 seconds.";
                break;

            case 2:
                levelInstruction.text = "Move a small house from one location to another in limited time of 220 seconds";
                break;

            case 3:
                levelInstruction.text = "Move a small house from one location to another in limited time of 200 seconds.";
                break;

            case 4:
                levelInstruction.text = "Move a medium sized house from one location to another in limited time of 180 seconds.";
                break;

            case 5:
                levelInstruction.text = " Move a medium sized house from one location to another in limited time of 150 seconds.";
                break;

            case 6:
                levelInstruction.text = "Move a medium sized house from one location to another in limited time of 130 seconds.";
                break;

            case 7:
                levelInstruction.text = "Move a medium sized house from one location to another in limited time of 120 seconds.";
                break;

            case 8:
                levelInstruction.text = "Move a huge sized house from one location to another in limited time of 110 seconds.";
                break;

            case 9:
                levelInstruction.text = "Move a huge sized house from one location to another in limited time of 100 seconds.";
                break;

            case 10:
                levelInstruction.text = "Move a huge sized house from one location to another in limited time of 120 seconds.";
                break;
        }
    }



    public void PlayLevel()
    {
        // Records in the shared GameManager that a level was started from this screen.
        GameManager.Instance.SessionStatus = 1;

        Load_Screen.SetActive(true);
        StartCoroutine(LevelStart());

    }

    IEnumerator LevelStart()
    {

        // Scene 3 is the level scene that LevelManager runs. It reads the CurrentLevel stored by
        // SetLevel.
        async = Application.LoadLevelAsync(3);
        Load_Screen.SetActive(true);
        // The coroutine resumes only after the load completes, so this screen remains while Update
        // reports progress.
        yield return async;

    }

    public void BackBtn()

    {
        // Scene 1 is also the target of the Escape handler in Update.
        Application.LoadLevel(1);
    }

    public void GameQuit()
    {
        Application.Quit();
    }
}

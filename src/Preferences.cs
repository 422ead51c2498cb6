using UnityEngine;

/// <summary>
/// A plain lazily created singleton like GameManager. Each value is read from and saved to
/// PlayerPrefs, so it lasts from one session to the next.
/// </summary>
public class Preferences
{
    private static Preferences instance = null;

    private Preferences()
    {

    }

    public static Preferences Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new Preferences();
            }
            return instance;
        }
    }

    // The highest unlocked level. The first level is always unlocked.
    public int Level
    {
        get { return PlayerPrefs.GetInt("Level", 1); }
        set { PlayerPrefs.SetInt("Level", value); }
    }

    public int Coins
    {
        get { return PlayerPrefs.GetInt("Coins", 0); }
        set { PlayerPrefs.SetInt("Coins", value); }
    }

    // Ads show while this is 0.
    public int RemoveAds
    {
        get { return PlayerPrefs.GetInt("RemoveAds", 0); }
        set { PlayerPrefs.SetInt("RemoveAds", value); }
    }
}

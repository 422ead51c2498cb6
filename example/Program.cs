using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

// Does the engine's part: loads the scenes, runs frames and presses what a player would, playing
// level 1 through, and prints what each step shows.
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.LoadLevel(0);
        // 101 frames of Host.Step, 0.02 seconds each, give 2.02 seconds of game time at timeScale
        // 1.
        Host.Frames(101);
        Console.WriteLine("Splash: signed in " + Social.localUser.authenticated);
        Object.FindObjectOfType<LeaderBoardScript>().OnNextScene();
        Console.WriteLine("Main menu, then the level list");
        Application.LoadLevel(2);
        Host.Frame();
        LevelSelect select = Object.FindObjectOfType<LevelSelect>();
        select.SetLevel(1);
        Console.WriteLine("Level 1: " + select.levelInstruction.text);
        select.PlayLevel();
        while (Application.loadedLevel != 3)
        {
            Host.Frame();
            Console.WriteLine("Loading: " + select.FillBar.value);
        }
        Host.Frame();

        LevelManager level = Object.FindObjectOfType<LevelManager>();
        CraneArmControl arm = level.PlayerMain.GetComponent<CraneArmControl>();
        arm.OnPointerDownRight();
        arm.OnPointerDownZForward();
        // Both buttons stay down for 100 frames, 2 seconds at timeScale 1, before they are
        // released.
        Host.Frames(100);
        arm.OnPointerUpRight();
        arm.OnPointerUpZForward();
        Console.WriteLine("Crane body turned to " + arm.body.eulerAngles + ", hook out at " + arm.hook.position);
        GameObject house = GameObject.FindGameObjectWithTag("Connect");
        Host.Touch(arm.hook.gameObject, house);
        Console.WriteLine("House hooked: " + (house.GetComponent<CharacterJoint>() != null));
        GameObject finish = Host.Find("finish point");
        // The house is moved onto the finish point by hand, since nothing simulates it being
        // carried there.
        house.transform.position = finish.transform.position;
        Host.Touch(house, finish);
        Host.Frames(101);

        Game_Dialogues ui = level.Game_Elements;
        Console.WriteLine("Timer: " + ui.Timer_txt.text);
        // Single throws unless exactly one of the three end panels is active.
        Console.WriteLine("Panel: " + new[] { ui.LevelComplete, ui.FinalComplete, ui.LevelFailed }.Single(p => p.activeSelf).name);
        Console.WriteLine("Stars: " + level.acheivedStars.Count(s => s.activeSelf) + ", coins: " + Preferences.Instance.Coins + ", unlocked level: " + Preferences.Instance.Level);
    }
}

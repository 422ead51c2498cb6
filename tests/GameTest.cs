using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine and a fresh game state: both are static.
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.Register();
        GameManager game = GameManager.Instance;
        game.GameStatus = null;
        game.CurrentLevel = 1;
        game.Vehicle = 0;
        game.forever = false;
        game.isButtonPressed = false;
    }

    protected static LevelManager Play(int level)
    {
        GameManager.Instance.CurrentLevel = level;
        Application.LoadLevel(3);
        Host.Frame();
        return Object.FindObjectOfType<LevelManager>();
    }

    // Hooks the house, sets it down on the finish point and waits for the result panel.
    protected static void Finish(LevelManager level)
    {
        GameObject house = GameObject.FindGameObjectWithTag("Connect");
        Host.Touch(level.PlayerMain.GetComponent<CraneArmControl>().hook.gameObject, house);
        Host.Touch(house, Host.Find("finish point"));
        Host.Frames(101);
    }
}

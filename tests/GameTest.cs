using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a fresh engine and a fresh game state: both are static.
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        GameManager game = GameManager.Instance;
        game.GameStatus = null;
        game.CurrentLevel = 1;
        game.Vehicle = 0;
        game.forever = false;
        game.isButtonPressed = false;
    }
}

/*
 * Loads the game's numbered scenes through Application.LoadLevel and runs them with Host frames:
 * scene 0 handles sign-in, scene 1 is where menu and back buttons lead, scene 2 lists the levels,
 * and scene 3 plays one. Level choice passes from the list to play through
 * GameManager.Instance.CurrentLevel, and progress and coins persist in Preferences.Instance across
 * plays. Each LevelManager indexes its per-level data from zero, so level n reads Levels[n - 1].
 * Winning and losing freeze Time.timeScale at 0, and later assertions rely on that.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

// The jobs that run through the example's scenes.
public class SceneTests : GameTest
{
    [Fact]
    public void LevelListLocksLaterLevelsShowsTheChosenOneAndLoadsThePlayScene()
    {
        Preferences.Instance.Level = 2;
        Application.LoadLevel(2);
        Host.Frame();
        LevelSelect select = Object.FindObjectOfType<LevelSelect>();
        // With two levels unlocked, only the first two of the ten buttons accept presses.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i < 2), select.LevelButtons.Select(b => b.interactable));

        select.SetLevel(3);
        Assert.Equal(3, GameManager.Instance.CurrentLevel);
        // Level 3 is shown by the image at index 2, because levels count from one and images from
        // zero.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => i == 2), select.levelImages.Select(image => image.activeSelf));
        Assert.Contains("200 seconds", select.levelInstruction.text);

        select.PlayLevel();
        // The load is not immediate: after three frames the list is still open, and on the fourth
        // the fill bar is full and the play scene is loaded.
        Host.Frames(3);
        Assert.Equal(2, Application.loadedLevel);
        Host.Frame();
        Assert.Equal(1, select.FillBar.value);
        Assert.Equal(3, Application.loadedLevel);

        Application.LoadLevel(2);
        Object.FindObjectOfType<LevelSelect>().BackBtn();
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void SignInComesTwoSecondsAfterStartWhenOnlineAndScoresNeedIt()
    {
        Application.LoadLevel(0);
        Host.Frames(101);
        // With the default reachability, no sign-in happens even after 101 frames.
        Assert.False(Social.localUser.authenticated);

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Application.LoadLevel(0);
        LeaderBoardScript board = Object.FindObjectOfType<LeaderBoardScript>();
        Host.Frames(100);
        board.OnAddScoreToLeaderBorad();
        // A score sent before sign-in is dropped rather than queued, so Scores stays empty.
        Assert.Empty(((PlayGamesPlatform)Social.Active).Scores);
        Host.Frame();
        Assert.True(Social.localUser.authenticated);
        board.OnAddScoreToLeaderBorad();
        // After sign-in, the same call records 100 under the board's leaderboard id.
        Assert.Equal(100, ((PlayGamesPlatform)Social.Active).Scores[board.leaderboard]);
        board.OnLogOut();
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void LevelStartPlacesCraneAndTruckPaintsTheTruckAndShowsTheTimerForTimedLevels()
    {
        string[] paints = new string[4];
        LevelManager level = null;
        for (int vehicle = 1; vehicle <= 4; vehicle++)
        {
            GameManager.Instance.Vehicle = vehicle;
            level = Play(2);
            // Each vehicle number picks one paint for both body and trailer. Vehicle 4 gives red
            // again, the same as vehicle 1.
            paints[vehicle - 1] = level.body.material.name + level.trailer.material.name;
        }
        Assert.Equal(new[] { "RedRed", "BlueBlue", "YellowYellow", "RedRed" }, paints);
        // Playing level 2 places the crane at Levels[1] and the truck at truckSpawnings[1].
        Assert.Equal(level.Levels[1].SpawnPoint.position, level.PlayerMain.transform.position);
        Assert.Equal(level.truckSpawnings[1].position, level.truckPlayer.transform.position);
        Assert.True(level.Levels[1].LevelObject.activeSelf);
        Assert.True(level.Game_Elements.Timer.activeSelf);

        Application.LoadLevel(3);
        // The flag is cleared after the load but before the first frame, so the start code reads
        // the changed value and keeps the timer hidden.
        Object.FindObjectOfType<LevelManager>().Levels[1].isTimeBased = false;
        Host.Frame();
        Assert.False(Object.FindObjectOfType<LevelManager>().Game_Elements.Timer.activeSelf);
    }

    [Fact]
    public void CountdownShowsMinutesAndSecondsTurnsRedAndFailsTheLevelAtZero()
    {
        LevelManager level = Play(1);
        Host.Frames(25);
        // The text is minutes and seconds, each with two digits.
        Assert.Equal("03:59", level.Game_Elements.Timer_txt.text);

        // Setting the remaining time directly jumps the countdown near its end. Thirty frames
        // later it reads 15 seconds, and from then on it is red with the countdown sound on.
        level.LevelTime = 16;
        Host.Frames(30);
        Assert.Equal("00:15", level.Game_Elements.Timer_txt.text);
        Assert.Equal(Color.red, level.Game_Elements.Timer_txt.color);
        Assert.True(level.SFX_Elements.CoundDownSFX.activeSelf);

        Host.Frames(770);
        Assert.Equal("Loose", GameManager.Instance.GameStatus);
        // The status is set to "Loose" before the failed panel appears, which takes another 80
        // frames.
        Assert.False(level.Game_Elements.LevelFailed.activeSelf);
        Host.Frames(80);
        Assert.Equal("00:00", level.Game_Elements.Timer_txt.text);
        Assert.True(level.Game_Elements.LevelFailed.activeSelf);
        Assert.Equal(0, Time.timeScale);

        // A house set down in the last second still completes the level.
        level = Play(1);
        // With one second left, the 101 frames of Finish still produce a completed level rather
        // than a failure.
        level.LevelTime = 1;
        Finish(level);
        Assert.True(level.Game_Elements.LevelComplete.activeSelf);
    }

    [Fact]
    public void HouseOnTheFinishCompletesTheLevelAndUnlocksOnlyTheNextOne()
    {
        // Unlocked level, played level, unlocked level after.
        foreach (int[] play in new[] { new[] { 2, 2, 3 }, new[] { 10, 10, 10 }, new[] { 5, 2, 5 } })
        {
            // Each row is the unlocked level, the level played, and the unlocked level expected
            // afterwards. Level 10 stays at 10 and replaying level 2 from 5 keeps 5, so only a win
            // on the newest level unlocks one more.
            Preferences.Instance.Level = play[0];
            LevelManager level = Play(play[1]);
            Finish(level);
            Assert.Equal(play[2], Preferences.Instance.Level);
            // The last level shows its own final panel instead of the normal one.
            Assert.Equal(play[1] == 10, level.Game_Elements.FinalComplete.activeSelf);
            Assert.Equal(play[1] != 10, level.Game_Elements.LevelComplete.activeSelf);
            Assert.Equal(0, Time.timeScale);
        }
        // The three wins add up to 5 coins.
        Assert.Equal(5, Preferences.Instance.Coins);

        // The house bounces on the finish before time freezes: one result, coins once.
        Play(1);
        Host.Touch(GameObject.FindGameObjectWithTag("Connect"), Host.Find("finish point"));
        Host.Touch(GameObject.FindGameObjectWithTag("Connect"), Host.Find("finish point"));
        Host.Frames(101);
        // Two contacts give a single award of 2 coins, from 5 to 7, not two awards.
        Assert.Equal(7, Preferences.Instance.Coins);
    }

    [Fact]
    public void TruckTurnsHalfADegreeAStepWhileLeftOrRightIsHeld()
    {
        LevelManager level = Play(1);
        level.OnPointerDownLeft();
        Host.Frames(10);
        // Ten held frames reach -5 degrees, which is 0.5 degrees a step. Four frames to the right
        // give back 2 degrees, to -3, and frames after release add nothing.
        Assert.Equal(-5.0f, level.truckPlayer.transform.eulerAngles.y, 3);
        level.OnPointerUpLeft();
        level.OnPointerDownRight();
        Host.Frames(4);
        level.OnPointerUpRight();
        Host.Frames(10);
        Assert.Equal(-3.0f, level.truckPlayer.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void StarsAndCoinsFollowTheElapsedTime()
    {
        // Time left when the house is set down, and the stars it earns against the 500 s reference.
        foreach (int[] band in new[] { new[] { 400, 3 }, new[] { 230, 2 }, new[] { 170, 1 } })
        {
            int coins = Preferences.Instance.Coins;
            LevelManager level = Play(1);
            // Against the 500-second reference, 400 seconds left means about 100 seconds used. The
            // coins gained equal the stars shown.
            level.LevelTime = band[0];
            Finish(level);
            Assert.Equal(band[1], level.acheivedStars.Count(star => star.activeSelf));
            Assert.Equal(coins + band[1], Preferences.Instance.Coins);
            Assert.True(level.Stars.activeSelf);
        }
    }

    [Fact]
    public void InstructionsPauseTimeAndAudioUntilHidden()
    {
        // Level 4 shows the text of Levels[3].
        LevelManager level = Play(4);
        level.ShowInstruction();
        Assert.Equal(level.Levels[3].Instruction, level.Game_Elements.InstructionText.text);
        Assert.True(level.Game_Elements.Instruction_Panel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);

        level.HideInstruction();
        Assert.False(level.Game_Elements.Instruction_Panel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);
    }

    [Fact]
    public void PauseShowsTheMainCameraAndResumeBringsTheCraneBackOnlyWithItsControls()
    {
        LevelManager level = Play(1);
        // Resume restores the crane only while its controls are active. The second half shows that
        // without them, the main camera stays on.
        level.craneControlls.SetActive(true);
        level.mainCamera.SetActive(false);
        level.PauseGame();
        Assert.False(level.PlayerMain.activeSelf);
        Assert.True(level.mainCamera.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.True(AudioListener.pause);
        level.ResumeGame();
        Assert.True(level.PlayerMain.activeSelf);
        Assert.False(level.mainCamera.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.False(AudioListener.pause);

        level.craneControlls.SetActive(false);
        level.PauseGame();
        level.ResumeGame();
        Assert.False(level.PlayerMain.activeSelf);
        Assert.True(level.mainCamera.activeSelf);
    }

    [Fact]
    public void RetryReplaysTheLevelNextPlaysTheFollowingOneAndMainMenuLoadsTheMenu()
    {
        LevelManager level = Play(1);
        level.Levels[0].LevelObject.SetActive(false);
        // Retry reloads the play scene with a new LevelManager, so changes made to the old level's
        // objects are gone.
        level.RetryLevel();
        Host.Frame();
        LevelManager retried = Object.FindObjectOfType<LevelManager>();
        Assert.NotSame(level, retried);
        Assert.True(retried.Levels[0].LevelObject.activeSelf);

        Finish(retried);
        // After a win, Next reloads the play scene for level 2, at Levels[1].
        retried.NextLevel();
        Host.Frame();
        LevelManager next = Object.FindObjectOfType<LevelManager>();
        Assert.Equal(3, Application.loadedLevel);
        Assert.Equal(next.Levels[1].SpawnPoint.position, next.PlayerMain.transform.position);
        Assert.True(next.Levels[1].LevelObject.activeSelf);

        next.MainMenu();
        Assert.Equal(1, Application.loadedLevel);
        LevelManager last = Play(10);
        // On level 10, Next does nothing: the scene isn't reloaded and the current level stays 10.
        last.NextLevel();
        Assert.Same(last, Object.FindObjectOfType<LevelManager>());
        Assert.Equal(10, GameManager.Instance.CurrentLevel);
    }

    [Fact]
    public void BackKeyOnAndroidShowsTheExitDialogInPlayAndLeavesTheLevelList()
    {
        Input.held.Add(KeyCode.Escape);
        // Escape held on a non-Android platform leaves the exit dialog closed.
        Assert.False(Play(1).Game_Elements.GameExit.activeSelf);

        Application.platform = RuntimePlatform.Android;
        Assert.True(Play(1).Game_Elements.GameExit.activeSelf);
        Application.LoadLevel(2);
        Host.Frame();
        // On Android, the back key in the level list loads scene 1 instead of opening a dialog.
        Assert.Equal(1, Application.loadedLevel);
    }
}

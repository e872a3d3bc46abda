using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// Leaves 0.1 s on the clock and runs 0.2 s, so the timer passes zero while the given coins are
    /// in hand.
    /// </summary>
    static GamePlay OutOfTime(int coins)
    {
        GamePlay game = Play.Level(coins: coins);
        timer.timeLeft = 0.1f;
        Engine.Run(0.2f);
        return game;
    }

    [Fact]
    public void StartsLevelFromLevelData()
    {
        GamePlay game = Play.Start(level: 6, car: 2);
        // With level 6 and car 2, the countdown shows 2 at 1.5 s, 1 at 2.5 s and GO! at 3.5 s. The
        // last second lets play begin before the checks.
        Engine.Run(1.5f);
        Assert.Equal("2", Play.Text("Count"));
        Engine.Run(1f);
        Assert.Equal("1", Play.Text("Count"));
        Engine.Run(1f);
        Assert.Equal("GO!", Play.Text("Count"));
        Engine.Run(1f);

        // Spawned copies keep the clone suffix in their names. Spawn points are children of
        // _EnemyPosition: child 1 for the car and child 9 for the first area. Of the areas, only
        // the first is active.
        Assert.Equal("Car2(Clone)", game.PlayerVehicle.name);
        Assert.NotNull(GameObject.Find("LevelProps2(Clone)"));
        Assert.Equal(game._EnemyPosition.transform.GetChild(1).position, game.PlayerVehicle.transform.position);
        Assert.Equal(3, game.EnemyContainer.transform.childCount);
        Assert.Equal(game._EnemyPosition.transform.GetChild(9).position, Play.Area(game, 0).transform.position);
        Assert.True(Play.Area(game, 0).activeSelf && !Play.Area(game, 1).activeSelf);
        Assert.True(game.PlayerVehicle.GetComponent<CarController>().enabled);
        Assert.True(Play.Shown(game, 1, 3, 8));
        // The texts read 150 coins, full life, three areas to park and the level number.
        Assert.Equal("150 100 % P : 3 LEVEL : 6", $"{Play.Text("coin_txt")} {Play.Text("P_txt")} {Play.Text("parking_txt")} {Play.Text("Distance_mesh")}");
        Assert.InRange(timer.timeLeft, 81f, 82f);
        Assert.Equal(new Vector3(0, 2.5f, 2.2f), game.arrow.transform.localPosition);
    }

    [Fact]
    public void ArrowPointsAtCurrentParkingArea()
    {
        GamePlay game = Play.Level();
        for (int i = 0; i < 2; i++)
        {
            Engine.Frame();
            // The arrow's forward axis, its rotation times Vector3.forward, must point at the
            // current area. Vector3 equality allows a gap of 1e-5. Parking area i moves the target
            // on to the next area.
            Vector3 toArea = (Play.Area(game, i).transform.position - game.arrow.transform.position).normalized;
            Assert.Equal(toArea, game.arrow.transform.rotation * Vector3.forward);
            Play.Park(game, i);
        }
    }

    [Fact]
    public void ParkingEveryAreaCompletesLevel()
    {
        GamePlay game = Play.Level();
        // A collider that is not the player does not count, so the count stays at 2.
        Play.Area(game, 0).SendMessage("OnTriggerEnter", Scenes.Make<BoxCollider>("Stranger"));
        Assert.Equal("P : 2", Play.Text("parking_txt"));

        Play.Park(game, 0);
        Assert.Equal("P : 1", Play.Text("parking_txt"));
        Assert.Equal(250, PlayerPrefs.GetInt("Coin"));
        Assert.False(Play.Area(game, 0).activeSelf);
        Assert.False(Play.Area(game, 0).GetComponent<bl_MiniMapItem>().iconShown);
        Assert.True(Play.Area(game, 1).activeSelf && Play.Area(game, 1).GetComponent<bl_MiniMapItem>().enabled);

        Play.Park(game, 1);
        // The cast binds before the multiply, so the time is truncated first. With 79.7 s left,
        // the score is 2000 + 1000 + 790 = 3790.
        int score = 2000 + 100 * 10 + (int)timer.timeLeft * 10;
        Assert.False(GamePlay.GameStart);
        Assert.True(Play.Shown(game, 0));
        Assert.Equal("LEVEL COMPLETE", Play.Text("LevelState/Title"));
        Assert.True(GameObject.Find("LevelState/Next") && !GameObject.Find("LevelState/Resume"));
        Assert.Equal("Score : " + score, Play.Text("score_txt"));
        Assert.Equal(score, PlayerPrefs.GetInt("TotalScore"));
        // Completing the level raises Car1Level to 1 and the coins from 250 to 450.
        Assert.Equal(1, PlayerPrefs.GetInt("Car1Level"));
        Assert.Equal(450, PlayerPrefs.GetInt("Coin"));
    }

    [Fact]
    public void LastLevelCompletesTheGame()
    {
        GamePlay game = Play.Start(level: 20);
        // Car1Level is set to 19 before the countdown ends. Level 20 has four areas, and finishing
        // it leaves Car1Level at 19.
        PlayerPrefs.SetInt("Car1Level", 19);
        Engine.Run(4.5f);
        for (int i = 0; i < 4; i++) Play.Park(game, i);
        Assert.Equal("ALL LEVELS COMPLETE", Play.Text("LevelState/Title"));
        Assert.Equal(19, PlayerPrefs.GetInt("Car1Level"));
    }

    [Fact]
    public void TimeOutOffersMoreTimeForCoins()
    {
        GamePlay game = OutOfTime(150);
        Assert.True(Play.Shown(game, 7));
        Assert.Equal(0f, Time.timeScale);

        // Taking extra time sets the clock to 30 s, costs 100 of the 150 coins, and brings back
        // panels 1, 3 and 8 with time running.
        game.getMoreTime();
        Assert.Equal(30f, timer.timeLeft);
        Assert.Equal(50, PlayerPrefs.GetInt("Coin"));
        Assert.True(Play.Shown(game, 1, 3, 8));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void TimeUpWithoutCoinsOrWhenDeclined()
    {
        GamePlay game = OutOfTime(150);
        game.cancelMoreTime();
        Assert.Equal("TIME UP", Play.Text("LevelState/Title"));

        // With only 50 coins no offer is made, and the TIME UP panel opens at once.
        game = OutOfTime(50);
        Assert.True(Play.Shown(game, 0));
        Assert.Equal("TIME UP", Play.Text("LevelState/Title"));
    }

    [Fact]
    public void TimerCallsOnceAtZeroAndCountsUpWhenSet()
    {
        GamePlay game = OutOfTime(150);
        // The panels and the time scale are restored by hand. Another half second must not reopen
        // the time-out panel, so zero is acted on only once.
        game.SetActiveItem(new[] { 1, 3, 8 });
        Time.timeScale = 1f;
        Engine.Run(0.5f);
        Assert.True(Play.Shown(game, 1, 3, 8));
        Assert.Equal("0", Play.Text("Timer"));

        // Switched to counting up, the timer goes from 0 to about 1 in one second.
        game.timeType = GamePlay.TimeType.timeIncrease;
        Engine.Run(1f);
        Assert.InRange(timer.timeLeft, 0.9f, 1.1f);
    }

    [Fact]
    public void CollisionCostsLifeAndCoinsThenOffersMoreLife()
    {
        GamePlay game = Play.Level(coins: 150);
        // Two hits at 5 take life to 85 % and coins from 150 to 130.
        Play.Hit(game, "collision", 5);
        Play.Hit(game, "collision", 5);
        Assert.Equal("85 %", Play.Text("P_txt"));
        Assert.Equal("130", Play.Text("coin_txt"));

        Engine.Run(1.1f);
        // The hit at 40 opens the more-life offer, panel 6, and stops time. Taking more life sets
        // life to 50 and leaves 10 coins.
        Play.Hit(game, "collision", 40);
        Assert.True(Play.Shown(game, 6));
        Assert.Equal(0f, Time.timeScale);
        game.getMoreLife();
        Assert.Equal(50, game.life);
        Assert.Equal(10, PlayerPrefs.GetInt("Coin"));
        Assert.True(Play.Shown(game, 1, 3, 8));
    }

    [Fact]
    public void LifeOutFailsLevelWithoutCoinsOrWhenDeclined()
    {
        GamePlay game = Play.Level(coins: 150);
        Play.Hit(game, "collision", 40);
        game.cancelMoreLife();
        Assert.Equal("LEVEL FAILED", Play.Text("LevelState/Title"));

        // With 50 coins there is no offer, and LEVEL FAILED shows at once.
        game = Play.Level(coins: 50);
        Play.Hit(game, "collision", 40);
        Assert.True(Play.Shown(game, 0));
        Assert.Equal("LEVEL FAILED", Play.Text("LevelState/Title"));
    }

    [Fact]
    public void PauseAndResumeByButton()
    {
        GamePlay game = Play.Level();
        game.Pause();
        Assert.True(Play.Shown(game, 0));
        Assert.Equal("PAUSED", Play.Text("LevelState/Title"));
        Assert.True(GameObject.Find("LevelState/Resume") && !GameObject.Find("LevelState/Next"));
        // Pausing stops both time and audio, and resuming restores both.
        Assert.True(Time.timeScale == 0 && AudioListener.pause);

        game.Resume();
        Assert.True(Play.Shown(game, 1, 3, 8));
        Assert.True(Time.timeScale == 1 && !AudioListener.pause);

        // Calling warning_cancel from warning panel 4 also returns to the play panels.
        game.SetActiveItem(new[] { 4 });
        game.warning_cancel();
        Assert.True(Play.Shown(game, 1, 3, 8));
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        GamePlay game = Play.Level();
        // Each press is followed by a frame, in which Escape toggles pause one way and then the
        // other.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Play.Shown(game, 0));
        Assert.Equal(0f, Time.timeScale);
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.True(Play.Shown(game, 1, 3, 8));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ButtonsAskForTheirScenes()
    {
        GamePlay game = Play.Level();
        // Next stores 2 as CurrentLevel before loading GamePlay. Level and Menu store UINumber 2
        // and 0 before loading the main menu, and Quit_app goes to level selection.
        Assert.Contains("LoadLevel: GamePlay", Play.Log(game.Next));
        Assert.Equal(2, PlayerPrefs.GetInt("CurrentLevel"));
        Assert.Contains("LoadLevel: GamePlay", Play.Log(game.Retry));
        Assert.Contains("LoadLevel: MainMenu", Play.Log(game.Level));
        Assert.Equal(2, PlayerPrefs.GetInt("UINumber"));
        Assert.Contains("LoadLevel: MainMenu", Play.Log(game.Menu));
        Assert.Equal(0, PlayerPrefs.GetInt("UINumber"));
        Assert.Contains("LoadLevel: LevelSelection", Play.Log(game.Quit_app));
    }

    [Fact]
    public void TutorialOnFirstLevel()
    {
        // A uiCheck of 0 lets the tutorial appear. With Controller at 1, panel 5 and the first
        // tutorial page show after the countdown, and hiding them stores UIcheck as 1.
        GamePlay game = Play.Start(uiCheck: 0);
        PlayerPrefs.SetInt("Controller", 1);
        Engine.Run(4.5f);
        Assert.True(Play.Shown(game, 1, 3, 5, 8));
        Assert.True(game.tut[0].activeSelf && !game.tut[1].activeSelf);

        game.hideTutorial();
        Assert.True(Play.Shown(game, 1, 3, 8));
        Assert.Equal(1, PlayerPrefs.GetInt("UIcheck"));

        PlayerPrefs.SetInt("Controller", 0);
        // With Controller at 0, the other tutorial page is chosen.
        game.tutorial();
        Assert.True(game.tut[1].activeSelf && !game.tut[0].activeSelf);
    }

    [Fact]
    public void MiniMapToggles()
    {
        GamePlay game = Play.Level();
        // Each call flips the minimap, and the button text between - and +.
        game.hideMiniMap();
        Assert.False(game.MiniMap.activeSelf);
        Assert.Equal("+", Play.Text("MiniMapButton"));
        game.hideMiniMap();
        Assert.True(game.MiniMap.activeSelf);
        Assert.Equal("-", Play.Text("MiniMapButton"));
    }

    [Fact]
    public void ResetPositionGoesToCheckpointElseStart()
    {
        GamePlay game = Play.Level();
        Transform car = game.PlayerVehicle.transform;
        car.position = new Vector3(30, 0, 30);
        // With no checkpoint reached, the car goes back to spawn point 0. After a checkpoint, it
        // goes to where the car was when it entered.
        game.resetPostion();
        Assert.Equal(game._EnemyPosition.transform.GetChild(0).position, car.position);

        car.position = new Vector3(7, 0, 3);
        game.PlayerVehicle.SendMessage("OnTriggerEnter", Scenes.Make("Checkpoint", null, "lastPosition").AddComponent<BoxCollider>());
        car.position = new Vector3(30, 0, 30);
        game.resetPostion();
        Assert.Equal(new Vector3(7, 0, 3), car.position);
    }

    [Fact]
    public void CoinPopupShowsAmountAndGoes()
    {
        GamePlay game = Play.Level(coins: 20);
        // A negative amount shows as " -20" with a leading space and the coinDown clip, and a
        // positive one as "+ 10". The popup is gone by 3.1 s.
        game.coinCollect(-20);
        GameObject popup = GameObject.Find("Canvas/CoinPopup(Clone)");
        Assert.Equal(" -20", Play.Text("CoinPopup(Clone)/Amount"));
        Assert.Equal("coinDown", popup.GetComponent<AudioSource>().clip.name);
        Engine.Run(3.1f);
        Assert.False(popup);

        // With no coins left, a further -20 is refused with a log line and no popup.
        Assert.Contains("Can't update Coin", Play.Log(() => game.coinCollect(-20)));
        Assert.Null(GameObject.Find("CoinPopup(Clone)"));
        game.coinCollect(10);
        Assert.Equal("+ 10", Play.Text("CoinPopup(Clone)/Amount"));
        Assert.True(GameObject.Find("CoinPopup(Clone)").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void ScorePanelCyclesScoreTimeAndCoins()
    {
        GamePlay game = Play.Level();
        Play.Park(game, 0);
        Play.Park(game, 1);
        string score = Play.Text("score_txt");
        // After completion, the panel shows the score, then the time left at 1.5 s, then the 200
        // coins earned at 2.5 s, and the score again at 3.5 s: a one-second cycle.
        Engine.Run(0.5f);
        Assert.StartsWith("Score : ", score);
        Engine.Run(1f);
        Assert.Equal("Time : " + (int)timer.timeLeft, Play.Text("score_txt"));
        Engine.Run(1f);
        Assert.Equal("Coin : 200", Play.Text("score_txt"));
        Engine.Run(1f);
        Assert.Equal(score, Play.Text("score_txt"));
    }

    [Fact]
    public void CheckPositionMovesParkingArea()
    {
        GamePlay game = Play.Level();
        // Started by hand, checkPostion moves the second area to spawn 0 after about five seconds,
        // and to spawn 1 five seconds later.
        game.StartCoroutine(game.checkPostion());
        Engine.Run(5.1f);
        Assert.Equal(game._EnemyPosition.transform.GetChild(0).position, Play.Area(game, 1).transform.position);
        Engine.Run(5f);
        Assert.Equal(game._EnemyPosition.transform.GetChild(1).position, Play.Area(game, 1).transform.position);
    }

    [Fact]
    public void DeleteUnusedItemKeepsOnlyTheChosen()
    {
        GamePlay game = Play.Level();
        GameObject[] items = { Scenes.Make("A"), Scenes.Make("B"), Scenes.Make("C") };
        // Index 1 is kept and the others are destroyed, which the bool conversion reads as false.
        game.DeleteUnusedItem(items, 1);
        Assert.True(!items[0] && items[1] && !items[2]);
    }

    [Fact]
    public void HouseAdOpensStorePageOfPickedAd()
    {
        GamePlay game = Play.Level();
        game.Pause();
        // One frame after pausing, a house ad numbered 0 to 7 is picked. Each number opens its own
        // https page with a single log line, so the loop gathers eight distinct pages.
        Engine.Frame();
        Assert.True(RandomAd.AdLoaded);
        Assert.InRange(RandomAd.AdNumber, 0, 7);

        var pages = new System.Collections.Generic.HashSet<string>();
        for (RandomAd.AdNumber = 0; RandomAd.AdNumber < 8; RandomAd.AdNumber++)
        {
            string log = Play.Log(game.AD1);
            Assert.StartsWith("OpenURL: https://", log);
            Assert.Single(log.Trim().Split('\n'));
            pages.Add(log);
        }
        Assert.Equal(8, pages.Count);
    }

    [Fact]
    public void InterstitialRequestedAndFailedLoadLogged()
    {
        GamePlay game = null;
        // Play.Log wraps the level setup, so the interstitial request and its failed load are
        // logged there. Pausing afterwards logs no interstitial being shown.
        string log = Play.Log(() => game = Play.Level());
        Assert.Contains("Interstitial requested", log);
        Assert.Contains("Interstitial failed to load: No ad service reachable", log);
        Assert.DoesNotContain("Interstitial shown", Play.Log(game.Pause));
    }
}

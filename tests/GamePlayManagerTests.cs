using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Plays the example's gameplay scene with the engine stand-in's frames, as the start does.</summary>
public class GamePlayManagerTests {
    static GamePlayManager Play(int level, int texture = 0) {
        // Cleared so a GameOver left by an earlier test cannot satisfy AssertFailed or the
        // LevelComplete check.
        PlayerPrefs.SetString("GameOver", "");
        return Program.Open(level, texture);
    }

    /// <summary>The lines the ad network stand-in printed while the action ran.</summary>
    static string[] AdCalls(Action action) {
        var before = Console.Out;
        var printed = new StringWriter();
        // The captured lines are compared in full, so any other standard-output line printed
        // during the action would fail the assertions; Debug.Log goes to standard error and is not
        // captured.
        Console.SetOut(printed);
        try {
            action();
        } finally {
            // Restored in finally so an assertion thrown inside the action does not leave later
            // output captured.
            Console.SetOut(before);
        }
        return printed.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    static GamePlayManager EmptyBar(bool videoLoaded) {
        var manager = Play(1);
        if (videoLoaded) {
            // Reports the rewarded video as loaded, as the ad network's callback would, so an
            // empty bar offers the video instead of failing at once.
            manager.RewardedVideoLoad(MoPubAds._HeyZappVideoRewardId);
        }
        // Continue starts time and FuelBarValueTrue turns draining on; no frame runs here, so the
        // caller's next frame is the first to see the all but empty bar.
        manager.playBtnContinueOnCliCk();
        manager.FuelBarValueTrue();
        manager.redHealthBar.transform.localScale = new Vector3(0.0001f, 1, 1);
        return manager;
    }

    static void AssertFailed(string loaded) {
        Assert.Equal("GameOverScene", loaded);
        Assert.Equal("GameFail", PlayerPrefs.GetString("GameOver"));
    }

    /// <summary>
    /// Columns: level, its coin target, the stunt whose hint shows first, and the level's stunt
    /// numbers expected on the goal panel.
    /// </summary>
    [Theory]
    [InlineData(1, 22, 1, "1 6 8")]
    [InlineData(2, 13, 2, "2 3 5")]
    [InlineData(3, 15, 4, "4 7 8")]
    [InlineData(4, 12, 3, "3 5")]
    [InlineData(5, 20, 1, "1 4 6 8")]
    [InlineData(6, 15, 2, "2 3 4 5")]
    [InlineData(7, 20, 7, "7 9 8")]
    [InlineData(8, 19, 1, "1 4 5 3")]
    [InlineData(9, 22, 6, "6 7 8 9")]
    [InlineData(10, 22, 1, "1 2 3 4 5 8 9")]
    public void LevelStartShowsTheObjectiveWithTimeFrozen(int level, int coins, int firstHint, string stunts) {
        GamePlayManager manager = null;
        // Texture 1 is chosen so the last assertion can tell it from the default car texture 0.
        var ads = AdCalls(() => manager = Play(level, 1));
        // Order matters: the reward video is set up and requested, then the banner hidden and the
        // end-of-level interstitial loaded, all within Awake and the first frame.
        Assert.Equal(new[] { "ad network: initializeRewardVideo rewarded-video", "ad network: requestRewardVideo rewarded-video",
            "ad network: hideBanner", "ad network: loadAd interstitial-on-gameplay-end" }, ads);
        Assert.True(manager.gameObjectiveDialog.activeSelf);
        Assert.Equal($"Collect {coins} Coins & Complete All Stunts", manager.coinTextonObjectiveDialog.text);
        Assert.Equal("Coins: 0", manager.coinCollectionText.text);
        Assert.Equal(new[] { $"stunt{firstHint}Image" }, Program.Hints(manager));
        // The expected names are sorted, so the goal slots must hold the sprites in name order
        // whatever order the column lists them in, as level 7's "7 9 8" shows.
        Assert.Equal(stunts.Split(' ').Select(n => $"stunt{n}ObjeciveImage").OrderBy(name => name), Program.Goals(manager));
        // The objective dialog keeps time frozen until Continue.
        Assert.Equal(0f, Time.timeScale);
        Assert.Same(manager.mainTexture[1], manager.carBodyrender.material.mainTexture);
    }

    [Fact]
    public void RemovedAdsAreNeitherLoadedNorShown() {
        // RemoveAds is set only for this test; finally puts it back to 0 so later tests expect ads
        // again.
        PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
        try {
            var ads = AdCalls(() => {
                Play(1).restartBtnOnClick();
                Assert.Equal("GamePlayScene", Application.RunFrame());
                Play(1).mainMenuBtnOnClick();
                Assert.Equal("MainMenuScene", Application.RunFrame());
            });
            var rewardedVideo = new[] { "ad network: initializeRewardVideo rewarded-video", "ad network: requestRewardVideo rewarded-video" };
            // Each of the two Opens sets up the reward video, but neither hides the banner or
            // loads the interstitial, and neither restart nor main menu shows it.
            Assert.Equal(rewardedVideo.Concat(rewardedVideo), ads);
        } finally {
            PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 0);
        }
    }

    [Fact]
    public void ContinueClosesTheObjectiveAndTimeRuns() {
        var manager = Play(1);
        manager.playBtnContinueOnCliCk();
        Application.RunFrame();
        Assert.False(manager.gameObjectiveDialog.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void HelpShowsTheObjectiveWithOkAndOkClosesIt() {
        var manager = Play(1);
        manager.playBtnContinueOnCliCk();
        // Help after Continue shows the same dialog with OK in place of Continue and freezes time
        // again.
        manager.helpBtnOnClick();
        Application.RunFrame();
        Assert.True(manager.gameObjectiveDialog.activeSelf && manager.okBtn.activeSelf);
        Assert.False(manager.playContinueBtn.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        manager.OkBtnOnClickToHideHelpDialgue();
        Application.RunFrame();
        Assert.False(manager.gameObjectiveDialog.activeSelf || manager.okBtn.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void PauseFreezesTimeAndResumeRunsIt() {
        var manager = Play(1);
        manager.puaseBtnOnClick();
        Application.RunFrame();
        Assert.True(manager.pauseGameDialogueBg.activeSelf);
        Assert.Equal(0f, Time.timeScale);
        manager.resumeBtnOnClick();
        Application.RunFrame();
        Assert.False(manager.pauseGameDialogueBg.activeSelf);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void RestartLoadsTheLevelAgainAndShowsTheInterstitial() {
        var manager = Play(1);
        // The interstitial is asked for during the click itself, while the load waits for the end
        // of the next frame.
        var ads = AdCalls(() => manager.restartBtnOnClick());
        Assert.Equal(new[] { "ad network: showAd interstitial-on-gameplay-end" }, ads);
        Assert.Equal("GamePlayScene", Application.RunFrame());
    }

    [Fact]
    public void MainMenuLoadsTheMenuAndShowsTheInterstitial() {
        var manager = Play(1);
        var ads = AdCalls(() => manager.mainMenuBtnOnClick());
        Assert.Equal(new[] { "ad network: showAd interstitial-on-gameplay-end" }, ads);
        Assert.Equal("MainMenuScene", Application.RunFrame());
    }

    [Theory]
    [InlineData(1), InlineData(2), InlineData(3), InlineData(4), InlineData(5), InlineData(6), InlineData(7), InlineData(8), InlineData(9), InlineData(10)]
    public void TheLevelsCoinTargetCompletesIt(int level) {
        var manager = Play(level);
        manager.playBtnContinueOnCliCk();
        // One coin short of the level's coinsCount entry completes nothing; one more and the next
        // frame loads game over with LevelComplete.
        manager.coinScore = manager.coinsCount[level - 1] - 1;
        Assert.Null(Application.RunFrame());
        manager.coinScore++;
        Assert.Equal("GameOverScene", Application.RunFrame());
        Assert.Equal("LevelComplete", PlayerPrefs.GetString("GameOver"));
    }

    [Fact]
    public void StuntTargetsMoveTheHintsAlongAndMarkTheStuntsDone() {
        // Pairs of a level 10 stunt number and its target count, in hint order: stunt 1 needs 6
        // passes, stunt 2 needs 3, and so on to stunt 9.
        var steps = new[] { (1, 6), (2, 3), (3, 3), (4, 1), (5, 3), (8, 3), (9, 3) };
        var manager = Play(10);
        try {
            for (int step = 0; step < steps.Length; step++) {
                var counter = typeof(TriggerCheck).GetField($"level10stunt{steps[step].Item1}");
                counter.SetValue(null, steps[step].Item2 - 1);
                Application.RunFrame();
                Assert.Equal(new[] { $"stunt{steps[step].Item1}Image" }, Program.Hints(manager));
                counter.SetValue(null, steps[step].Item2);
                Application.RunFrame();
                Assert.Equal(step + 1 < steps.Length ? new[] { $"stunt{steps[step + 1].Item1}Image" } : new string[0], Program.Hints(manager));
                // Each reached target turns on the next levelNo child, 1 for the first stunt and
                // so on, but after the seventh stunt the list stays at 1 to 6, as Math.Min(step +
                // 1, 6) gives.
                Assert.Equal(Enumerable.Range(1, Math.Min(step + 1, 6)), Program.StuntsDone(manager));
            }
        } finally {
            // The counters are static, so they are zeroed for every later test.
            typeof(TriggerCheck).GetFields(BindingFlags.Public | BindingFlags.Static).ToList().ForEach(counter => counter.SetValue(null, 0));
        }
    }

    [Theory]
    [InlineData(1, 0.05f)]
    [InlineData(3, 0.04f)]
    [InlineData(6, 0.03f)]
    public void FuelDrainsAtTheLevelsRateWhileOnAndTimeRuns(int level, float speed) {
        var manager = Play(level);
        // Draining is on, but the objective dialog has time frozen, so a second of frames leaves
        // the bar full.
        manager.FuelBarValueTrue();
        Program.Wait(1);
        Assert.Equal(1f, manager.redHealthBar.transform.localScale.x);
        manager.playBtnContinueOnCliCk();
        Program.Wait(1);
        // One running second takes 0.2 times the level's rate off the bar: level 1 at 0.05 ends at
        // 0.99, checked to five decimal places.
        Assert.Equal(1 - 0.2f * speed, manager.redHealthBar.transform.localScale.x, 5);
        manager.FuelBarValueFalse();
        // With draining off the bar holds its value while time runs.
        Program.Wait(1);
        Assert.Equal(1 - 0.2f * speed, manager.redHealthBar.transform.localScale.x, 5);
    }

    [Fact]
    public void AnEmptyBarWithNoVideoLoadedFailsTheLevel() {
        EmptyBar(false);
        // With no video loaded, the first frame that sees the empty bar fails the level.
        AssertFailed(Application.RunFrame());
    }

    [Fact]
    public void AnEmptyBarOffersTheVideoAndFailsWhenTheCountdownEnds() {
        var manager = EmptyBar(true);
        // This frame sees the empty bar and opens the video offer instead of failing.
        Application.RunFrame();
        Assert.True(manager.rewardedVideoDialog.activeSelf);
        Program.Wait(1.1f);
        // After 1.1 s of running time the countdown shows 5, and one second later 4.
        Assert.Equal("5", manager.rewardedVideoTime.text);
        // One countdown runs, not one more for every fixed step that the bar stays empty.
        Assert.Single((IEnumerable)typeof(MonoBehaviour).GetField("routines", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(manager));
        Program.Wait(1);
        Assert.Equal("4", manager.rewardedVideoTime.text);
        // At 4.8 s from the offer no load has come; within 0.4 s more the countdown ends and fails
        // the level.
        Assert.Null(Program.Wait(2.7f));
        AssertFailed(Program.Wait(0.4f));
    }

    [Fact]
    public void WatchingTheVideoRefillsTheBarOnceOnly() {
        var manager = EmptyBar(true);
        Application.RunFrame();
        // The watch click asks for the video; the dialog closes and the bar refills at once, with
        // no frame run.
        var ads = AdCalls(() => manager.watchVideoOnbtnClick());
        Assert.Equal(new[] { "ad network: showRewardVideo rewarded-video" }, ads);
        Assert.False(manager.rewardedVideoDialog.activeSelf);
        Assert.Equal(1f, manager.redHealthBar.transform.localScale.x);
        // Six seconds outlasts the countdown that failed the previous test, so that countdown has
        // been stopped.
        Assert.Null(Program.Wait(6));
        // Emptying the bar again fails in the first frame: the video is not offered a second time.
        manager.redHealthBar.transform.localScale = new Vector3(0.0001f, 1, 1);
        AssertFailed(Application.RunFrame());
    }

    [Fact]
    public void ACompletedVideoClosesTheOfferAndFillsTheBar() {
        var manager = EmptyBar(true);
        Application.RunFrame();
        // The ad network's completion callback closes the offer and refills the bar without the
        // watch button.
        manager.RewardedVideoCompleted();
        Assert.False(manager.rewardedVideoDialog.activeSelf);
        Assert.Equal(1f, manager.redHealthBar.transform.localScale.x);
    }
}

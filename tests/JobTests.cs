/*
 * Plays the game end to end through the host: each test loads a scene, feeds it the same text
 * commands the host reads (wait, tap, click, key escape), and then checks positions, scales and
 * active flags together with the lines the game printed, such as sounds, texts, scene loads, ad
 * and social calls. Waits are in game seconds, so two waits close together bracket the moment an
 * event must happen. WaitFor runs the game until its condition holds, for events whose time is not
 * fixed.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, played through the host's scenes and commands.
/// </summary>
public class JobTests : Round {

	[Fact]
	public void StartUpCachesAnAdSignsInAndLoadsTheGameSceneAfterHalfASecond() {
		Load("FirstScene");
		Do("wait 0.45");
		var printed = Printed();
		Assert.Contains("ad cacheInterstitial HomeScreen", printed);
		Assert.Contains("social authenticate", printed);
		// The move to GameScene must fall between 0.45 and 0.55 seconds after the first scene
		// starts.
		Assert.DoesNotContain("scene GameScene", printed);
		Do("wait 0.1");
		Assert.Contains("scene GameScene", Printed());
		Assert.NotNull(GameObject.Find("ScriptObject"));
	}

	[Fact]
	public void MenuPopsInWithTheBestScoreAndTheMuteButtonsThatFitTheVolume() {
		Load("GameScene");
		Do("wait 1.5");
		Assert.Equal(1f, Find("PlayButton").transform.localScale.x, 3);
		Assert.False(Find("BestScoreHolder").activeSelf);
		Assert.True(Find("MuteOnButton").activeSelf);
		Assert.False(Find("MuteOffButton").activeSelf);

		// The best score and volume are set before the second load, so the new menu reads them as
		// it starts.
		PlayerPrefs.SetInt("BestScore", 12);
		AudioListener.volume = 0f;
		Load("GameScene");
		Do("wait 1.5");
		Assert.Contains("text BestScoreLabel: BEST SCORE 12", Printed());
		Assert.True(Find("BestScoreHolder").activeSelf);
		Assert.False(Find("MuteOnButton").activeSelf);
		Assert.True(Find("MuteOffButton").activeSelf);
	}

	[Fact]
	public void PlayRunsTheCountdownThenTheRound() {
		Load("GameScene");
		Do("wait 1");
		// Moving the foot far to the side keeps it from reaching the bird while the test waits
		// through the countdown.
		Place("RhinoFoot", -100f, 4.5f);
		Do("click PlayButton", "wait 3.5");
		Assert.Contains("sound StartGameSFX", Printed());
		// After 3.5 seconds the countdown is still running; by 7.5 the round has started.
		Assert.False(Script<GameSceneScript>("ScriptObject").isGameStarted);
		Do("wait 4");
		var printed = Printed();
		Assert.Contains("sound PadumTssSFX", printed);
		Assert.Contains("text LevelLabel: LEVEL 1", printed);
		Assert.Contains("text TimeCounter: 1", printed);
		// The grounded bird rests at -2.75, half a unit above the floor's top at -3.
		Assert.Equal(-2.75f, Find("Bird").transform.position.y, 3);
		Assert.True(Script<RageBarScript>("RageBar").isStaminaReady);
		Assert.Equal(1f, Find("TapHereHint").transform.localScale.x, 3);
	}

	[Fact]
	public void TapsHopTheBirdTowardThemButNotFromTheTopOrWhileStaminaRefills() {
		StartRound();
		var bird = Find("Bird").transform;
		// Taps are screen points: x 900 lies right of the bird and x 100 left of it, while a tap
		// at y 1850 falls near the top, where the bird does not hop.
		Do("tap 900 600", "wait 1");
		Assert.True(bird.position.x > 1f);
		float x = bird.position.x;
		Do("tap 100 600", "wait 1");
		Assert.True(bird.position.x < x - 1f);
		x = bird.position.x;
		Do("tap 900 1850", "wait 1");
		Assert.Equal(x, bird.position.x);
		// Emptying the stamina makes the next tap do nothing.
		Script<RageBarScript>("RageBar").ResetStaminaGauge(2f);
		Do("tap 900 600", "wait 1");
		Assert.Equal(x, bird.position.x);
	}

	[Fact]
	public void AFullGaugeLevelsUpAndCoconutsFallFromLevelTwo() {
		StartRound();
		// The gauge fills and the level rises between 6.9 and 7.1 seconds into the round, and no
		// coconut falls at level 1.
		Do("wait 6.9");
		Assert.DoesNotContain("sound Level_up_SFX", Printed());
		Do("wait 0.2");
		Assert.Contains("sound Level_up_SFX", Printed());
		Assert.Equal(1f, Script<tk2dClippedSprite>("RageGauge").ClipRect.width);
		Assert.Null(GameObject.Find("Coconut(Clone)"));
		WaitFor(() => Script<GameSceneScript>("ScriptObject").CurrentLevel == 2);
		var printed = Printed();
		Assert.Contains("text LevelLabel: LEVEL 2", printed);
		WaitFor(() => GameObject.Find("Coconut(Clone)") != null);
	}

	[Fact]
	public void ACoconutOnTheBirdKnocksItOutAndOneOnTheFloorIsCleanedUp() {
		StartRound();
		// Forcing level 2 lets coconuts start falling without the seven-second wait.
		Script<GameSceneScript>("ScriptObject").CurrentLevel = 2;
		WaitFor(() => GameObject.Find("Coconut(Clone)") != null);
		var coconut = Find("Coconut(Clone)");
		var sign = (GameObject)Field(coconut.GetComponent<CoconutScript>(), "warningSign");
		// At x 3 the coconut misses the bird at x 0 and lands on the floor; the 0.1 second wait
		// lets the coconut make its shadow before it is read.
		coconut.transform.position = new Vector2(3f, 10f);
		Do("wait 0.1");
		var shadow = (GameObject)Field(coconut.GetComponent<CoconutScript>(), "cocoShadow");
		WaitFor(() => !coconut);
		Assert.Contains("sound Coco_hit_floor_SFX", Printed());
		Do("wait 0.5");
		Assert.False(sign);
		Assert.False(shadow);

		WaitFor(() => GameObject.Find("Coconut(Clone)") != null);
		// Placed over the bird, the next coconut knocks it out; it stays out for about two
		// seconds, still out at 1.9 and awake at 2.1.
		Place("Coconut(Clone)", 0f, 10f);
		WaitFor(() => !Script<RageBarScript>("RageBar").isStaminaReady);
		Assert.Contains("play Bird: pass_out", Printed());
		Assert.True(Find("ZZZ").activeSelf);
		Do("wait 1.9");
		Assert.False(Script<RageBarScript>("RageBar").isStaminaReady);
		Assert.True(Find("ZZZ").activeSelf);
		Do("wait 0.2");
		Assert.True(Script<RageBarScript>("RageBar").isStaminaReady);
		Assert.False(Find("ZZZ").activeSelf);
		Assert.Contains("play Bird: side_idle", Printed());
	}

	[Fact]
	public void TheFootKillsABirdUnderItsLandingAndLaterOnlyKnocksItAway() {
		StartRound();
		var foot = Script<FootScript>("RhinoFoot");
		var bird = Script<BirdScript>("Bird");
		// With ReadyToMove off, the foot stays where the test puts it until it is let go.
		foot.ReadyToMove = false;
		Place("RhinoFoot", 0f, 4.5f);
		Engine.Frame();
		// One frame with the foot above the bird is enough to tint the bird's sprite, its red
		// channel at 0.7.
		Assert.Equal(0.7f, bird.GetComponent<tk2dBaseSprite>().color.r, 3);
		// At x 4 the bird is outside the foot's columns, x -1 to 1, so the landing only shakes the
		// camera.
		Place("Bird", 4f, -2.75f);
		WaitFor(() => foot.transform.position.y == 0.75f);
		Assert.NotEqual(0f, Find("MAIN_Camera").transform.position.x);
		// A shake started while this one runs still puts the camera back where it was.
		Script<PerlinShake>("MAIN_Camera").PlayShake();
		Do("wait 0.15");
		Assert.Contains("play DustParticle(Clone): idle", Printed());
		// A bird at 1.2 touches the foot after its landing and is pushed one unit away, to 2.2,
		// without dying.
		Place("Bird", 1.2f, -2.75f);
		Do("wait 0.3");
		Assert.False(bird.isDead);
		Assert.Equal(2.2f, bird.transform.position.x, 2);

		WaitFor(() => foot.ReadyToMove);
		Assert.Equal(0f, Find("MAIN_Camera").transform.position.x);
		foot.ReadyToMove = false;
		// A foot landing over the bird's column at 2.2 kills it.
		Place("RhinoFoot", 2.2f, 4.5f);
		WaitFor(() => bird.isDead);
		Assert.Contains("play Bird: dead", Printed());
	}

	[Fact]
	public void GameOverShowsTheScoreAndKeepsOnlyANewRecord() {
		StartRound();
		// The first game over at score 3 sets a record: it is saved, reported to the leaderboard
		// and shown with the trophy.
		WaitFor(() => Script<RageBarScript>("RageBar").FinalScore == 3);
		Stomp();
		Do("wait 4");
		var printed = Printed();
		Assert.Contains("sound GameOverSFX", printed);
		Assert.Contains("text YourScoreLabel: YOUR SCORE 3", printed);
		Assert.Contains("social report 3 rs_main_leaderboard", printed);
		Assert.Contains("text SummaryBestLabel: NEW RECORD", printed);
		Assert.Equal(-1.45f, Find("SummaryPanel").transform.position.y, 3);
		Assert.Equal(3, PlayerPrefs.GetInt("BestScore"));
		Assert.True(Find("Trophy").activeSelf);
		Assert.Contains("sound Best_score_SFX", printed);

		// A second round with an equal score is not a new record: no report, no trophy, and the
		// label shows the stored best.
		StartRound();
		WaitFor(() => Script<RageBarScript>("RageBar").FinalScore == 3);
		Stomp();
		Do("wait 4");
		printed = Printed();
		Assert.Contains("text SummaryBestLabel: BEST SCORE 3", printed);
		Assert.DoesNotContain("social report", printed);
		Assert.DoesNotContain("NEW RECORD", printed);
		Assert.False(Find("Trophy").activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndResumeStartsItAgain() {
		StartRound();
		// While paused, the score and gauge stay frozen for three seconds of waiting; after resume
		// both grow again.
		Do("wait 1", "click PauseButton", "wait 0.5");
		Assert.Equal(0f, Find("PausePanel").transform.position.y);
		int score = Script<RageBarScript>("RageBar").FinalScore;
		float gauge = Script<tk2dClippedSprite>("RageGauge").ClipRect.width;
		Do("wait 3");
		Assert.Equal(score, Script<RageBarScript>("RageBar").FinalScore);
		Assert.Equal(gauge, Script<tk2dClippedSprite>("RageGauge").ClipRect.width);
		Do("click ResumeButton", "wait 2");
		Assert.True(Script<RageBarScript>("RageBar").FinalScore > score);
		Assert.True(Script<tk2dClippedSprite>("RageGauge").ClipRect.width > gauge);
		Assert.Equal(30f, Find("PausePanel").transform.position.y);
	}

	[Fact]
	public void ResetFromThePausePanelOrTheSummaryLoadsTheGameSceneAgain() {
		StartRound();
		// The reset button sends QuitBtnPress to ScriptObject; the two GameScene loads are the
		// round's own and the reload.
		Do("click PauseButton", "wait 0.5", "click PauseResetButton", "wait 2");
		Assert.Equal(2, Regex.Matches(Printed(), "scene GameScene").Count);
		Assert.False(Script<GameSceneScript>("ScriptObject").isGameStarted);

		StartRound();
		WaitFor(() => Script<RageBarScript>("RageBar").FinalScore == 2);
		Stomp();
		Do("wait 4", "click ResetButton", "wait 2");
		var printed = Printed();
		Assert.Equal(2, Regex.Matches(printed, "scene GameScene").Count);
		// The reloaded menu shows the score of 2 that the summary saved as the best.
		Assert.Contains("text BestScoreLabel: BEST SCORE 2", printed);
	}

	[Fact]
	public void MuteButtonsOnTheMenuAndThePausePanelSilenceAndRestoreTheSound() {
		Load("GameScene");
		// Muting sets AudioListener.volume to 0 and unmuting sets it to 1, and each pair shows
		// only the button that fits; the pause panel's pair does the same.
		Do("wait 1", "click MuteOnButton");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Find("MuteOffButton").activeSelf);
		Assert.False(Find("MuteOnButton").activeSelf);
		Do("click MuteOffButton");
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Find("MuteOnButton").activeSelf);

		StartRound();
		Do("click PauseButton", "wait 0.5", "click PauseMuteOnButton");
		Assert.Equal(0f, AudioListener.volume);
		Assert.True(Find("PauseMuteOffButton").activeSelf);
		Assert.False(Find("PauseMuteOnButton").activeSelf);
		Do("click PauseMuteOffButton");
		Assert.Equal(1f, AudioListener.volume);
		Assert.True(Find("PauseMuteOnButton").activeSelf);
	}

	[Fact]
	public void RateDialogOpensTheStoreOrGivesBackTheMenu() {
		Load("GameScene");
		Do("wait 1", "click RateButton", "wait 1");
		Assert.Equal(0f, Find("RateMeDialog").transform.position.y);
		Assert.Equal(1f, Find("RateMeDialog").transform.localScale.x, 3);
		// While the rate dialog is open, the menu's play button is disabled.
		Assert.False(Script<tk2dButton>("PlayButton").enabled);
		Do("click OkRateButton");
		Assert.Contains("url market://details?id=", Printed());
		Do("click CancelRateButton", "wait 1");
		Assert.True(Find("RateMeDialog").transform.localScale.x < 0.01f);
		Assert.Equal(1f, Find("PlayButton").transform.localScale.x, 3);

		// With the rate dialog open, the back key only closes it; a second press opens the quit
		// dialog.
		Do("click RateButton", "wait 1", "key escape", "wait 1");
		Assert.True(Find("RateMeDialog").transform.localScale.x < 0.01f);
		Assert.True(Script<tk2dButton>("PlayButton").enabled);
		Assert.True(Find("QuitDialog").transform.localScale.x < 0.01f);
		Do("key escape", "wait 1");
		Assert.Equal(1f, Find("QuitDialog").transform.localScale.x, 3);
	}

	[Fact]
	public void BackKeyOnTheMenuAsksToQuit() {
		Load("GameScene");
		Do("wait 1", "key escape", "wait 1");
		Assert.Equal(0f, Find("QuitDialog").transform.position.y);
		Assert.Equal(1f, Find("QuitDialog").transform.localScale.x, 3);
		Do("click CancelQuitButton", "wait 1");
		Assert.True(Find("QuitDialog").transform.localScale.x < 0.01f);
		Assert.Equal(1f, Find("PlayButton").transform.localScale.x, 3);
		Assert.False(Engine.quit);
		// Confirming the quit sets Engine.quit, and "quit" is the last line printed.
		Do("key escape", "wait 1", "click OkQuitButton");
		Assert.True(Engine.quit);
		Assert.EndsWith("quit", Printed().Trim());
	}

	[Fact]
	public void TheInterstitialShowsOnTheThirdLoadOfTheGameScene() {
		Load("FirstScene");
		Do("wait 1");
		// Counting the load the first scene makes, this is the second GameScene load and shows no
		// ad; the next, the third, does.
		Load("GameScene");
		Engine.Frame();
		Assert.DoesNotContain("ad showInterstitial", Printed());
		Load("GameScene");
		Engine.Frame();
		Assert.Contains("ad showInterstitial HomeScreen", Printed());
	}
}

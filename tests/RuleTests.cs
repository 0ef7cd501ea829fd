using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on and that the job tests do not reach.
/// </summary>
public class RuleTests : Round {

	[Fact]
	public void EachEffectPlaysItsOwnClip() {
		Load("GameScene");
		Engine.Frame();
		var audio = Script<AudioPlayerScript>("AudioPlayer");
		var clips = new[] {
			"CocoFloorImpact Coco_hit_floor_SFX", "CocoBirdImpact Coco_hit_bird_SFX", "ChangeSideSFX Change_side_SFX",
			"RhinoSmash_01 Rhino_smash_01_SFX", "RhinoSmash_02 Rhino_smash_02_SFX", "RhinoSmash_03 Rhino_smash_03_SFX",
			"RhinoSmash_04 Rhino_smash_04_SFX", "BirdSmash Bird_smash_SFX", "BirdJump Bird_Jump_SFX",
			"Fall_01 Fall_01_SFX", "Fall_02 Fall_02_SFX", "Fall_03 Fall_03_SFX", "Fall_04 Fall_04_SFX",
			"LevelUp Level_up_SFX", "NextLevel Next_level_SFX", "StaminaReady Stamina_ready_SFX",
			"BestScore Best_score_SFX", "SadSFX Sad_SFX"
		};
		Assert.Equal(clips.Length, System.Enum.GetValues<AudioPlayerScript.AudioSFX>().Length);
		Printed();
		foreach (var pair in clips) {
			var names = pair.Split(' ');
			audio.PlaySFX(System.Enum.Parse<AudioPlayerScript.AudioSFX>(names[0]));
			Assert.Equal("sound " + names[1], Printed().Trim());
		}
	}

	[Fact]
	public void TheSmashComesSoonerEachLevelButNotBeforeOneAndAQuarterSeconds() {
		Assert.InRange(SmashDelay(1), 1.89f, 1.95f);
		Assert.InRange(SmashDelay(10), 1.24f, 1.3f);
	}

	// Seconds from Smash to the foot's fall, for a smash that keeps the foot on its course.
	static float SmashDelay(int level) {
		for (int attempt = 0; attempt < 60; attempt++) {
			Load("GameScene");
			Engine.Frame();
			Script<GameSceneScript>("ScriptObject").CurrentLevel = level;
			var foot = Script<FootScript>("RhinoFoot");
			foot.ReadyToMove = true;
			Place("RhinoFoot", 0f, 4.5f);
			foot.Smash();
			Engine.Frame();
			if (foot.transform.position.x < 0.05f) {
				continue;
			}
			int frames = 1;
			for (; foot.transform.position.y >= 4.5f && frames < 300; frames++) {
				Engine.Frame();
			}
			return frames * Engine.Step;
		}
		return 0f;
	}

	[Fact]
	public void AHopAtTheScreenEdgeStopsOnTheEdge() {
		StartRound();
		Assert.Equal(1f, HopFrom(0f, "tap 900 600"), 3);
		Assert.Equal(5.4f, HopFrom(5f, "tap 1070 600"), 3);
		// The fall that follows drifts no further than the edge.
		Do("wait 1");
		Assert.Equal(5.4f, Find("Bird").transform.position.x, 3);
		Assert.Equal(-5.4f, HopFrom(-5f, "tap 10 600"), 3);
	}

	// Where a hop from x on the floor ends, before the bird falls.
	static float HopFrom(float x, string tap) {
		var bird = Script<BirdScript>("Bird");
		WaitFor(() => bird.isReadyForJump && bird.isOnTheGround);
		Place("Bird", x, -2.75f);
		Do(tap);
		WaitFor(() => bird.transform.position.y >= -1.5001f);
		return bird.transform.position.x;
	}

	[Fact]
	public void CoconutsComeOneAtATimeThenTwoFromLevelFourAndThreeFromLevelSeven() {
		StartRound();
		Assert.Equal(1, Dropped(2));
		Assert.Equal(2, Dropped(4));
		Assert.Equal(3, Dropped(7));
	}

	// How many coconuts the next drop at that level brings.
	static int Dropped(int level) {
		var game = Script<GameSceneScript>("ScriptObject");
		// Held there, since a full gauge moves the level on.
		WaitFor(() => {
			game.CurrentLevel = level;
			return GameObject.Find("Coconut(Clone)") != null;
		});
		int count = 0;
		for (GameObject coconut; (coconut = GameObject.Find("Coconut(Clone)")) != null; count++) {
			coconut.name = "counted";
		}
		return count;
	}

	[Fact]
	public void ADeadBirdIgnoresMovesKnockOutsAndPaint() {
		StartRound();
		var bird = Script<BirdScript>("Bird");
		var sprite = bird.GetComponent<tk2dBaseSprite>();
		bird.PaintDark();
		Stomp();
		Assert.True(bird.isDead);
		Printed();
		bird.PaintWhite();
		Assert.Equal(0.7f, sprite.color.g, 3);
		sprite.color = new Color(1f, 0f, 0f);
		bird.PaintDark();
		Assert.Equal(0f, sprite.color.g);
		bird.MakeOneMove("right");
		bird.PassOut();
		Do("wait 1");
		Assert.Equal(0f, bird.transform.position.x);
		Assert.Equal(-2.75f, bird.transform.position.y);
		Assert.False(Find("ZZZ").activeSelf);
		Assert.True(Script<RageBarScript>("RageBar").isStaminaReady);
		Assert.DoesNotContain("play Bird", Printed());
	}
}

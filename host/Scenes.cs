/*
 * Registers two scene builders with the engine under the names that LoadScene uses, and each
 * builder creates its objects when the scene loads. GameScene makes the prefab templates first,
 * then the camera, floor, actors, panels and buttons, and attaches scripts through Add. Add fills
 * named fields by reflection and gives every AudioClip field a clip named after the field, so the
 * game's printed sound lines name the field. The order matters: a script can only be handed an
 * object that already exists, which is why GameSceneScript, pointing at nearly everything, is
 * attached last.
 */
using System.Reflection;
using UnityEngine;

/// <summary>
/// The two scenes, built as the Inspector would set them up: every object the scripts reach, under
/// the names they look up, with their fields set. There is no art: each sound is a placeholder named
/// after its field, and sprites have no image.
/// </summary>
public static class Scenes {

	public static void Register() {
		Engine.AddScene("FirstScene", FirstScene);
		Engine.AddScene("GameScene", GameScene);
	}

	static void FirstScene() {
		var first = new GameObject("FirstGameObjet");
		Add<FirstSceneScript>(first);
		// Both start-up scripts share the one object, so they start together with the first scene.
		Add<GameCenterHandler>(first);
	}

	static void GameScene() {
		// Prefabs
		var shadow = Engine.Prefab("Shadow");
		// The prefabs are templates the scripts copy; the tests find the copies under names such
		// as Coconut(Clone) and DustParticle(Clone).
		Add<ShadowScript>(shadow);
		var impact = Particle("ImpactParticle");
		var dust = Particle("DustParticle");
		var sign = Engine.Prefab("WarningSign");
		sign.transform.position = new Vector2(0f, 6f);
		Add<DestroyAfterTween>(sign);
		var coconut = Engine.Prefab("Coconut");
		coconut.transform.position = new Vector2(0f, 10f);
		// The coconut's 0.8 square box is smaller than the bird's 1 by 1 box.
		Box(coconut, 0.8f, 0.8f);
		Add<CoconutScript>(coconut, "ImpactParticlePrefab", impact, "WarningSignPrefab", sign, "BirdShadowPrefab", shadow);

		// The scene object's script comes last, once everything it points at is made.
		var script = new GameObject("ScriptObject");
		script.AddComponent<AudioSource>();
		var audio = new GameObject("AudioPlayer");
		audio.AddComponent<AudioSource>();
		Add<AudioPlayerScript>(audio);

		// Make places the camera with a Vector2, so z starts at 0; the next line moves it back to
		// -10 in front of the scene.
		var camera = Make("MAIN_Camera", 0f, 0f);
		camera.transform.position = new Vector3(0f, 0f, -10f);
		// The MainCamera tag is the one Unity's Camera.main looks for.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		Add<PerlinShake>(camera);

		// The floor's top is at -3: a bird resting half a unit above it, at -2.75, overlaps it.
		Box(Make("Floor", 0f, -3.25f), 30f, 0.5f);

		var zzz = Sprite("ZZZ", 0.5f, -2f);
		Add<tk2dSpriteAnimator>(zzz);
		var bird = Sprite("Bird", 0f, 0f);
		bird.tag = "Bird";
		Add<tk2dSpriteAnimator>(bird);
		// At y -2.75 this box spans -3.25 to -2.25, so its lowest quarter unit lies inside the
		// floor.
		Box(bird, 1f, 1f);
		Add<BirdScript>(bird, "BirdShadowPrefab", shadow, "ImpactParticlePrefab", impact, "ZZZ_Animation", zzz);

		// Up at 4.5 the foot's box ends at 1.25, above a hopping bird; down at 0.75 it reaches -2.5,
		// into a grounded one. Its shadow on the ground covers the same columns.
		var foot = Sprite("RhinoFoot", -7f, 4.5f);
		// At x -7 the foot's box spans x -8 to -6, its 2 units of width matching the shadow's box
		// below.
		Box(foot, 2f, 6.5f);
		var footShadow = Sprite("RhinoFootShadow", -7f, -3f);
		Box(footShadow, 2f, 1f);
		// The shadow copies the foot's column while staying on the ground at -3, so the foot's x
		// alone decides where it lands.
		Add<ShadowScript>(footShadow, "FollowObject", foot, "isRhinoFootShadow", true);
		Add<FootScript>(foot, "DustSmashParticlePrefab", dust, "Shadow", footShadow, "Bird", bird);
		// The back foot gets no collider and no script; GameSceneScript is its only user.
		var backFoot = Sprite("BackRhinoFoot", 4f, 10f);

		var transition = Make("Transition", 0f, 0f);
		transition.AddComponent<AudioSource>();
		Add<TransitionScript>(transition, "TopPanel", Sprite("TopPanel", 0f, 0f), "DownPanel", Sprite("DownPanel", 0f, 0f), "DAlabel", Sprite("DALabel", 0f, 0f));

		// Panels such as this one, the summary at 20 and the pause panel at 30 start above the
		// view; the tests see the pause panel at 0 while open and back at 30 after resume.
		var countdown = Make("ReadySteadyGo", 0f, 20f);
		Add<ReadySteadyGoScript>(countdown, "ReadyLabel", Sprite("ReadyLabel", 0f, 1f), "SteadyLabel", Sprite("SteadyLabel", 0f, 0f), "GoLabel", Sprite("GoLabel", 0f, -1f));

		var rageBar = Make("RageBar", 0f, 8f);
		// These fields take the tk2dClippedSprite component rather than its object, so
		// AddComponent's result is passed directly.
		Add<RageBarScript>(rageBar, "RageGauge", Make("RageGauge", 0f, 8.2f).AddComponent<tk2dClippedSprite>(),
			"StaminaGauge", Make("StaminaGauge", 0f, 7.8f).AddComponent<tk2dClippedSprite>(),
			"ReadyLabel", Sprite("StaminaReadyLabel", 3f, 7.8f), "TimeCounter", Label("TimeCounter", 0f, 9f),
			"LevelUpLabel", Label("LevelUpLabel", 0f, 6.5f), "LevelLabel", Label("LevelLabel", 0f, 6.5f));

		var pausePanel = Sprite("PausePanel", 0f, 30f);
		// The pause panel's mute buttons send to the pause panel itself, while every other button
		// sends to ScriptObject.
		Add<PausePanelScript>(pausePanel, "MuteOnButton", Button("PauseMuteOnButton", 0f, -2f, pausePanel, "MuteOnBtnPress"),
			"MuteOffButton", Button("PauseMuteOffButton", 0f, -2f, pausePanel, "MuteOffBtnPress"));
		// No script holds the resume and reset buttons; they are reached only by name, as the
		// click command does.
		Button("ResumeButton", 0f, 1f, script, "ResumeBtnPress");
		Button("PauseResetButton", 0f, -0.5f, script, "QuitBtnPress");

		var summary = Make("SummaryPanel", 0f, 20f);
		Add<SummaryPanelScript>(summary, "GameOverLabel", Sprite("GameOverLabel", 0f, 4f), "SummaryPanel", Sprite("SummaryBoard", 0f, 0f),
			"YourScoreLabel", Label("YourScoreLabel", 0f, 1f), "BestScoreLabel", Label("SummaryBestLabel", 0f, -0.5f),
			"ResetButton", Button("ResetButton", 0f, -3f, script, "ResetBtnPress"), "SummaryBird", Sprite("SummaryBird", -2f, 2f),
			"Trophy", Sprite("Trophy", 2f, 2f));

		var rateDialog = Sprite("RateMeDialog", 0f, 7f);
		Button("OkRateButton", -1.5f, -1f, script, "OkRateBtnPress");
		Button("CancelRateButton", 1.5f, -1f, script, "CancelRateBtnPress");
		var quitDialog = Sprite("QuitDialog", 0f, 12f);
		Button("OkQuitButton", -1.5f, -1f, script, "OkQuitBtnPress");
		Button("CancelQuitButton", 1.5f, -1f, script, "CancelQuitBtnPress");

		Add<GameSceneScript>(script, "LogoRhino", Sprite("LogoRhino", 0f, 6f), "LogoSmash", Sprite("LogoSmash", 0f, 4.8f),
			"LogoBird", Sprite("LogoBird", 0f, 3.6f), "CoverSprite", Sprite("CoverSprite", 0f, 0f), "SummaryPanel", summary,
			"TransitionObject", transition, "PlayButton", Button("PlayButton", 0f, 1f, script, "PlayBtnPress"),
			"RateButton", Button("RateButton", -2.5f, -0.5f, script, "RateBtnPress"),
			"LeaderboardButton", Button("LeaderboardButton", 0f, -0.5f, script, "LeaderboardBtnPress"),
			"MuteOnButton", Button("MuteOnButton", 2.5f, -0.5f, script, "MuteOnBtnPress"),
			"MuteOffButton", Button("MuteOffButton", 2.5f, -0.5f, script, "MuteOffBtnPress"),
			"PauseButton", Button("PauseButton", 4.5f, 9f, script, "PauseBtnPress"), "PausePanel", pausePanel,
			"BestScoreHolder", Sprite("BestScoreHolder", 0f, 8.5f), "BestScoreLabel", Label("BestScoreLabel", 0f, 8.5f),
			"TapHereHint", Sprite("TapHereHint", 0f, -1f), "RateMeDialog", rateDialog, "QuitDialog", quitDialog,
			"RageBar", rageBar, "ReadySteadyGo", countdown, "TheBird", bird, "CoconutPrefab", coconut,
			"RhinoFoot", foot, "BackRhinoFoot", backFoot);
	}

	// A one-shot effect that removes itself when its "idle" clip ends.
	static GameObject Particle(string name) {
		var particle = Engine.Prefab(name);
		particle.AddComponent<tk2dSprite>();
		Add<tk2dSpriteAnimator>(particle).oneShots["idle"] = 0.5f;
		Add<DestroyParticleAfterEnd>(particle);
		return particle;
	}

	static GameObject Make(string name, float x, float y) {
		var o = new GameObject(name);
		// Assigning a Vector2 to position sets z to 0.
		o.transform.position = new Vector2(x, y);
		return o;
	}

	static GameObject Sprite(string name, float x, float y) {
		var o = Make(name, x, y);
		o.AddComponent<tk2dSprite>();
		return o;
	}

	static GameObject Label(string name, float x, float y) {
		var o = Make(name, x, y);
		o.AddComponent<tk2dTextMesh>();
		return o;
	}

	static GameObject Button(string name, float x, float y, GameObject target, string message) {
		var o = Sprite(name, x, y);
		// Each button carries the target object and the message name it sends when pressed.
		Add<tk2dButton>(o, "targetObject", target, "messageName", message);
		return o;
	}

	static void Box(GameObject o, float width, float height) {
		// The collider's offset stays at zero, so the box is centred on the object: a height of
		// 0.5 at y -3.25 spans -3.5 to -3.
		o.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
	}

	// Adds the script with its fields set by name, and a placeholder for each of its sounds.
	static T Add<T>(GameObject o, params object[] fields) where T : Component, new() {
		var script = o.AddComponent<T>();
		var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		// Placeholders are set first, so a sound passed by name in the pairs below replaces them.
		// GetFields with these flags sees the type's own private fields and inherited public ones,
		// but not private fields declared in a base class.
		foreach (var field in typeof(T).GetFields(flags)) {
			if (field.FieldType == typeof(AudioClip)) {
				field.SetValue(script, new AudioClip { name = field.Name });
			}
		}
		// fields alternate a field name and its value; an odd count makes fields[i + 1] throw
		// IndexOutOfRangeException.
		for (int i = 0; i < fields.Length; i += 2) {
			// A name the type lacks gives null from GetField and a NullReferenceException here,
			// and a value of the wrong type makes SetValue throw ArgumentException.
			typeof(T).GetField((string)fields[i], flags).SetValue(script, fields[i + 1]);
		}
		return script;
	}
}

using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in is one static world: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh world with the host's scenes and a preferences file of its own for each test, with what
/// the game prints caught.
/// </summary>
public abstract class Round : IDisposable {

	readonly TextWriter console = Console.Out;
	readonly StringWriter printed = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

	protected Round() {
		Console.SetOut(printed);
		Engine.NewWorld(prefs);
		Scenes.Register();
	}

	public void Dispose() {
		Console.SetOut(console);
		File.Delete(prefs);
	}

	// What the game printed since the last call.
	protected string Printed() {
		var text = printed.ToString();
		printed.GetStringBuilder().Clear();
		return text;
	}

	protected static void Load(string scene) {
		SceneManager.LoadScene(scene);
		Engine.Frame();
	}

	protected static void Do(params string[] commands) {
		foreach (var command in commands) {
			Program.Command(command);
		}
	}

	// Runs frames until the condition holds, for ten seconds of game time at the most.
	protected static void WaitFor(Func<bool> condition) {
		for (int i = 0; i < 600 && !condition(); i++) {
			Engine.Frame();
		}
		Assert.True(condition());
	}

	protected static GameObject Find(string name) {
		return Engine.Find(name);
	}

	protected static T Script<T>(string name) where T : Component {
		return Engine.Find(name).GetComponent<T>();
	}

	protected static object Field(object target, string name) {
		return target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
	}

	protected static void Place(string name, float x, float y) {
		Find(name).transform.position = new Vector2(x, y);
	}

	// The game scene with the foot moved far to the left, played until the bird stands on the
	// floor at x 0 with its stamina ready.
	protected static void StartRound() {
		Load("GameScene");
		Do("wait 1");
		Place("RhinoFoot", -100f, 4.5f);
		Do("click PlayButton");
		WaitFor(() => Script<RageBarScript>("RageBar").isStaminaReady && Script<BirdScript>("Bird").isOnTheGround);
	}

	// Drops the foot, deadly, onto the bird where it stands.
	protected static void Stomp() {
		Script<FootScript>("RhinoFoot").ReadyToMove = false;
		Place("RhinoFoot", Find("Bird").transform.position.x, 0.75f);
		Engine.Frame();
	}
}

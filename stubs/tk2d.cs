// Stand-in for the 2D Toolkit sprite library: sprites keep their tint, flip and clip; with nothing to
// draw on, a text mesh and an animator print what they would show; a button sends its message when
// the host presses it.
using System;
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour {
	public Color color = new Color(1f, 1f, 1f);
}

public class tk2dSprite : tk2dBaseSprite {
	public bool FlipX;
}

public class tk2dClippedSprite : tk2dBaseSprite {
	public Rect ClipRect = new Rect(0f, 0f, 1f, 1f);
}

public class tk2dTextMesh : MonoBehaviour {

	public string text {
		set { Console.WriteLine("text " + name + ": " + value.Replace('\n', ' ')); }
	}
}

public class tk2dSpriteAnimator : MonoBehaviour {

	// Clips that play once, with their length in seconds, as the layout gives them; any other clip loops.
	public Dictionary<string, float> oneShots = new Dictionary<string, float>();

	string clip;
	float played;

	public void Play(string name) {
		clip = name;
		played = 0f;
		Console.WriteLine("play " + this.name + ": " + name);
	}

	public bool IsPlaying(string name) {
		return clip == name && !(oneShots.TryGetValue(name, out var length) && played >= length);
	}

	void Update() {
		played += Time.deltaTime;
	}
}

public class tk2dButton : MonoBehaviour {

	public GameObject targetObject;
	public string messageName;

	// The host's press: answered only while the button is enabled and its object active.
	public void Press() {
		if (enabled && gameObject.activeSelf) {
			targetObject.SendMessage(messageName);
		}
	}
}

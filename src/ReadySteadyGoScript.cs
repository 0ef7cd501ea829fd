/*
 * Plays a "ready, steady, go" intro by chaining iTween callbacks, then tells the scene's game
 * script to start play. Start shrinks all three labels to near zero, and AnimateLabels sets off
 * the chain. Each tween's "oncomplete" names the next method, which iTween calls on this object by
 * its string name, so a renamed method silently ends the chain. Before the chain ends, Start must
 * have run to find the object named "ScriptObject".
 */
using UnityEngine;

public class ReadySteadyGoScript : MonoBehaviour {

	[SerializeField]
	private GameObject ReadyLabel;
	[SerializeField]
	private GameObject SteadyLabel;
	[SerializeField]
	private GameObject GoLabel;

	private GameObject SceneScriptObject;

	void Start () {
		SceneScriptObject = GameObject.Find("ScriptObject");
		ReadyLabel.transform.localScale = new Vector2(0.0001f,0.0001f);
		SteadyLabel.transform.localScale = new Vector2(0.0001f,0.0001f);
		GoLabel.transform.localScale = new Vector2(0.0001f,0.0001f);
	}

	public void AnimateLabels(){
		// Moves this object's holder to y = 0 while keeping its x, so the labels appear at that
		// height.
		gameObject.transform.position = new Vector2(gameObject.transform.position.x, 0f);
		iTween.ScaleTo(ReadyLabel, iTween.Hash("x",1f,"y",1f,"time",0.25f,"easetype","easeOutBack","oncomplete","BounceReady","oncompletetarget",gameObject));
	}

	void BounceReady(){
		iTween.PunchScale(ReadyLabel,iTween.Hash("x",0.35f,"y",0.35f,"time",0.35f,"delay",0.15f,"oncomplete","ScaleUpSteady","oncompletetarget",gameObject));
	}

	void ScaleUpSteady(){
		iTween.ScaleTo(SteadyLabel, iTween.Hash("x",1f,"y",1f,"delay",0.15f,"time",0.25f,"easetype","easeOutBack","oncomplete","BounceStady","oncompletetarget",gameObject));
		// The outgoing label shrinks during the incoming label's 0.15 s delay, so the two words
		// barely overlap on screen.
		iTween.ScaleTo(ReadyLabel, iTween.Hash("x",0.0001f,"y",0.0001f,"time",0.15f,"easetype","easeInBack"));
	}

	void BounceStady(){
		iTween.PunchScale(SteadyLabel,iTween.Hash("x",0.35f,"y",0.35f,"time",0.35f,"delay",0.25f,"oncomplete","ScaleUpGo","oncompletetarget",gameObject));
	}

	void ScaleUpGo(){
		iTween.ScaleTo(GoLabel, iTween.Hash("x",1f,"y",1f,"delay",0.15f,"time",0.25f,"easetype","easeOutBack","oncomplete","BounceGo","oncompletetarget",gameObject));
		iTween.ScaleTo(SteadyLabel, iTween.Hash("x",0.0001f,"y",0.0001f,"time",0.15f,"easetype","easeInBack"));
	}

	void BounceGo(){
		iTween.PunchScale(GoLabel,iTween.Hash("x",0.25f,"y",0.35f,"time",0.35f,"delay",0.15f,"oncomplete","FinishAnimation","oncompletetarget",gameObject));
	}

	/// <summary>
	/// The last label shrinks away, and only then does the hand-off to play begin.
	/// </summary>
	void FinishAnimation(){
		iTween.ScaleTo(GoLabel, iTween.Hash("x",0.0001f,"y",0.0001f,"time",0.15f,"easetype","easeInBack","oncomplete","StartToPlay","oncompletetarget",gameObject));
	}

	void StartToPlay(){
		// Play starts 0.5 s after the "go" label has gone.
		Invoke("StartToPlayAfterDelay",0.5f);
	}

	void StartToPlayAfterDelay(){
		SceneScriptObject.GetComponent<GameSceneScript>().StartToPlay();
	}
}

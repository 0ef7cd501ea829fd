/*
 * Moves the rhino foot hazard. While ReadyToMove is set, it patrols sideways. Smash waits a
 * level-dependent delay, then SmashIt slams the foot down and FinishSmash lifts it back, turning
 * the next patrol toward the bird. ReadyToMoveEnabled re-arms the foot. BirdScript reads
 * isReadyToCollide, which stays true from Smash until 0.1 s after impact.
 */
using UnityEngine;

public class FootScript : MonoBehaviour {

	[SerializeField] private GameObject DustSmashParticlePrefab;
	[SerializeField] private GameObject Shadow;
	[SerializeField] private GameObject Bird;
	private GameObject MainCamera;
	private GameSceneScript TheGameScript;
	private AudioPlayerScript AudioPlayer;
	private bool SmashIsStart;
	private float step = 5f;

	public bool ReadyToMove;
	public bool isReadyToCollide = true;

	// Use this for initialization
	void Start () {
		MainCamera = GameObject.Find("MAIN_Camera");
		TheGameScript = GameObject.Find("ScriptObject").GetComponent<GameSceneScript>();
		AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayerScript>();
	}
	
	// Update is called once per frame
	void Update () {
		if (ReadyToMove) {
			transform.Translate(step * Time.deltaTime, 0.0f, 0.0f);
			// Past ±8 the foot gets a new random speed of 2.5–3.5 pointing back inward; this
			// repeats each frame until it is back inside.
			if (transform.position.x < -8f) {
				step = Random.Range(2.5f, 3.5f);
			}
			if (transform.position.x > 8f) {
				step = Random.Range(-3.5f, -2.5f);
			}
		}
	}

	public void Smash() {

		if (SmashIsStart) {
			return;
		}

		SmashIsStart = true;
		isReadyToCollide = true;

		// Level 5 gives 2 - 0.5 = 1.5 s; level 10 gives 1.0, which is raised to 1.25.
		float smashDelay = 2f - TheGameScript.CurrentLevel/10f;
		if (smashDelay < 1.25f) {
			smashDelay = 1.25f;
		}
		// Gives -1, 0 or 1. On -1 the foot reverses and on 0 it stops, and both replace the
		// clamped delay; on 1 it keeps its course. ReadyToMove stays set until SmashIt, so the
		// foot keeps moving during the delay.
		int randomMove = Random.Range(-1, 2);
		switch (randomMove) {
		case -1:
			step *= -1f;
			smashDelay = Random.Range(1.25f, 2.0f) - TheGameScript.CurrentLevel/20f;
			break;
		case 0:
			step = 0f;
			smashDelay = Random.Range(1.75f, 2.25f) - TheGameScript.CurrentLevel/10f;
			break;
		}

		Invoke("SmashIt", smashDelay);

	}

	void SmashIt() {

		int randomSFX = Random.Range(1, 5);
		switch (randomSFX) {
		case 1:
			AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.RhinoSmash_01);
			break;
		case 2:
			AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.RhinoSmash_02);
			break;
		case 3:
			AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.RhinoSmash_03);
			break;
		case 4:
			AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.RhinoSmash_04);
			break;
		}

		ReadyToMove = false;
		iTween.MoveTo(gameObject, iTween.Hash("y", 0.75f, "time", 0.25f, "easetype", iTween.EaseType.easeInCirc, "oncomplete", "FinishSmash"));	

	}

	void FinishSmash() {

		GameObject dustParticle = (GameObject)Instantiate(DustSmashParticlePrefab);
		dustParticle.transform.position = new Vector2(gameObject.transform.position.x, -1.65f);

		iTween.PunchScale(gameObject, iTween.Hash("x", 0.15f, "time", 0.25f));
		MainCamera.GetComponent<PerlinShake>().PlayShake();

		iTween.MoveTo(gameObject, iTween.Hash("y", 4.5f, "delay", Random.Range(0.5f, 1f), "time", 0.25f, 
		                                      "easetype", "linear", "oncomplete", "ReadyToMoveEnabled"));

		// The next patrol heads toward the bird's current x.
		if (transform.position.x < Bird.transform.position.x) {
			step = Random.Range(2.5f, 3.5f);
		} else {
			step = Random.Range(-3.5f, -2.5f);
		}
		// Closes the lethal window shortly after impact.
		Invoke("StopCollide", 0.1f);

	}

	void StopCollide() {
		isReadyToCollide = false;
	}

	/// <summary>
	/// Clearing SmashIsStart here lets the next Smash call start a new cycle only after the foot is
	/// back up.
	/// </summary>
	void ReadyToMoveEnabled() {
		ReadyToMove = true;
		SmashIsStart = false;
	}

	/// <summary>
	/// Shrinks the shadow and lifts the foot to y 10, off the play area.
	/// </summary>
	public void Hide() {
		iTween.ScaleTo(Shadow, iTween.Hash("x", 0.0001, "y", 0.0001f, "time", 0.25f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(gameObject, iTween.Hash("y", 10, "time", 0.5f, "easetype", iTween.EaseType.linear));
	}

}

/*
 * Drives the player bird, which falls at a constant speed in Update once isGameStart is set and
 * hops via iTween when MakeOneMove is called. The isOnTheGround and isReadyForJump flags gate this
 * cycle: touching Floor sets both, a hop clears isReadyForJump, and JumpIsOverStartFall clears
 * isOnTheGround when the tween ends so falling resumes. Touching RhinoFoot kills the bird while
 * the foot's isReadyToCollide is true, and otherwise bounces it away. PassOut stuns it for two
 * seconds. Death fades the sprite's alpha, then calls GameSceneScript.GameOver and destroys the
 * bird.
 */
using UnityEngine;

public class BirdScript : MonoBehaviour {

	public bool isGameStart;
	public bool isReadyForJump;
	public bool isOnTheGround;
	public bool isDead;
	[SerializeField] private GameObject BirdShadowPrefab;
	[SerializeField] private GameObject ImpactParticlePrefab;
	[SerializeField] private GameObject ZZZ_Animation;

	private tk2dSpriteAnimator animator;
	private bool isPassOut;
	/// <summary>
	/// Sideways offset of the current hop; Update reuses it as the drift rate while falling, and a
	/// non-lethal foot contact zeroes it.
	/// </summary>
	private float x;
	private float y;
	private GameObject SceneScriptObject;
	private GameObject birdShadow;
	private Color fadeColor;
	private AudioPlayerScript AudioPlayer;
	private RageBarScript RageBar;
	private string currentJumpDirection = "left";
	public float step = 3f;
	private float jumpSpeed = 0.5f;
	/// <summary>
	/// Set in Start as Screen.width / 2 / 100, which converts pixels to world units at 100 px per
	/// unit; an 800 px screen gives 4.
	/// </summary>
	private float halfScreenWidth;

	// Use this for initialization
	void Start () {
		AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayerScript>();
		RageBar = GameObject.Find("RageBar").GetComponent<RageBarScript>();
		ZZZ_Animation.SetActive(false);
		// Saving the tint lets the death fade change only alpha and keep the colour.
		fadeColor = gameObject.GetComponent<tk2dBaseSprite>().color;
		birdShadow = (GameObject)Instantiate(BirdShadowPrefab);
		birdShadow.GetComponent<ShadowScript>().SetGameObjectToFollow(gameObject);
		animator = gameObject.GetComponent<tk2dSpriteAnimator>();
		animator.Play("fall");
		SceneScriptObject = GameObject.Find("ScriptObject");
		halfScreenWidth = Screen.width / 2f / 100f;
	}
	
	// Update is called once per frame
	void Update () {

		// A hop from the ground leaves isOnTheGround true, so Update does not fight the hop tween;
		// falling starts only when JumpIsOverStartFall clears it.
		if (!isGameStart) {
			return;	
		}
		if (isOnTheGround) {
			return;
		}
		if (isPassOut) {
			return;
		}
		if (isDead) {
			return;
		}
		// Drifts sideways by the last jump's x while falling, so a hop keeps its sideways motion
		// until the bird lands, but no further than the screen edge where the hop itself stops.
		transform.Translate(5f * x * Time.deltaTime, -step * Time.deltaTime, 0.0f);
		transform.position = new Vector2(Mathf.Clamp(transform.position.x, -halfScreenWidth, halfScreenWidth), transform.position.y);

	}

	/// <summary>
	/// Presses while passed out, dead or mid-air are dropped, because only a landing or PassOut
	/// sets isReadyForJump.
	/// </summary>
	public void MakeOneMove(string direction) {

		if (isPassOut) {
			return;
		}
		if (isDead) {
			return;
		}

		if (!isReadyForJump) {
			return;
		}

		ZZZ_Animation.SetActive(false);

		// Cleared at once so only one hop is accepted per landing.
		isReadyForJump = false;
		gameObject.transform.localScale = new Vector2(1.0f,1.0f);
		currentJumpDirection = direction;
		y = 1.25f;
		// Hop duration is 1.25 / 3, about 0.42 s.
		jumpSpeed = y/3f;
		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.BirdJump);
		if (direction == "left") {
			// The hop is shortened at the edge: with halfScreenWidth 4 and x at -3.5, -4.5 is not
			// greater than -4, so x = -4 - (-3.5) = -0.5.
			if (gameObject.transform.position.x - 1f > -halfScreenWidth) {
				x = -1.0f;
			} else {
				x = -halfScreenWidth - gameObject.transform.position.x;
			}
			// PassOut reads FlipX to choose which side the ZZZ animation plays on.
			gameObject.GetComponent<tk2dSprite>().FlipX = false;
		} else if (direction == "right") {
			if (gameObject.transform.position.x + 1f < halfScreenWidth) {
				x = 1.0f;
			} else {
				x = halfScreenWidth - gameObject.transform.position.x;	
			}
			gameObject.GetComponent<tk2dSprite>().FlipX = true;
		}
		animator.Play("jump");
		// MoveBy is relative to the current position; iTween calls JumpIsOverStartFall on the bird
		// when the tween ends.
		iTween.MoveBy(gameObject, iTween.Hash("x", x, "y", y, 
		                                      "time", jumpSpeed, 
		                                      "easetype", iTween.EaseType.easeInExpo, 
		                                      "oncomplete", "JumpIsOverStartFall"));
	}

	/// <summary>
	/// Runs after a hop or a bounce; it keeps the pass-out animation if the bird is stunned.
	/// </summary>
	void JumpIsOverStartFall() {

		if (isDead) {
			return;
		}

		isOnTheGround = false;
		gameObject.transform.localScale = new Vector2(1.0f,1.0f);
		if (!isPassOut) {
			animator.Play("fall");
		}
		
	}

	/// <summary>
	/// Called when the landing squash ends, to restore normal scale.
	/// </summary>
	void ScaleUp() {
		gameObject.transform.localScale = new Vector2(1.0f,1.0f);
	}

	void OnTriggerEnter2D(Collider2D other) {

		if (isDead) {
			return;	
		}

		if (other.name == "Floor") {
			// Snaps the bird to 0.5 above the floor, however far it sank in the last frame.
			gameObject.transform.position = new Vector2(gameObject.transform.position.x, other.transform.position.y + 0.5f);
			iTween.PunchScale(gameObject, iTween.Hash("y", -0.25f, "time", 0.35f, 
			                                          "easetype", iTween.EaseType.linear,
			                                          "oncomplete", "ScaleUp"));
			if (!isPassOut) {
				animator.Play("side_idle");
			}

			isOnTheGround = true;
			isReadyForJump = true;
			
		}
		if (other.name == "RhinoFoot") {
			// The foot is deadly only while FootScript keeps isReadyToCollide true, from Smash
			// until 0.1 s after the slam lands.
			if (other.GetComponent<FootScript>().isReadyToCollide) {
				SceneScriptObject.GetComponent<GameSceneScript>().SmashTheBird();
				// Disabling the collider stops further triggers, and stopping iTween keeps a
				// running hop from moving the body off the ground level of -2.75.
				gameObject.GetComponent<BoxCollider2D>().enabled = false;
				iTween.Stop(gameObject);
				gameObject.transform.position = new Vector2(gameObject.transform.position.x, -2.75f);
				animator.Play("dead");
				BirdDeath();
				// Every callback and public method checks isDead first, so nothing after this
				// point moves or repaints the bird.
				isDead = true;
				ZZZ_Animation.SetActive(false);
				Destroy(birdShadow);
			} else {
				// With drift zeroed, the bird bounces one unit away from the foot's side and one
				// unit up over 0.25 s, then falls straight down.
				x = 0.0f;
				if (other.transform.position.x > gameObject.transform.position.x) {
					iTween.MoveBy(gameObject, iTween.Hash("x", -1.0f, "y", 1.0f, "time", 0.25f, 
					                                      "easetype", iTween.EaseType.linear, "oncomplete", "JumpIsOverStartFall"));
				} else {
					iTween.MoveBy(gameObject, iTween.Hash("x", 1.0f, "y", 1.0f, "time", 0.25f, 
					                                      "easetype", iTween.EaseType.linear, "oncomplete", "JumpIsOverStartFall"));
				}
				// The integer Random.Range excludes its upper bound, so this yields 1 to 4, one
				// case per sound.
				int randomSFX = Random.Range(1, 5);
				switch (randomSFX) {
				case 1:
					AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.Fall_01);
					break;
				case 2:
					AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.Fall_02);
					break;
				case 3:
					AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.Fall_03);
					break;
				case 4:
					AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.Fall_04);
					break;
				}
			}

		}
	}

	/// <summary>
	/// Sets isReadyForJump, but MakeOneMove still refuses input until WakeUp clears isPassOut. The
	/// 2 s stun also drives the RageBar reset.
	/// </summary>
	public void PassOut() {

		if (isDead) {
			return;
		}	

		animator.Play("pass_out");
		isPassOut = true;
		iTween.Stop(gameObject);
		gameObject.transform.localScale = new Vector2(1.0f,1.0f);
		iTween.MoveTo(gameObject, iTween.Hash("y", -2.75f, "time", 0.25f));
		isOnTheGround = true;
		isReadyForJump = true;
		ZZZ_Animation.SetActive(true);
		if (gameObject.GetComponent<tk2dSprite>().FlipX) {
			ZZZ_Animation.GetComponent<tk2dSpriteAnimator>().Play("left");
		} else {
			ZZZ_Animation.GetComponent<tk2dSpriteAnimator>().Play("right");
		}

		float animationSpeed = 2.0f;
		Invoke("WakeUp", animationSpeed);
		RageBar.ResetStaminaGauge(animationSpeed);

	}

	/// <summary>
	/// The bird is already flagged as on the ground and ready, so the next MakeOneMove hops at
	/// once.
	/// </summary>
	void WakeUp() {

		if (isDead) {
			return;
		}

		isPassOut = false;
		animator.Play("side_idle");
		ZZZ_Animation.SetActive(false);

	}

	/// <summary>
	/// Also updates fadeColor, so a later death fade starts from this tint.
	/// </summary>
	public void PaintWhite() {
		if (isDead) {
			return;
		}	
		gameObject.GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f);
		ZZZ_Animation.GetComponent<tk2dBaseSprite>().color = new Color(1f, 1f, 1f);
		fadeColor = gameObject.GetComponent<tk2dBaseSprite>().color;
	}

	public void PaintDark() {
		if (isDead) {
			return;
		}	
		gameObject.GetComponent<tk2dBaseSprite>().color = new Color(0.7f, 0.7f, 0.7f);
		ZZZ_Animation.GetComponent<tk2dBaseSprite>().color = new Color(0.7f, 0.7f, 0.7f);
		fadeColor = gameObject.GetComponent<tk2dBaseSprite>().color;
	}

	/// <summary>
	/// Plays the smash sound now and the sad sound 0.5 s later. After a 2 s delay, alpha goes from
	/// 255 to 0 over 0.5 s before BirdDeathOnComplete.
	/// </summary>
	void BirdDeath() {
		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.BirdSmash);
		Invoke("PlaySadSFX", 0.5f);
		iTween.ValueTo(gameObject, iTween.Hash("from", 255, "to", 0, "time", 0.5f, "delay", 2.0f, "onupdatetarget", gameObject,
		                                       "onupdate", "BirdDeathUpdateCallBack", "easetype", iTween.EaseType.linear,
		                                       "oncomplete", "BirdDeathOnComplete"));
	}

	void PlaySadSFX() {
		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.SadSFX);
	}

	/// <summary>
	/// Maps the 0–255 tween value to alpha; 128 gives about 0.5.
	/// </summary>
	void BirdDeathUpdateCallBack(int newValue) {
		fadeColor = new Color(fadeColor.r, fadeColor.g, fadeColor.b, newValue/255f);
		gameObject.GetComponent<tk2dBaseSprite>().color = fadeColor;
	}

	void BirdDeathOnComplete() {
		SceneScriptObject.GetComponent<GameSceneScript>().GameOver();
		Destroy(gameObject);
	}

}

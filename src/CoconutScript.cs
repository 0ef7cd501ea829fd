/*
 * Drops a coconut hazard. StartFallAfterDelay places a warning sign at the coconut's x and grows
 * it after the delay. At that same delay EnableFalling plays a random fall sound and lets Update
 * drop the coconut at 9 units/s. Hitting Floor or the Bird spawns an impact particle, shrinks the
 * sign away and destroys the shadow and the coconut; a bird hit also calls PassOut.
 */
using UnityEngine;

public class CoconutScript : MonoBehaviour {

	[SerializeField] private GameObject ImpactParticlePrefab;
	[SerializeField] private GameObject WarningSignPrefab;
	[SerializeField] private GameObject BirdShadowPrefab;

	private GameObject cocoShadow;
	private GameObject warningSign;
	private float step = 9f;
	private AudioPlayerScript AudioPlayer;
	private bool isReadyToFall;

	// Use this for initialization
	void Start () {
		cocoShadow = (GameObject)Instantiate(BirdShadowPrefab);
		cocoShadow.GetComponent<ShadowScript>().SetGameObjectToFollow(gameObject);
	}

	public void StartFallAfterDelay(float delay) {
		warningSign = (GameObject)Instantiate(WarningSignPrefab);
		// Only x follows the coconut; the sign keeps the prefab's y.
		warningSign.transform.position = new Vector2(gameObject.transform.position.x, warningSign.transform.position.y);
		// Starts nearly invisible so ScaleTo can pop it in after the delay.
		warningSign.transform.localScale = new Vector2(0.0001f, 0.0001f);
		iTween.ScaleTo(warningSign, iTween.Hash("x", 1.0f, "y", 1.0f, "delay", delay, 
		                                        "time", 0.25f, "easetype", "easeOutBack"));
		// Uses the same delay as the sign's scale-up, so the sign appears as the coconut starts to
		// fall.
		Invoke("EnableFalling", delay);
	}

	void EnableFalling() {
		// The collision branches use AudioPlayer, and the coconut moves only after this lookup has
		// run.
		AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayerScript>();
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
		isReadyToFall = true;
	}

	// Update is called once per frame
	void Update () {
		if (!isReadyToFall) {
			return;	
		}
		transform.Translate(0.0f, -step * Time.deltaTime, 0.0f);
	}

	void OnTriggerEnter2D(Collider2D other) {

		if (other.name == "Floor") {
			GameObject impactParticle = (GameObject)Instantiate(ImpactParticlePrefab);
			// The particle is placed 0.65 below the coconut's centre.
			impactParticle.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y - 0.65f);
			// iTween sends DestroyMe to the sign itself once it has shrunk, so the sign outlives
			// the coconut briefly and then removes itself.
			iTween.ScaleTo(warningSign, iTween.Hash("x", 0.0001f, "y", 0.0001f, "time", 0.25f, 
			                                        "easetype", "easeInBack", "oncomplete", "DestroyMe"));
			AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.CocoFloorImpact);
			Destroy(cocoShadow);
			Destroy(gameObject);

		}

		if (other.tag == "Bird") {

			other.GetComponent<BirdScript>().PassOut();
			
			GameObject impactParticle = (GameObject)Instantiate(ImpactParticlePrefab);
			impactParticle.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y - 0.65f);
			iTween.ScaleTo(warningSign, iTween.Hash("x", 0.0001f, "y", 0.0001f, "time", 0.25f, 
			                                        "easetype", "easeInBack", "oncomplete", "DestroyMe"));
			AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.CocoBirdImpact);
			Destroy(cocoShadow);
			Destroy(gameObject);

		}

	}

}

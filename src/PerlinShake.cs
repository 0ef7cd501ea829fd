using UnityEngine;
using System.Collections;
using Util;

/// <summary>
/// Camera shake driven by Perlin noise; in the inspector, setting test to true plays one shake.
/// </summary>
public class PerlinShake : MonoBehaviour {

    public bool test;
	public float duration = 0.5f;
	public float speed = 1.0f;
	public float magnitude = 0.1f;

	private Vector3 originalCamPos;
	private bool isShaking;

	public void PlayShake() {
		// Stops a shake that is already running and puts the camera back first, so a new one does
		// not start from a camera position that is still offset.
		StopAllCoroutines();
		if (isShaking) {
			Camera.main.transform.position = originalCamPos;
		}
		StartCoroutine("Shake");
	}

	void Update() {
		if (test) {
			test = false;
			PlayShake();
		}
	}

	IEnumerator Shake () {

		float elapsed = 0.0f;

		originalCamPos = Camera.main.transform.position;
		isShaking = true;

		float randomStart = Random.Range(-1000.0f, 1000.0f);
		
		while (elapsed < duration) {
			
			elapsed += Time.deltaTime;			
			
			float percentComplete = elapsed / duration;			
			// Full strength for the first half of the shake, then a straight drop to zero; at 75%
			// complete the damper is 0.5.
			float damper = 1.0f - Mathf.Clamp(2.0f * percentComplete - 1.0f, 0.0f, 1.0f);
			
			// map noise to [-1, 1]
			float alpha = randomStart + speed * percentComplete;
			float x = Noise.GetNoise(alpha, 0.0, 0.0) * 2.0f - 1.0f;
			float y = Noise.GetNoise(0.0, alpha, 0.0) * 2.0f - 1.0f;
			
			x *= magnitude * damper;
			y *= magnitude * damper;
			
			// Offsets from the origin, not from originalCamPos, so the camera is taken to sit at x
			// and y zero.
			Camera.main.transform.position = new Vector3(x, y, originalCamPos.z);
			
			yield return null;
		}
		
		Camera.main.transform.position = originalCamPos;
		isShaking = false;
	}

}

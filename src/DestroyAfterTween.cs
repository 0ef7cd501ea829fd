/*
 * Destroys its object when a tween's oncomplete sends DestroyMe.
 */
using UnityEngine;

public class DestroyAfterTween : MonoBehaviour {

	public void DestroyMe() {
		Destroy(gameObject);
	}
}

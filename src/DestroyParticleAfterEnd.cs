using UnityEngine;

/// <summary>
/// Removes a one-shot effect once its "idle" clip stops playing, so that clip must not loop.
/// </summary>
public class DestroyParticleAfterEnd : MonoBehaviour {

	private tk2dSpriteAnimator animator;

	// Use this for initialization
	void Start () {
		animator = gameObject.GetComponent<tk2dSpriteAnimator>();
		animator.Play("idle");
	}
	
	// Update is called once per frame
	void Update () {
		if (!animator.IsPlaying("idle")) {
			Destroy(gameObject);
		}
	}
}

/*
 * Keeps a shadow under a followed object. A plain shadow sits at ground height and shrinks as its
 * object rises. A foot shadow only tracks the object's x and handles bird overlaps through trigger
 * callbacks.
 */
using UnityEngine;

public class ShadowScript : MonoBehaviour {

	[SerializeField]
	private GameObject FollowObject;
	[SerializeField]
	private bool isRhinoFootShadow;

	private float startScale;

	// Use this for initialization
	void Start () {
		// The scale set in the editor is the shadow's size when the object is on the ground.
		startScale = gameObject.transform.localScale.x;
		if(!isRhinoFootShadow){
			gameObject.transform.localScale = new Vector2(0,0);
			gameObject.transform.position = new Vector2(gameObject.transform.position.x,-2.7f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Every shadow follows the object's x, including foot shadows.
		gameObject.transform.position = new Vector2(FollowObject.transform.position.x,gameObject.transform.position.y);

		if(isRhinoFootShadow)
			return;

		if(Mathf.Abs(FollowObject.transform.position.y - gameObject.transform.position.y) > 0 && FollowObject.transform.position.y < 2f){
			// Shadow at y = -2.7, startScale 1, object at -0.7: gap 2, scale 1 - 2 * 0.25 = 0.5.
			float scale = startScale -  Mathf.Abs(( gameObject.transform.position.y - FollowObject.transform.position.y))*0.25f;
			gameObject.transform.localScale = new Vector2(scale,scale);
		}else{
			// Hidden when the object is exactly level with the shadow, or at y 2 or above.
			gameObject.transform.localScale = new Vector2(0,0);
		}
	}

	public void SetGameObjectToFollow(GameObject objectToFollow){
		FollowObject = objectToFollow;
	}

	void OnTriggerEnter2D(Collider2D other) {
		if(!isRhinoFootShadow)
			return;
		
		// A bird under the foot's shadow turns dark and makes the followed foot smash.
		if(other.tag == "Bird"){
			other.GetComponent<BirdScript>().PaintDark();
			FollowObject.GetComponent<FootScript>().Smash();
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if(!isRhinoFootShadow)
			return;
		
		if(other.tag == "Bird"){
			other.GetComponent<BirdScript>().PaintWhite();
		}
	}
}

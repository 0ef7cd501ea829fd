/*
 * Slides two panels together or apart to cover a scene change, with a label that scales between
 * them and a slide sound. InTransition closes the panels, saves the scene name and loads that
 * scene 1.35 s later through an Invoke. OutTransition starts with the panels closed and opens them
 * after a pause.
 */
using UnityEngine;

public class TransitionScript : MonoBehaviour {

	[SerializeField]
	private GameObject TopPanel;
	[SerializeField]
	private GameObject DownPanel;
	[SerializeField]
	private GameObject DAlabel;

	private string currentScene;

	[SerializeField]
	private AudioClip TransisionSlideSFX;
	// Use this for initialization
	void Start () {
	} 

	public void OutTransition(){
		// Snaps the panels shut at y = 0 so the opening can run from the closed state.
		TopPanel.transform.position = new Vector2(TopPanel.transform.position.x, 0);
		DownPanel.transform.position = new Vector2(TopPanel.transform.position.x, 0);	
		// The 1.1 s delay leaves time for the label to collapse first, which starts at 0.35 s and
		// ends by 0.6 s.
		iTween.MoveTo(TopPanel, iTween.Hash("y",10,"time",0.35f,"delay",1.1f,"easetype","easeInSine"));
		iTween.MoveTo(DownPanel, iTween.Hash("y",-10,"time",0.35f,"delay",1.1f,"easetype","easeInSine"));
		DAlabel.transform.localScale = new Vector2(1f,1f);
		iTween.ScaleTo(DAlabel, iTween.Hash("x",1f,"y",0.0001f,"delay", 0.35f,"time",0.25f,"easetype","easeInBack"));
		// Timed just after the panels start sliding at 1.1 s.
		Invoke("PlaySlideOutSFX",1.15f);
	}

	private void PlaySlideOutSFX(){
		GetComponent<AudioSource>().PlayOneShot(TransisionSlideSFX);
	}
	
	public void InTransition(string scene){
		GetComponent<AudioSource>().PlayOneShot(TransisionSlideSFX);
		// Kept in a field because GoToScene is called later through Invoke and takes no arguments.
		currentScene = scene;
		iTween.MoveTo(TopPanel, iTween.Hash("y",0,"time",0.35f,"easetype","easeInSine"));
		iTween.MoveTo(DownPanel, iTween.Hash("y",0,"time",0.35f,"easetype","easeInSine"));
		DAlabel.transform.localScale = new Vector2(1f,0.0001f);
		iTween.ScaleTo(DAlabel, iTween.Hash("x",1f,"y",1f,"delay", 0.5f,"time",0.25f,"easetype","easeOutBack"));
		// Puts the panels off-screen at 8 and -8 so the moves queued above slide them in to 0.
		TopPanel.transform.position = new Vector2(TopPanel.transform.position.x, 8f);
		DownPanel.transform.position = new Vector2(TopPanel.transform.position.x, -8f);
		// Waits past the 0.35 s slide and the label's 0.5 s delay plus 0.25 s growth before
		// loading.
		Invoke("GoToScene",1.35f);
	}

	private void GoToScene(){
		Application.LoadLevel(currentScene);
	}
}

/*
 * Shows the game-over summary and records a new best score. AnimateSummaryPanel reads the saved
 * best from PlayerPrefs and fills in the labels. When the score is a record, it saves the score,
 * reports it to the leaderboard, shows the trophy and sets a flag. It then shrinks every element
 * and scales them back in one by one. When the bird's tween ends, it plays the record sound, but
 * only if the flag is set. DeanimateSummaryPanel shrinks the elements in roughly the reverse
 * order.
 */
using UnityEngine;

public class SummaryPanelScript : MonoBehaviour {

	[SerializeField]
	private GameObject GameOverLabel;
	[SerializeField]
	private GameObject SummaryPanel;
	[SerializeField]
	private GameObject YourScoreLabel;
	[SerializeField]
	private GameObject BestScoreLabel;
	[SerializeField]
	private GameObject ResetButton;
	[SerializeField]
	private GameObject SummaryBird;
	[SerializeField]
	private GameObject Trophy;

	private int YourScore;
	private int BestScore;

	private AudioPlayerScript AudioPlayer;
	private bool isRecord;
	// Use this for initialization
	void Start () {
	}
	
	public void AnimateSummaryPanel(int score){

		// The audio player is found by object name on each call.
		AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayerScript>();
		Trophy.SetActive(false);

		YourScore = score;
		// PlayerPrefs.GetInt returns 0 when no best score has been saved, so the first game that
		// scores above 0 counts as a record.
		BestScore = PlayerPrefs.GetInt("BestScore");

		YourScoreLabel.GetComponent<tk2dTextMesh>().text = "YOUR SCORE\n" + YourScore.ToString();
		BestScoreLabel.GetComponent<tk2dTextMesh>().text = "BEST SCORE\n" + BestScore.ToString();

		// Only a strictly higher score counts: equal to the best leaves the label, trophy and flag
		// unchanged.
		if(BestScore < YourScore)
		{
			BestScore = YourScore;
			PlayerPrefs.SetInt("BestScore", BestScore);
			Social.ReportScore(BestScore, "rs_main_leaderboard", SuccessCheck);
			Trophy.SetActive(true);
			// Replaces the best-score text set just above.
			BestScoreLabel.GetComponent<tk2dTextMesh>().text = "NEW RECORD";
			isRecord = true;
		}


		// All elements start this small so the scale-ups below can grow them into view.
		SummaryPanel.transform.localScale = new Vector2(0.0001f,0.0001f);
		GameOverLabel.transform.localScale = new Vector2(0.0001f,0.0001f);
		YourScoreLabel.transform.localScale = new Vector2(0.0001f,0.0001f);
		BestScoreLabel.transform.localScale = new Vector2(0.0001f,0.0001f);
		ResetButton.transform.localScale = new Vector2(0.0001f,0.0001f);
		SummaryBird.transform.localScale = new Vector2(0.0001f,0.0001f);
		
		// The delays 0, 0.25, 0.35, 0.5, 0.75 and 1 s make the elements appear one after another,
		// with the reset button last.
		iTween.ScaleTo(GameOverLabel, iTween.Hash("x",1f,"y",1f,"delay", 0f, "time",0.25f,"easetype","easeOutBack"));
		iTween.ScaleTo(SummaryPanel, iTween.Hash("x",1f,"y",1f,"delay", 0.25f, "time",0.25f,"easetype","easeOutBack"));
		iTween.ScaleTo(YourScoreLabel, iTween.Hash("x",1f,"y",1f,"delay", 0.35f, "time",0.25f,"easetype","easeOutBack"));
		iTween.ScaleTo(BestScoreLabel, iTween.Hash("x",1f,"y",1f,"delay", 0.5f, "time",0.25f,"easetype","easeOutBack"));		
		iTween.ScaleTo(SummaryBird, iTween.Hash("x",1f,"y",1f,"delay", 0.75f, "time",0.25f,"easetype","easeOutBack","oncomplete","PlayBestScore_SFX","oncompletetarget",gameObject));
		iTween.ScaleTo(ResetButton, iTween.Hash("x",1f,"y",1f,"delay", 1f, "time",0.25f,"easetype","easeOutBack"));
	}

	/// <summary>
	/// Callback for the leaderboard report; it only writes the result to the log.
	/// </summary>
	private static void SuccessCheck (bool result) {
		if (result) {
			Debug.Log("score submission successful");
		} else {
			Debug.Log("score submission failed");
		}
	}

	public void DeanimateSummaryPanel(){
		// The delays reverse the entry order: the reset button goes first at 0 s and the game-over
		// label last at 0.6 s.
		iTween.ScaleTo(SummaryPanel, iTween.Hash("x",0.0001f,"y",0.0001f,"delay", 0.3f, "time",0.25f,"easetype","easeInBack"));
		iTween.ScaleTo(GameOverLabel, iTween.Hash("x",0.0001f,"y",0.0001f,"delay", 0.6f, "time",0.25f,"easetype","easeInBack"));
		iTween.ScaleTo(YourScoreLabel, iTween.Hash("x",0.0001f,"y",0.0001f,"delay", 0.45f, "time",0.25f,"easetype","easeInBack"));
		iTween.ScaleTo(BestScoreLabel, iTween.Hash("x",0.0001f,"y",0.0001f,"delay", 0.3f, "time",0.25f,"easetype","easeInBack"));
		iTween.ScaleTo(SummaryBird, iTween.Hash("x",0.0001f,"y",0.0001f,"delay", 0.15f, "time",0.25f,"easetype","easeInBack"));
		iTween.ScaleTo(ResetButton, iTween.Hash("x",0.0001f,"y",0.0001f,"delay", 0f, "time",0.25f,"easetype","easeInBack"));
	}

	private void PlayBestScore_SFX(){
		if(!isRecord)
			return;
		AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.BestScore);
	}
}

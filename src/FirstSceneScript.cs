using UnityEngine;
using UnityEngine.SceneManagement;
using ChartboostSDK;

/// <summary>
/// Kept across scene loads so the counter lives for the whole session; it caches an ad, then loads
/// the game scene after half a second.
/// </summary>
public class FirstSceneScript : MonoBehaviour {

	private int InterstitialCouter=1;

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad(gameObject);
		Chartboost.cacheInterstitial( CBLocation.HomeScreen );
		Invoke("LoadGameScene", 0.5f);
	}

	void LoadGameScene() {
		SceneManager.LoadScene("GameScene");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ShowInterstitial() {
		// The counter starts at 1, so an ad shows on the 3rd, 6th, 9th call and so on.
		if (InterstitialCouter%3 == 0) {
			Debug.Log("Show Interstitial");
			Chartboost.showInterstitial( CBLocation.HomeScreen );
		}
		InterstitialCouter++;
	}
}

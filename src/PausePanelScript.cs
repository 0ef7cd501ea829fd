/*
 * Keeps the pause panel's two mute buttons matching the global AudioListener volume; its press
 * handlers flip both buttons and set the volume to 0 or 1.
 */
using UnityEngine;

public class PausePanelScript : MonoBehaviour {

    [SerializeField]
    GameObject MuteOnButton;
    [SerializeField]
    GameObject MuteOffButton;

	// Use this for initialization
	void Start () {      
        SetMuteButtonState();
	}

    /// <summary>
    /// Exactly 1 counts as sound on. GameSceneScript.PauseGame calls this so menu changes show on
    /// the panel.
    /// </summary>
    public void SetMuteButtonState() {
        if (AudioListener.volume == 1.0f)
        {
            MuteOnButton.SetActive(true);
            MuteOffButton.SetActive(false);
        }
        else
        {
            MuteOnButton.SetActive(false);
            MuteOffButton.SetActive(true);
        }
    }
	
    private void MuteOnBtnPress()
    {
        MuteOnButton.SetActive(false);
        MuteOffButton.SetActive(true);
        AudioListener.volume = 0f;
    }

    private void MuteOffBtnPress()
    {
        MuteOnButton.SetActive(true);
        MuteOffButton.SetActive(false);
        AudioListener.volume = 1f;
    }
}

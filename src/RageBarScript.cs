/*
 * Runs the in-game bar that times a run and paces its levels. StartTimer starts a one-second
 * counter, whose count becomes the run's FinalScore, and calls NextLevel. NextLevel raises
 * GameSceneScript.CurrentLevel and fills the rage gauge from 0 to 100 over 6 + 2 × level seconds.
 * When the fill completes, a level-up animation plays and the next level begins 1 s later, so
 * levels chain until StopProgressTheBirdIsDead cancels the timers and tweens. A separate stamina
 * gauge refills over a given time and sets isStaminaReady, which GameSceneScript checks before
 * accepting a tap.
 */
using UnityEngine;

public class RageBarScript : MonoBehaviour
{   
    /// <summary>
    /// Found in Start through the object named ScriptObject; NextLevel reads and increments its
    /// CurrentLevel.
    /// </summary>
    private GameSceneScript TheGameScript;

    [SerializeField]
    private tk2dClippedSprite RageGauge;

    [SerializeField]
    private tk2dClippedSprite StaminaGauge;

    [SerializeField]
    private GameObject ReadyLabel;

    [SerializeField]
    private GameObject TimeCounter;

    [SerializeField]
    private GameObject LevelUpLabel;

    [SerializeField]
    private GameObject LevelLabel;

    /// <summary>
    /// Seconds counted since StartTimer; FinalScore mirrors it after every tick so GameOver can
    /// read the score.
    /// </summary>
    private int secondCounter;
    
    /// <summary>
    /// True once the stamina gauge is full. Update or ResetStaminaFinish sets it, and
    /// ResetStaminaGauge clears it.
    /// </summary>
    public bool isStaminaReady;
    public int FinalScore;

    private AudioPlayerScript AudioPlayer;
	
    // Use this for initialization
    void Start()
    {
        // The level-up label starts with zero width so ChangeValueToOnComplete can grow it.
        LevelUpLabel.transform.localScale = new Vector2(0f, 1f);
        // Both lookups are by object name, so the scene needs objects named ScriptObject and
        // AudioPlayer carrying these components.
        TheGameScript = GameObject.Find("ScriptObject").GetComponent<GameSceneScript>();
        AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioPlayerScript>();
    }

    // START TIMER CAUSE THE GAME STARTED
    public void StartTimer()
    {
        // First tick 1 s after the start, then one every second.
        InvokeRepeating("Countdown", 1f, 1f);
        // Empties the rage gauge before the first level's fill.
        RageGauge.ClipRect = new Rect(0f, 0f, 0f, 1f);
        NextLevel();
    }

    // GET NEXT LEVEL
    private void NextLevel()
    {
        // The next-level sound is skipped while CurrentLevel is still 0.
        if(TheGameScript.CurrentLevel > 0)
            AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.NextLevel);
        
        TheGameScript.CurrentLevel++;
        
        LevelLabel.transform.localScale = new Vector2(0f, 1f);

        iTween.ScaleTo(LevelLabel, iTween.Hash(
                            "x", 1f,
                            "y", 1f,
                            "time", 0.25f,
                            "easetype", "easeOutBack"
        ));

        iTween.ScaleTo(LevelUpLabel, iTween.Hash(
                    "x", 0f,
                    "y", 1f,
                    "time", 0.25f,
                    "easetype", "easeInBack"
        ));

        LevelLabel.GetComponent<tk2dTextMesh>().text = "LEVEL " + TheGameScript.CurrentLevel;

        // Fill duration grows with the level: level 1 takes 6 + 2 × 1 = 8 s, and level 3 takes 12
        // s.
        ChangeValueTo(0, 100, 6 + 2 * TheGameScript.CurrentLevel);
    }
    
    // TIMER FUNCTION FOR BIRD
    private void Countdown()
    {
        secondCounter++;
        FinalScore = secondCounter;
        TimeCounter.GetComponent<tk2dTextMesh>().text = secondCounter.ToString();
    }

    private void Update()
    {   
        // While stamina isn't ready, a gauge clipped to full width or more is snapped to exactly
        // full and the ready state is shown; narrower widths are left to the refill tween.
        if (isStaminaReady)
            return;

        if (StaminaGauge.ClipRect.width < 1.0f)
        {

        }
        else
        {
            StaminaGauge.ClipRect = new Rect(0f, 0f, 1f, 1f);
            ReadyLabel.SetActive(true);
            
            iTween.PunchScale(ReadyLabel, iTween.Hash(
                "x", 0.25f,
                "y", 0.25f,
                "time", 0.25f
            ));

            isStaminaReady = true;
        }
    }

    public void ResetStaminaGauge(float sleepTime)
    {
        ReadyLabel.SetActive(false);
        isStaminaReady = false;
        StaminaGauge.ClipRect = new Rect(0f, 0f, 0f, 1f);

        // Animates 1 to 100 over sleepTime seconds. Each step sets the clip width to value / 100,
        // so 50 shows half the gauge, and ResetStaminaFinish runs at the end.
        iTween.ValueTo(gameObject, iTween.Hash(
                    "from", 1,
                    "to", 100,
                    "time", sleepTime,
                    "onupdatetarget", gameObject,
                    "onupdate", "ResetStaminaUpdateCallBack",
                    "easetype", iTween.EaseType.linear,
                    "oncomplete", "ResetStaminaFinish"
        ));
    }

    private void ResetStaminaUpdateCallBack(int newValue)
    {
        StaminaGauge.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, 0f, newValue / 100f, 1f);
    }

    private void ResetStaminaFinish()
    {
        AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.StaminaReady);
        ReadyLabel.SetActive(true);
        
        iTween.PunchScale(ReadyLabel, iTween.Hash(
                "x", 0.25f,
                "y", 0.25f,
                "time", 0.25f
        ));

        isStaminaReady = true;
    }

    public void ChangeValueTo(float fromVal, float toVal, float time)
    {
        iTween.ValueTo(gameObject, iTween.Hash(
                    "from", fromVal,
                    "to", toVal,
                    "time", time,
                    "onupdatetarget", gameObject,
                    "onupdate", "ChangeValueToOnUpdateCallBack",
                    "easetype", iTween.EaseType.linear,
                    "oncomplete", "ChangeValueToOnComplete"
        ));
    }

    private void ChangeValueToOnUpdateCallBack(float newValue)
    {
        RageGauge.GetComponent<tk2dClippedSprite>().ClipRect = new Rect(0f, 0f, newValue / 100f, 1f);
    }

    /// <summary>
    /// Runs when the rage gauge is full: it plays the level-up sound and label and collapses the
    /// level label. The next level starts 1 s later by name, so StopProgressTheBirdIsDead can
    /// cancel it.
    /// </summary>
    private void ChangeValueToOnComplete()
    {
        AudioPlayer.PlaySFX(AudioPlayerScript.AudioSFX.LevelUp);

        iTween.ScaleTo(LevelUpLabel, iTween.Hash(
                            "x", 1f,
                            "y", 1f,
                            "time", 0.25f,
                            "easetype", "easeOutBack"
        ));

        iTween.ScaleTo(LevelLabel, iTween.Hash(
                   "x", 0f,
                   "y", 1f,
                   "time", 0.15f,
                   "easetype", "easeInBack"
        ));

        Invoke("GoToNextLevel", 1f);
    }

    // LAUNCH NEXT LEVEL
    private void GoToNextLevel()
    {
        NextLevel();
    }

    //DEANIMATE RAGE BAR 
    public void DeanimateRageBar()
    {
        iTween.ScaleTo(TimeCounter, iTween.Hash(
                        "x", 0.0001f,
                        "y", 0.0001f,
                        "time", 0.25f,
                        "easetype", "easeInBack"
        ));

        // Collapses the whole bar's height once the time counter has shrunk.
        iTween.ScaleTo(gameObject, iTween.Hash(
                        "x", 1.1f,
                        "y", 0.0001f,
                        "delay", 0.25f,
                        "time", 0.25f,
                        "easetype", "easeInBack"
        ));
    }

    public void StopProgressTheBirdIsDead()
    {
        CancelInvoke("Countdown");
        CancelInvoke("GoToNextLevel");
        // Both the rage and stamina ValueTo tweens are attached to this object, so stopping its
        // tweens halts both and no further level-up fires.
        iTween.Stop(gameObject);
    }
}

/*
 * Drives the game scene's menu, play, pause and end states from one component. Start shrinks every
 * menu element to near-zero scale, AnimateGUI grows them back in a staggered sequence, and
 * DeanimateGUI shrinks them again before a dialog or a run begins. Pressing play hides the menu
 * and starts the ready sequence after 0.75 s. The public StartToPlay then starts the rage bar
 * timer, coconut spawning and tap input. During a run, Update turns taps into one-step left or
 * right moves only while isGameStarted is true and the rage bar reports stamina ready.
 * SmashTheBird and GameOver end the run and pass the rage bar's score to the summary panel,
 * pausing sets Time.timeScale to zero, and reset reloads the scene through the transition object.
 */
using System;
using UnityEngine;

public class GameSceneScript : MonoBehaviour
{
    [SerializeField]
    private GameObject LogoRhino;

    [SerializeField]
    private GameObject LogoSmash;

    [SerializeField]
    private GameObject LogoBird;

    [SerializeField]
    private GameObject CoverSprite;

    [SerializeField]
    private GameObject SummaryPanel;

    [SerializeField]
    private GameObject TransitionObject;

    [SerializeField]
    private GameObject PlayButton;

    [SerializeField]
    private GameObject RateButton;

    [SerializeField]
    private GameObject LeaderboardButton;


    [SerializeField]
    private GameObject MuteOnButton;

    [SerializeField]
    private GameObject MuteOffButton;

    [SerializeField]
    private GameObject PauseButton;

    [SerializeField]
    private GameObject PausePanel;

    [SerializeField]
    private GameObject BestScoreHolder;

    [SerializeField]
    private GameObject BestScoreLabel;

    [SerializeField]
    private GameObject TapHereHint;

    [SerializeField]
    private GameObject RateMeDialog;

    [SerializeField]
    private GameObject QuitDialog;

    [SerializeField]
    private GameObject RageBar;

    [SerializeField]
    private GameObject ReadySteadyGo;


    /// <summary>
    /// Gates tap input in Update and coconut spawning. StartToPlay and resume set it; pause, death,
    /// game over and reset clear it.
    /// </summary>
    public bool isGameStarted;
    /// <summary>
    /// Routes the Escape key: while the rate dialog is open, Escape closes it instead of opening
    /// the quit dialog.
    /// </summary>
    private bool isRateDialogueShow;
    /// <summary>
    /// Set by the first counted tap of a run. ShowHint checks it, so the tap hint never appears
    /// once the player has already tapped.
    /// </summary>
    private bool isPlayerInteract;

    /// <summary>
    /// RageBarScript raises this each time a level begins, and SpawnACoconut reads it to choose how
    /// many coconuts fall.
    /// </summary>
    public int CurrentLevel;
    /// <summary>
    /// Copied from the rage bar's FinalScore at game over.
    /// </summary>
    private int GameScore;

    [SerializeField]
    private GameObject TheBird, CoconutPrefab, RhinoFoot, BackRhinoFoot;

    private AudioSource AudioPlayer;

    [SerializeField]
    AudioClip StartGameSFX, GameOverSFX, PadumTssSFX;

    /// <summary>
    /// Object named FirstGameObjet, if the scene has one; looked up once in Start.
    /// </summary>
    private GameObject FirstGO;
    /// <summary>
    /// Cleared when play is pressed, after which Escape no longer opens the quit dialog or closes
    /// the rate dialog.
    /// </summary>
    bool canIQuit = true;


    // Use this for initialization
    void Start()
    {
        // The leaderboard button starts inactive, even though AnimateGUI and DeanimateGUI still
        // tween its scale.
        LeaderboardButton.SetActive(false);
        // Time.timeScale is global and PauseGame sets it to 0, so the scene restores normal speed
        // whenever it starts.
        Time.timeScale = 1.0f;
        Application.targetFrameRate = 60;

        // A null result skips the ShowInterstitial call, so the scene also runs when no such
        // object exists.
        FirstGO = GameObject.Find("FirstGameObjet");
        if (FirstGO)
        {
            FirstGO.GetComponent<FirstSceneScript>().ShowInterstitial();
        }

        TransitionObject.GetComponent<TransitionScript>().OutTransition();

        isGameStarted = false;
        AudioPlayer = gameObject.GetComponent<AudioSource>();

        // Every menu element, dialog and in-game widget starts shrunk to near-zero scale, so the
        // later ScaleTo tweens can grow each one into view.
        LogoRhino.transform.localScale = new Vector2(0.0001f, 0.0001f);
        LogoBird.transform.localScale = new Vector2(0.0001f, 0.0001f);
        LogoSmash.transform.localScale = new Vector2(0.0001f, 0.0001f);

        PlayButton.transform.localScale = new Vector2(0.0001f, 0.0001f);
        RateButton.transform.localScale = new Vector2(0.0001f, 0.0001f);
        MuteOnButton.transform.localScale = new Vector2(0.0001f, 0.0001f);
        MuteOffButton.transform.localScale = new Vector2(0.0001f, 0.0001f);

        RateMeDialog.transform.localScale = new Vector2(0.0001f, 0.0001f);
        QuitDialog.transform.localScale = new Vector2(0.0001f, 0.0001f);
        TapHereHint.transform.localScale = new Vector2(0.0001f, 0.0001f);
        LeaderboardButton.transform.localScale = new Vector2(0.0001f, 0.0001f);

        PauseButton.transform.localScale = new Vector2(0.0001f, 0.0001f);
        RageBar.transform.localScale = new Vector2(0.0001f, 0.0001f);
        PausePanel.transform.localScale = new Vector2(0.0001f, 0.0001f);

        // Full width but near-zero height, so the best score holder unrolls vertically rather than
        // growing from a point.
        BestScoreHolder.transform.localScale = new Vector2(1f, 0.0001f);

        // Exact comparison: only a volume of exactly 1 counts as sound on, and any other value,
        // including 0, shows the mute-off button.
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

        AnimateGUI();

        // PlayerPrefs.GetInt returns 0 when the key is absent, so a first launch hides the best
        // score holder.
        int bestScore = PlayerPrefs.GetInt("BestScore");
        if (bestScore > 0)
        {
            BestScoreHolder.SetActive(true);
            BestScoreLabel.GetComponent<tk2dTextMesh>().text = "BEST SCORE " + bestScore.ToString();
        }
        else
        {
            BestScoreHolder.SetActive(false);
        }


    }

    private void AnimateGUI()
    {
        // Stopping tweens first keeps a new scale-up from competing with a scale-down still
        // running, for example when a dialog is cancelled right after DeanimateGUI. It also clears
        // LogoSmash's looping punch before it is added again below, so repeated calls don't stack
        // loops.
        iTween.Stop(LogoRhino);
        iTween.Stop(LogoSmash);
        iTween.Stop(LogoBird);
        iTween.Stop(PlayButton);
        iTween.Stop(MuteOnButton);
        iTween.Stop(MuteOffButton);
        iTween.Stop(RateButton);

        // Re-enables the buttons that DeanimateGUI disabled.
        PlayButton.GetComponent<tk2dButton>().enabled = true;
        RateButton.GetComponent<tk2dButton>().enabled = true;
        MuteOnButton.GetComponent<tk2dButton>().enabled = true;
        MuteOffButton.GetComponent<tk2dButton>().enabled = true;

        // Delays stagger the entrance: play button at 0.25 s, rhino logo and best score at 0.35 s,
        // mute and rate buttons at 0.45 s, smash logo at 0.55 s, bird logo and leaderboard at 0.75
        // s, each taking 0.25 s.
        iTween.ScaleTo(PlayButton, iTween.Hash(
                               "x", 1f,
                               "y", 1f,
                               "delay", 0.25f,
                               "time", 0.25f,
                               "easetype", "easeOutBack"
        ));

        iTween.ScaleTo(LogoRhino, iTween.Hash(
                               "x", 1f,
                               "y", 1f,
                               "delay", 0.35f,
                               "time", 0.25f,
                               "easetype", "easeOutBack"
        ));

        iTween.ScaleTo(MuteOnButton, iTween.Hash(
                               "x", 1f,
                               "y", 1f,
                               "delay", 0.45f,
                               "time", 0.25f,
                               "easetype", "easeOutBack"
        ));

        iTween.ScaleTo(MuteOffButton, iTween.Hash(
                               "x", 1f,
                               "y", 1f,
                               "delay", 0.45f,
                               "time", 0.25f,
                               "easetype", "easeOutBack"
        ));

        iTween.ScaleTo(RateButton, iTween.Hash(
                               "x", 1f,
                               "y", 1f,
                               "delay", 0.45f,
                               "time", 0.25f,
                               "easetype", "easeOutBack"
        ));

        iTween.ScaleTo(LogoSmash, iTween.Hash(
                               "x", 1f,
                               "y", 1f,
                               "delay", 0.55f,
                               "time", 0.25f,
                               "easetype", "easeOutBack"
        ));

        // After 3.5 s the smash logo pulses by 0.15 in a 1.25 s loop that runs until iTween.Stop
        // is called on it.
        iTween.PunchScale(LogoSmash, iTween.Hash(
                            "x", 0.15f,
                            "y", 0.15f,
                            "time", 1.25f,
                            "delay", 3.5f,
                            "easetype", iTween.EaseType.linear,
                            "looptype", iTween.LoopType.loop
                          ));

        iTween.ScaleTo(LogoBird, iTween.Hash(
                                "x", 1f,
                               "y", 1f,
                               "delay", 0.75f,
                               "time", 0.25f,
                               "easetype", "easeOutBack"
        ));

        iTween.ScaleTo(BestScoreHolder, iTween.Hash(
                               "x", 1f,
                               "y", 1f,
                               "delay", 0.35f,
                               "time", 0.25f,
                               "easetype", "easeOutBack"
        ));

        iTween.ScaleTo(LeaderboardButton, iTween.Hash(
                        "x", 1f,
                        "y", 1f,
                        "delay", 0.75f,
                        "time", 0.25f,
                        "easetype", "easeOutBack"
        ));
    }

    private void DeanimateGUI()
    {
        // Both dialogs are moved to their parked heights here. Callers that show a dialog must
        // therefore set its position after calling this method, as RateBtnPress and
        // ShowQuitDialogue do.
        RateMeDialog.transform.position = new Vector2(RateMeDialog.transform.position.x, 7f);
        QuitDialog.transform.position = new Vector2(QuitDialog.transform.position.x, 12f);

        iTween.Stop(LogoRhino);
        iTween.Stop(LogoSmash);
        iTween.Stop(LogoBird);
        iTween.Stop(PlayButton);
        iTween.Stop(MuteOnButton);
        iTween.Stop(MuteOffButton);
        iTween.Stop(RateButton);

        // Buttons are disabled so nothing can be pressed while they shrink.
        PlayButton.GetComponent<tk2dButton>().enabled = false;
        RateButton.GetComponent<tk2dButton>().enabled = false;
        MuteOnButton.GetComponent<tk2dButton>().enabled = false;
        MuteOffButton.GetComponent<tk2dButton>().enabled = false;

        // Exit delays run roughly in reverse of AnimateGUI: best score at 0 s, bird logo and
        // leaderboard at 0.05 s, smash logo at 0.1 s, rate button at 0.15 s, and the rest at 0.2
        // s.
        iTween.ScaleTo(PlayButton, iTween.Hash(
                               "x", 0.0001f,
                               "y", 0.0001f,
                               "delay", 0.2f,
                               "time", 0.25f,
                               "easetype", "easeInBack"
        ));

        iTween.ScaleTo(LogoRhino, iTween.Hash(
                               "x", 0.0001f,
                               "y", 0.0001f,
                               "delay", 0.2f,
                               "time", 0.25f,
                               "easetype", "easeInBack"
        ));



        iTween.ScaleTo(MuteOnButton, iTween.Hash(
                               "x", 0.0001f,
                               "y", 0.0001f,
                               "delay", 0.2f,
                               "time", 0.25f,
                               "easetype", "easeInBack"
        ));

        iTween.ScaleTo(MuteOffButton, iTween.Hash(
                               "x", 0.0001f,
                               "y", 0.0001f,
                               "delay", 0.2f,
                               "time", 0.25f,
                               "easetype", "easeInBack"
        ));

        iTween.ScaleTo(RateButton, iTween.Hash(
                               "x", 0.0001f,
                               "y", 0.0001f,
                               "delay", 0.15f,
                               "time", 0.25f,
                               "easetype", "easeInBack"
        ));

        iTween.ScaleTo(LogoSmash, iTween.Hash(
                               "x", 0.0001f,
                               "y", 0.0001f,
                               "delay", 0.1f,
                               "time", 0.25f,
                               "easetype", "easeInBack"
        ));

        iTween.ScaleTo(LogoBird, iTween.Hash(
                        "x", 0.0001f,
                        "y", 0.0001f,
                        "delay", 0.05f,
                        "time", 0.25f,
                        "easetype", "easeInBack"
        ));

        // Collapses only the height, returning the holder to the state Start left it in.
        iTween.ScaleTo(BestScoreHolder, iTween.Hash(
                        "x", 1f,
                        "y", 0.0001f,
                        "delay", 0f,
                        "time", 0.25f,
                        "easetype", "easeInBack"
        ));

        iTween.ScaleTo(LeaderboardButton, iTween.Hash(
                        "x", 0.0001f,
                        "y", 0.0001f,
                        "delay", 0.05f,
                        "time", 0.25f,
                        "easetype", "easeInBack"
        ));
    }

    /// <summary>
    /// Invoked by name 0.75 s after the play press, once the menu's shrink delays have passed;
    /// plays the start sound and begins the ReadySteadyGo label animation.
    /// </summary>
    private void StartGame()
    {
        AudioPlayer.PlayOneShot(StartGameSFX);

        ReadySteadyGo.GetComponent<ReadySteadyGoScript>().AnimateLabels();
    }

    /// <summary>
    /// Public entry that begins gameplay. All steps run in one frame, with spawning, the back-foot
    /// bounce, the bar growth and the hint following on timers or tweens.
    /// </summary>
    public void StartToPlay()
    {
        TheBird.GetComponent<BirdScript>().isGameStart = true;
        AudioPlayer.PlayOneShot(PadumTssSFX);

        // Stamina refills over 1 s, so no tap moves the bird until that refill finishes.
        RageBar.GetComponent<RageBarScript>().ResetStaminaGauge(1f);
        // StartTimer starts the seconds counter and the first level, which raises CurrentLevel by
        // one.
        RageBar.GetComponent<RageBarScript>().StartTimer();

        isGameStarted = true;
        CoverSprite.SetActive(false);
        // First spawn attempt after 1 s, then every 5 s. SpawnACoconut's own guards stop spawning
        // on level 1 and once isGameStarted is false.
        InvokeRepeating("SpawnACoconut", 1f, 5f);

        RhinoFoot.GetComponent<FootScript>().ReadyToMove = true;

        iTween.MoveTo(BackRhinoFoot, iTween.Hash(
                    "y", 1,
                    "time", 1f,
                    "easetype", iTween.EaseType.easeOutBounce
        ));

        iTween.ScaleTo(PauseButton, iTween.Hash(
                    "x", 1f,
                    "y", 1f,
                    "time", 0.25f,
                    "easetype", iTween.EaseType.linear

        ));

        // Reset to full width and near-zero height so the bar unrolls vertically each run.
        RageBar.transform.localScale = new Vector2(1f, 0.0001f);
        iTween.ScaleTo(RageBar, iTween.Hash(
                "x", 1f,
                "y", 1f,
                "time", 0.25f,
                "easetype", iTween.EaseType.easeOutBounce

        ));

        // The hint appears 2.5 s in, and only if the player hasn't tapped yet.
        Invoke("ShowHint", 2.5f);

    }

    private void ShowHint()
    {
        if (isPlayerInteract) return;
        iTween.ScaleTo(TapHereHint, iTween.Hash(
                        "x", 1f,
                        "y", 1f,
                        "time", 0.25f,
                        "easetype", "easeOutBack"
        ));
    }

    void Update()
    {
        // Escape is handled only while canIQuit is true, that is, until play is pressed. With the
        // rate dialog open it closes that dialog and restores the menu; otherwise it opens the
        // quit dialog.
        if (Input.GetKeyDown(KeyCode.Escape) && canIQuit)
        {
            if (!isRateDialogueShow)
            {
                ShowQuitDialogue();
            }
            else
            {
                isRateDialogueShow = false;

                iTween.ScaleTo(RateMeDialog, iTween.Hash(
                                "x", 0.0001f,
                                "y", 0.0001f,
                                "delay", 0.1f,
                                "time", 0.25f,
                                "easetype", "easeInBack"
                ));

                AnimateGUI();
            }
        }

        // All tap handling below needs a running, unpaused run.
        if (!isGameStarted)
        {
            return;
        }

        if (Input.GetMouseButtonDown(0))
        {
            // Screen coordinates start at the bottom, so this ignores taps in the top 80 pixels of
            // the screen.
            if (Input.mousePosition.y < Screen.height - 80)
            {
                // The first counted tap marks the player as interacting and shrinks the hint after
                // 0.5 s. This happens even when stamina is not ready yet.
                if (!isPlayerInteract)
                {
                    isPlayerInteract = true;
                    iTween.ScaleTo(TapHereHint, iTween.Hash(
                        "x", 0.0001f,
                        "y", 0.0001f,
                        "delay", 0.5f,
                        "time", 0.25f,
                        "easetype", "easeInBack"
                    ));
                }

                // A tap made before stamina is ready is dropped without moving the bird.
                if (!RageBar.GetComponent<RageBarScript>().isStaminaReady) return;

                // Converts the tap's x to world units at 100 pixels per unit, measured from the
                // screen centre, and compares it with the bird. Example: on an 800 px wide screen
                // a tap at x = 600 gives 6 - 4 = 2, which with the bird at x = 0.5 is not smaller,
                // so the bird moves right; a tap at x = 200 gives -2 and moves it left.
                if (Input.mousePosition.x / 100 - Screen.width / 2f / 100f < TheBird.transform.position.x)
                {
                    MoveWithOneStep("left");
                }
                else
                {
                    MoveWithOneStep("right");
                }

            }
        }
    }

    private void SpawnACoconut()
    {
        // Level 1 and below spawn nothing, and a spawn scheduled after the run ended does nothing
        // either.
        if (CurrentLevel <= 1) return;
        if (!isGameStarted) return;

        // Levels 2 and 3: one coconut at a random x in -4..4 that starts falling after 0.25 s.
        if (CurrentLevel < 4)
        {
            GameObject coconut;
            coconut = (GameObject)Instantiate(CoconutPrefab);
            coconut.transform.position = new Vector2(UnityEngine.Random.Range(-4f, 4f), 10f);
            coconut.GetComponent<CoconutScript>().StartFallAfterDelay(0.25f);

        }
        else if (CurrentLevel < 7)
        {
            // Levels 4 to 6: one coconut on each side. Random.Range(0, 2) returns 0 or 1, so one
            // side falls at 0.25 s and the other at 1.75 s.
            float delayL = 0.25f;
            float delayR = 0.25f;

            int rand = UnityEngine.Random.Range(0, 2);
            if (rand == 0)
            {
                delayL = 0.25f;
                delayR = 1.75f;
            }
            if (rand == 1)
            {
                delayL = 1.75f;
                delayR = 0.25f;
            }

            GameObject coconut1;
            coconut1 = (GameObject)Instantiate(CoconutPrefab);
            coconut1.transform.position = new Vector2(UnityEngine.Random.Range(-4.5f, -1f), 10f);
            coconut1.GetComponent<CoconutScript>().StartFallAfterDelay(delayL);

            GameObject coconut2;
            coconut2 = (GameObject)Instantiate(CoconutPrefab);
            coconut2.transform.position = new Vector2(UnityEngine.Random.Range(1f, 4.5f), 10f);
            coconut2.GetComponent<CoconutScript>().StartFallAfterDelay(delayR);
        }
        else
        {

            // Level 7 and up: three coconuts in left, middle and right bands. Random.Range(0, 3)
            // returns 0, 1 or 2, so one of the three delay orders below always replaces the 0.25 s
            // defaults. For rand = 0 the right coconut falls first at 0.25 s, the middle at 1.5 s
            // and the left at 2.75 s.
            float delay1 = 0.25f;
            float delay2 = 0.25f;
            float delay3 = 0.25f;

            int rand = UnityEngine.Random.Range(0, 3);
            if (rand == 0)
            {
                delay1 = 2.75f; delay2 = 1.5f; delay3 = 0.25f;
            }
            else if (rand == 1)
            {
                delay1 = 0.5f; delay2 = 1.5f; delay3 = 2.75f;
            }
            else if (rand == 2)
            {
                delay1 = 1.5f; delay2 = 2.75f; delay3 = 0.25f;
            }


            GameObject c1;
            c1 = (GameObject)Instantiate(CoconutPrefab);
            c1.transform.position = new Vector2(UnityEngine.Random.Range(-4.5f, -2.5f), 10);
            c1.GetComponent<CoconutScript>().StartFallAfterDelay(delay1);

            GameObject c2;
            c2 = (GameObject)Instantiate(CoconutPrefab);
            c2.transform.position = new Vector2(UnityEngine.Random.Range(-1f, 1.5f), 10);
            c2.GetComponent<CoconutScript>().StartFallAfterDelay(delay2);

            GameObject c3;
            c3 = (GameObject)Instantiate(CoconutPrefab);
            c3.transform.position = new Vector2(UnityEngine.Random.Range(2.5f, 4.5f), 10);
            c3.GetComponent<CoconutScript>().StartFallAfterDelay(delay3);
        }


    }

    private void MoveWithOneStep(String direction)
    {
        TheBird.GetComponent<BirdScript>().MakeOneMove(direction);
    }

    /// <summary>
    /// Ends input at once: the pause button is hidden instantly, and the rage bar stops counting
    /// seconds and advancing levels. Clearing isGameStarted makes taps and further spawns be
    /// ignored.
    /// </summary>
    public void SmashTheBird()
    {
        PauseButton.transform.localScale = new Vector2(0.0001f, 0.0001f);
        RageBar.GetComponent<RageBarScript>().StopProgressTheBirdIsDead();
        isGameStarted = false;
    }

    public void GameOver()
    {
        AudioPlayer.PlayOneShot(GameOverSFX);

        isGameStarted = false;

        // Moves the summary panel to its shown height before its animation plays.
        SummaryPanel.transform.position = new Vector2(SummaryPanel.transform.position.x, -1.45f);
        CoverSprite.SetActive(true);
        // The rage bar and pause button are deactivated outright, not tweened.
        RageBar.SetActive(false);
        PauseButton.SetActive(false);

        // The score is the number of whole seconds the rage bar counted during the run.
        GameScore = RageBar.GetComponent<RageBarScript>().FinalScore;

        SummaryPanel.GetComponent<SummaryPanelScript>().AnimateSummaryPanel(GameScore);

        iTween.ScaleTo(TapHereHint, iTween.Hash(
                "x", 0.0001f,
                "y", 0.0001f,
                "time", 0.25f,
                "easetype", "easeInBack"
        ));
    }

    
    /// <summary>
    /// Blocks input immediately, then shrinks the pause button. iTween calls PauseGame on this
    /// object by name only when that tween completes, so time freezes after the button is gone.
    /// </summary>
    private void PauseBtnPress()
    {
        isGameStarted = false;
        iTween.ScaleTo(PauseButton, iTween.Hash(
                            "x", 0.0001f,
                            "y", 0.0001f,
                            "time", 0.25f,
                            "easetype", "easeInBack",
                            "oncomplete", "PauseGame",
                            "oncompletetarget", gameObject
                      ));
    }

    /// <summary>
    /// With Time.timeScale at 0, scaled-time tweens and Invoke timers stop, so the pause panel is
    /// shown by setting its scale and position directly instead of tweening. SetMuteButtonState
    /// syncs the panel's mute buttons with any change made on the menu.
    /// </summary>
    void PauseGame()
    {
        Time.timeScale = 0f;
        CoverSprite.SetActive(true);
        PausePanel.transform.localScale = new Vector2(1f, 1f);
        PausePanel.GetComponent<PausePanelScript>().SetMuteButtonState();
        PausePanel.transform.position = new Vector2(PausePanel.transform.position.x, 0f);
    }

    /// <summary>
    /// Restores input and hides the cover before bringing back the pause button and putting away
    /// the pause panel.
    /// </summary>
    private void ResumeBtnPress()
    {
        isGameStarted = true;
        CoverSprite.SetActive(false);

        // timeScale must be back to 1 before the tweens below start, or they would not advance.
        Time.timeScale = 1f;
        iTween.ScaleTo(PauseButton, iTween.Hash(
                            "x", 1f,
                            "y", 1f,
                            "time", 0.25f,
                            "easetype", "easeOutBack"
                      ));

        // The panel jumps away to y 30 at once and its height collapses, leaving PauseGame to
        // restore both next time.
        PausePanel.transform.position = new Vector2(PausePanel.transform.position.x, 30f);
        iTween.ScaleTo(PausePanel, iTween.Hash(
                            "y", 0.0001f,
                            "time", 0.25f,
                            "easetype", "easeInBack"
        ));
    }

    void PlayBtnPress()
    {
        canIQuit = false;
        DeanimateGUI();
        AudioPlayer.Stop();
        Invoke("StartGame", 0.75f);
    }

    void RateBtnPress()
    {
        CoverSprite.SetActive(true);
        isRateDialogueShow = true;
        DeanimateGUI();

        RateMeDialog.transform.position = new Vector2(RateMeDialog.transform.position.x, 0f);
        iTween.ScaleTo(RateMeDialog, iTween.Hash(
                        "x", 1f,
                        "y", 1f,
                        "delay", 0.5f,
                        "time", 0.25f,
                        "easetype", "easeOutBack"
        ));
    }

    /// <summary>
    /// Unfreezes time first so the pause panel's shrink tween can play and, on completion, call
    /// ResetBtnPress by name.
    /// </summary>
    private void QuitBtnPress() //RESET BTN PRESS
    {
        Time.timeScale = 1f;
        iTween.ScaleTo(PausePanel, iTween.Hash(
                            "y", 0.0001f,
                            "time", 0.25f,
                            "easetype", "easeInBack",
                            "oncomplete", "ResetBtnPress",
                            "oncompletetarget", gameObject
    ));
    }


    /// <summary>
    /// Hides the summary, rage bar and pause button, lifts the back foot to y 10 after 0.5 s and
    /// hides the front foot. It then starts the transition that loads the GameScene scene.
    /// </summary>
    private void ResetBtnPress()
    {
        isGameStarted = false;

        SummaryPanel.GetComponent<SummaryPanelScript>().DeanimateSummaryPanel();
        RageBar.GetComponent<RageBarScript>().DeanimateRageBar();

        iTween.ScaleTo(PauseButton, iTween.Hash(
                    "x", 0.0001f,
                    "y", 0.0001f,
                    "time", 0.25f,
                    "easetype", "easeInBack"
        ));

        iTween.MoveTo(BackRhinoFoot, iTween.Hash(
               "y", 10,
               "time", 0.5f,
               "delay", 0.5f,
               "easetype", iTween.EaseType.linear
        ));

        RhinoFoot.GetComponent<FootScript>().Hide();


        TransitionObject.GetComponent<TransitionScript>().InTransition("GameScene");
    }

    /// <summary>
    /// Both mute buttons were shrunk in Start, so the newly shown one is forced to full size before
    /// it is activated. AudioListener.volume is global and is also read by PausePanelScript.
    /// </summary>
    private void MuteOnBtnPress()
    {
        MuteOffButton.transform.localScale = new Vector2(1f, 1f);
        MuteOnButton.SetActive(false);
        MuteOffButton.SetActive(true);
        AudioListener.volume = 0f;
    }

    /// <summary>
    /// Restores the volume to exactly 1, so the equality checks in Start and PausePanelScript read
    /// it as sound on.
    /// </summary>
    private void MuteOffBtnPress()
    {
        MuteOnButton.transform.localScale = new Vector2(1f, 1f);
        MuteOnButton.SetActive(true);
        MuteOffButton.SetActive(false);
        AudioListener.volume = 1f;
    }

    /// <summary>
    /// Opens a fixed external URL; the rate dialog stays open.
    /// </summary>
    private void OkRateBtnPress()
    {
        Application.OpenURL("market://details?id=com.telnolor.rhinosmash");
    }

    /// <summary>
    /// Closes the rate dialog and brings the menu back, the same steps Escape takes in Update.
    /// </summary>
    private void CancelRateBtnPress()
    {
        isRateDialogueShow = false;
        iTween.ScaleTo(RateMeDialog, iTween.Hash(
            "x", 0.0001f,
            "y", 0.0001f,
            "time", 0.25f,
            "easetype", "easeInBack"
        ));

        AnimateGUI();
    }

    private void ShowQuitDialogue()
    {
        // The cover is shown and the menu shrinks before the dialog grows in after 0.5 s.
        CoverSprite.SetActive(true);
        DeanimateGUI();

        // Positioned after DeanimateGUI, which would otherwise park it back at y 12.
        QuitDialog.transform.position = new Vector2(QuitDialog.transform.position.x, 0f);
        iTween.ScaleTo(QuitDialog, iTween.Hash(
                        "x", 1f,
                        "y", 1f,
                        "delay", 0.5f,
                        "time", 0.25f,
                        "easetype", "easeOutBack"
        ));
    }

    /// <summary>
    /// Application.Quit has no effect in the editor.
    /// </summary>
    private void OkQuitBtnPress()
    {
        Application.Quit();
    }

    /// <summary>
    /// Shrinks the quit dialog after 0.1 s and replays the menu entrance.
    /// </summary>
    private void CancelQuitBtnPress()
    {
        iTween.ScaleTo(QuitDialog, iTween.Hash(
                                "x", 0.0001f,
                                "y", 0.0001f,
                                "delay", 0.1f,
                                "time", 0.25f,
                                "easetype", "easeInBack"
        ));

        AnimateGUI();
    }

    /// <summary>
    /// Shows the active social platform's default leaderboard UI.
    /// </summary>
    private void LeaderboardBtnPress()
    {
        Social.ShowLeaderboardUI();
    }


}

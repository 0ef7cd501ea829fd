/*
 * Plays one-shot sound effects chosen by an AudioSFX value, using clips assigned in the Inspector
 * and an AudioSource on the same GameObject. Start caches that AudioSource, and PlaySFX needs it,
 * so PlaySFX can only be called after Start has run. Each enum member maps to exactly one clip
 * field.
 */
using UnityEngine;
using UnityEngine.UI;

public class AudioPlayerScript : MonoBehaviour
{
    /// <summary>
    /// Filled by Start from this GameObject's components and used by every PlaySFX case; it stays
    /// null until Start runs.
    /// </summary>
    AudioSource AudioPlayer;

    /// <summary>
    /// Each clip field is set in the Inspector; PlayOneShot is handed the field as it stands, with
    /// no check for an unassigned clip.
    /// </summary>
    [SerializeField] AudioClip Coco_hit_floor_SFX;
    [SerializeField] AudioClip Coco_hit_bird_SFX;

    [SerializeField] AudioClip Change_side_SFX;

    /// <summary>
    /// The four numbered rhino clips, like the four fall clips, are separate fields with separate
    /// enum members; the caller picks which one plays.
    /// </summary>
    [SerializeField] AudioClip Rhino_smash_01_SFX;
    [SerializeField] AudioClip Rhino_smash_02_SFX;
    [SerializeField] AudioClip Rhino_smash_03_SFX;
    [SerializeField] AudioClip Rhino_smash_04_SFX;

    [SerializeField] AudioClip Bird_smash_SFX;
    [SerializeField] AudioClip Bird_Jump_SFX;

    [SerializeField] AudioClip Level_up_SFX;
    [SerializeField] AudioClip Next_level_SFX;
    [SerializeField] AudioClip Stamina_ready_SFX;
    [SerializeField] AudioClip Best_score_SFX;

    [SerializeField] AudioClip Fall_01_SFX;
    [SerializeField] AudioClip Fall_02_SFX;
    [SerializeField] AudioClip Fall_03_SFX;
    [SerializeField] AudioClip Fall_04_SFX;

    [SerializeField] AudioClip Sad_SFX;


    /// <summary>
    /// The switch matches members by name, so reordering this enum does not change which clip
    /// plays.
    /// </summary>
    public enum AudioSFX
    {
        CocoFloorImpact,
        CocoBirdImpact,
        ChangeSideSFX,
        RhinoSmash_01,
        RhinoSmash_02,
        RhinoSmash_03,
        RhinoSmash_04,
        BirdSmash,
        BirdJump,
        Fall_01,
        Fall_02,
        Fall_03,
        Fall_04,
        LevelUp,
        NextLevel,
        StaminaReady,
        BestScore,
        SadSFX,
    }

    private void Start()
    {
        AudioPlayer = gameObject.GetComponent<AudioSource>();
    }

    /// <summary>
    /// PlayOneShot starts the clip alongside any sound already playing on the source, so rapid
    /// calls overlap rather than cut each other off.
    /// </summary>
    public void PlaySFX(AudioSFX name)
    {
        // An integer cast to AudioSFX that matches no case falls through the switch and plays
        // nothing.
        switch (name)
        {
            case AudioSFX.CocoFloorImpact:
                AudioPlayer.PlayOneShot(Coco_hit_floor_SFX);
                break;
            case AudioSFX.CocoBirdImpact:
                AudioPlayer.PlayOneShot(Coco_hit_bird_SFX);
                break;
            case AudioSFX.ChangeSideSFX:
                AudioPlayer.PlayOneShot(Change_side_SFX);
                break;
            case AudioSFX.RhinoSmash_01:
                AudioPlayer.PlayOneShot(Rhino_smash_01_SFX);
                break;
            case AudioSFX.RhinoSmash_02:
                AudioPlayer.PlayOneShot(Rhino_smash_02_SFX);
                break;
            case AudioSFX.RhinoSmash_03:
                AudioPlayer.PlayOneShot(Rhino_smash_03_SFX);
                break;
            case AudioSFX.RhinoSmash_04:
                AudioPlayer.PlayOneShot(Rhino_smash_04_SFX);
                break;
            case AudioSFX.BirdSmash:
                AudioPlayer.PlayOneShot(Bird_smash_SFX);
                break;
            case AudioSFX.BirdJump:
                AudioPlayer.PlayOneShot(Bird_Jump_SFX);
                break;
            case AudioSFX.LevelUp:
                AudioPlayer.PlayOneShot(Level_up_SFX);
                break;
            case AudioSFX.NextLevel:
                AudioPlayer.PlayOneShot(Next_level_SFX);
                break;
            case AudioSFX.StaminaReady:
                AudioPlayer.PlayOneShot(Stamina_ready_SFX);
                break;
            case AudioSFX.BestScore:
                AudioPlayer.PlayOneShot(Best_score_SFX);
                break;
            case AudioSFX.Fall_01:
                AudioPlayer.PlayOneShot(Fall_01_SFX);
                break;
            case AudioSFX.Fall_02:
                AudioPlayer.PlayOneShot(Fall_02_SFX);
                break;
            case AudioSFX.Fall_03:
                AudioPlayer.PlayOneShot(Fall_03_SFX);
                break;
            case AudioSFX.Fall_04:
                AudioPlayer.PlayOneShot(Fall_04_SFX);
                break;
            // SadSFX is the last member, and its case is the last one too.
            case AudioSFX.SadSFX:
                AudioPlayer.PlayOneShot(Sad_SFX);
                break;
        }
    }
}

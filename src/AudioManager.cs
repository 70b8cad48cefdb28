/*
 * Chooses and plays background music on the object's single AudioSource, which Start fills from
 * the scene's build index captured in Awake. Every public method routes a mode name through
 * ChangeMusic, which swaps the clip and restarts playback. Crouch and run are two toggles kept
 * between calls, and the run toggle is ignored while crouching.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class AudioManager : MonoBehaviour {

    public AudioClip NormalModeSound,
                     FightModeSound,
                     CrouchModeSound,
                     RunningModeSound,
                     AlarmModeSound,
                     ReadingMapSound,
                     farmSound,
                     actionSound;

    int currentScene;

    AudioSource GameAudio;
    bool crouch, run;


    private void Awake()
    {
        currentScene = SceneManager.GetActiveScene().buildIndex;
    }

    // Use this for initialization
    void Start () {

        GameAudio = GetComponent<AudioSource>();
        // Scene build index 2 starts on the farm clip. Any other scene starts on the normal clip.
        if(currentScene == 2)
            GameAudio.clip = farmSound;
        else 
            GameAudio.clip = NormalModeSound;

        GameAudio.Play();
    }


    void ChangeMusic(string MusicType)
    {
        // An unmatched name leaves the current clip in place, but Play below still restarts it
        // from the beginning.
        switch (MusicType)
        {
            case "Normal":
                GameAudio.clip = NormalModeSound;
                break;
            case "Fight":
                GameAudio.clip = FightModeSound;
                break;
            case "Crouch":
                GameAudio.clip = CrouchModeSound;
                break;
            case "Run":
                GameAudio.clip = RunningModeSound;
                break;
            case "Alarm":
                GameAudio.clip = AlarmModeSound;
                break;
            case "ReadingMap":
                GameAudio.clip = ReadingMapSound;
                break;
            case "Farm":
                GameAudio.clip = farmSound;
                break;
            case "Action":
                GameAudio.clip = actionSound;
                break;
        }
        GameAudio.Play();
    }

    public void ActionMusic()
    {
        ChangeMusic("Action");
    }

    public void NormalMusic()
    {
        ChangeMusic("Normal");
    }
       
    public void CrouchMusic()
    {
        // The run flag is not touched here. If run was on before crouching, the next RunMusic call
        // after uncrouching turns run off and plays Normal instead of Run.
        crouch = !crouch;
        if (crouch)
        {
            ChangeMusic("Crouch");
        }
        else
        {
            ChangeMusic("Normal");
        }

    }
	
    public void RunMusic()
    {
        if (!crouch)
        {
            run = !run;
            if (run)
            {
                ChangeMusic("Run");
            }
            else
            {
                ChangeMusic("Normal");
            }
        }
    }

    public void AlarmMusic()
    {
        ChangeMusic("Alarm");
    }

    public void ReadingMapMusic()
    {
        ChangeMusic("ReadingMap");
    }

    public void FarmMusic()
    {
        ChangeMusic("Farm");
    }
}

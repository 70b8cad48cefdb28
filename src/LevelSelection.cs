/*
 * Drives the level-select screen: level buttons are enabled from PlayerPrefs flags keyed
 * "UnlockLevel" plus the level number, with level 1 set unlocked at every Start. touch stores the
 * chosen number and shows either the play button or the locked text; Play loads the scene named
 * "level" plus that number asynchronously while starting a fade.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class LevelSelection : MonoBehaviour {

	public int	LevelNumber = 1;
	public GameObject txt;
	public GameObject Fading;
	public GameObject playButton;

	public GameObject[] LevelsImage;

	//SM
	MainMenuSceneManager mainMenuSceneManager;
	private AsyncOperation LoadSceneProgress;

	// Use this for initialization
	void Start ()
	{
		mainMenuSceneManager = GameObject.Find("SceneManager").GetComponent<MainMenuSceneManager>();

		PlayerPrefs.SetInt ("UnlockLevel" + 1, 1);

		for (int i = 1; i <= LevelsImage.Length; i++)
		{
			if (PlayerPrefs.GetInt("UnlockLevel" + i) == 1) 
			{
				// LevelsImage[0] is level 1, so the array order must match level numbers.
				LevelsImage[i-1].GetComponent<Button>().interactable = true;
			}

			else
			{
				LevelsImage[i-1].GetComponent<Button>().interactable = false;
			}
		}
	}
	public void touch(int level)
	{
		LevelNumber = level;
		int lockValue = PlayerPrefs.GetInt ("UnlockLevel" + LevelNumber.ToString ());

		if (lockValue == 1) 
		{
			playButton.SetActive (true);
			txt.SetActive (false);
		} 
		else 
		{
			playButton.SetActive (false);
			txt.SetActive (true);
		}
	}

	public void Play()
	{
        ConsoliAds.Instance.ShowInterstitial(2);
        ConsoliAds.Instance.HideBanner();

        LoadSceneProgress = SceneManager.LoadSceneAsync("level" + LevelNumber);
		Fading.GetComponent<Fading>().BeginFade(1);

	}


	public void MainMenu()
	{
		mainMenuSceneManager.MainMenu();
	}
}

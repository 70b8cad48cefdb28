/*
 * Runs the menu's screen sequence by toggling the splash, loading, main menu and level-select
 * objects behind fades. Each transition asks Fading.BeginFade for a duration, waits it out, swaps
 * which objects are active, then fades back the other way, with BeginFade(1) before a swap and
 * BeginFade(-1) after. The coroutines all write the shared fadeTime and are started by name from
 * Start, LevelSelection and MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class MainMenuSceneManager : MonoBehaviour {

	public GameObject levelSelectionGO;
	public GameObject mainMenuGO;
	public GameObject loadingGO;
	public GameObject Fading;
	public float fadeTime;

	public GameObject[] EasyTweenGOs;

    public GameObject CALVAVEXSplash;

	void Start () 
	{
        CALVAVEXSplash.SetActive(true);
        levelSelectionGO.SetActive(false);
		mainMenuGO.SetActive(false);
		loadingGO.SetActive(false);
		StartCoroutine("Loading");
	}

	/// <summary>
	/// Startup timeline: 4.5 s of splash, an interstitial, 6.5 s more, a fade, 10 s of the loading
	/// screen, then a fade into the main menu, roughly 21 s plus the fade times.
	/// </summary>
	IEnumerator Loading()
	{
		yield return new WaitForSeconds (4.5f);
        ConsoliAds.Instance.ShowInterstitial(0);

        yield return new WaitForSeconds(6.5f);
		fadeTime = Fading.GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		CALVAVEXSplash.SetActive (false);
		loadingGO.SetActive (true);
		fadeTime = Fading.GetComponent<Fading> ().BeginFade (-1);
        ConsoliAds.Instance.ShowBanner(8);

        yield return new WaitForSeconds (10f);
		fadeTime = Fading.GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		loadingGO.SetActive (false);
		levelSelectionGO.SetActive (false);
		mainMenuGO.SetActive (true);
		fadeTime = Fading.GetComponent<Fading> ().BeginFade (-1);
		yield return new WaitForSeconds (fadeTime);			
	}

	public void PrivacyPolicy() 
	{
        Application.OpenURL("http://examplestudio.example/privacy.html");
    }

	public void MoreApp() 
	{
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example%20Studio&hl=en");
    }


	public void RateUs() 
	{
        Application.OpenURL("market://details?id=com.examplestudio.shadow.sniper");

    }

	public void LevelSelection()
	{
        ConsoliAds.Instance.ShowInterstitial(1);

        StartCoroutine("WaitForFade");
	}

	IEnumerator WaitForFade()
	{
		fadeTime = Fading.GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		mainMenuGO.SetActive (false);
		loadingGO.SetActive (true);
		fadeTime = Fading.GetComponent<Fading> ().BeginFade (-1);
		// The fade-in duration is stored but not waited on; the fixed 5 s wait covers it along
		// with the loading screen's display time.
		yield return new WaitForSeconds (5f);
		fadeTime = Fading.GetComponent<Fading> ().BeginFade (1);
		yield return new WaitForSeconds (fadeTime);
		loadingGO.SetActive (false);
		mainMenuGO.SetActive (false);
		levelSelectionGO.SetActive (true);
		fadeTime = Fading.GetComponent<Fading> ().BeginFade (-1);
		yield return new WaitForSeconds (fadeTime);
	}

	// Is called when you hit the back button in the game
	public void MainMenu() 
	{
		StartCoroutine ("MainMenuTimer");
	}
	IEnumerator MainMenuTimer()
	{
		fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
		yield return new WaitForSeconds(fadeTime);
		// Turns off both loading and level select, so the main menu ends up the only one of the
		// three screens active whichever was showing.
		loadingGO.SetActive (false);
		levelSelectionGO.SetActive (false);
		mainMenuGO.SetActive (true);
		fadeTime = Fading.GetComponent<Fading> ().BeginFade (-1);
		yield return new WaitForSeconds(fadeTime);
	}

	public void PlayEasyTweenAnimations()
	{
	}

}

/*
 * Stretches a GUI texture over the whole screen and creates the global prefab unless an object
 * named Global(Clone) already exists. Two seconds later it loads the submenu scene.
 */
using UnityEngine;
using System.Collections;

public class MainMenuNewOne : MonoBehaviour {
	
	public GUITexture guiTexture1;

	public GameObject globalPrefab;
	private GameObject instanceGlobalPrefab;

	// Use this for initialization
	void Start () {
		guiTexture1.pixelInset = new Rect(0f, 0f, Screen.width, Screen.height);

		instanceGlobalPrefab = GameObject.Find("Global(Clone)");

		if(instanceGlobalPrefab == null){
			instanceGlobalPrefab = Instantiate (globalPrefab, transform.position, Quaternion.identity);
		}

		StartCoroutine (LoadLevelSelectScene(2.0f));
	}
	
	IEnumerator LoadLevelSelectScene(float delayTime){
		// WaitForSeconds counts scaled game time.
		yield return new WaitForSeconds (delayTime);
		Application.LoadLevel("submenu");

	}
}

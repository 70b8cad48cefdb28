/*
 * Shows frames per second on a Text, moving a smoothed frame time 10% toward each new delta.
 */
using UnityEngine;
using UnityEngine.UI;

public class FPSDisplay : MonoBehaviour {

	float deltaTime = 0.0f;
	float fps;
	public Text DisplayText;
	void Update () {
		deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
		fps= 1.0f / deltaTime;
		DisplayText.text = "Current FPS is : "+fps;
	}
}

/*
 * Wins the level when anything whose root is tagged Player enters this trigger; ManageScene is
 * found under UIElementsCanvas.
 */
using UnityEngine;

public class ExitPoint : MonoBehaviour {
	ManageScene MS;
	// Use this for initialization
	void Start () {
		MS = GameObject.Find("UIElementsCanvas").transform.FindChild("GameManager").GetComponent<ManageScene>();
	
	}
	
	void OnTriggerEnter(Collider C) {
		Debug.Log ("Triggering with " + C.transform.root.name);
		if (C.transform.root.CompareTag ("Player")) {
			MS.gameWin ();
		}
	}
}

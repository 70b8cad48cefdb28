/*
 * Opens the tips panel with TipsInstructions when anything whose root is tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class HintsTrigger : MonoBehaviour {
	ManageScene MS;
	public string TipsInstructions;
	// Use this for initialization
	void Start () {
		MS = GameObject.Find("UIElementsCanvas").transform.FindChild("GameManager").GetComponent<ManageScene>();
	
	}
	
	void OnTriggerEnter(Collider C) {
		Debug.Log ("Triggering with " + C.transform.root.name);
		if (C.transform.root.CompareTag ("Player")) {
			MS.ShowTipsPanel (true, TipsInstructions);
		}
	}
}

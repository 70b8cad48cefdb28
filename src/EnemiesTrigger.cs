/*
 * Starts the enemy encounter when a collider named Player enters this trigger volume.
 */
using UnityEngine;

public class EnemiesTrigger : MonoBehaviour {
	ManageScene MS;
	GameManager GM;
	// Use this for initialization
	void Start () {
		MS = GameObject.Find ("GameManager").GetComponent<ManageScene> ();
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	}
	
	void OnTriggerEnter(Collider C) {
		Debug.Log(gameObject.name + ": is triggering with :" +C.name);
		// Compares the hit collider's own name, not its root's, so only a collider named exactly
		// Player counts.
		if (C.name.Equals ("Player")) 
		{
			MS.ReleaseEnemies (true);
			MS.ShowExitPoint (false);
			GM.Instruction_2 ("Kill the police officer!");
		}
	}
}

using UnityEngine;

public class CompleteLevelCollider : MonoBehaviour {

	void OnTriggerEnter (Collider C)   //if for some reason this doesn't work for you, use OnCollisionEnter with a box collider and a rigidbody on the player instead
	{
		if (C.gameObject.CompareTag ("Player")) {
			// Needs an object named GameManager with ManageScene, and every player entry calls
			// gameWin.
			GameObject.Find ("GameManager").GetComponent<ManageScene> ().gameWin ();
		}
	}
}

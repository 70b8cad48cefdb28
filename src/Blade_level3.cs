using UnityEngine;

public class Blade_level3 : MonoBehaviour
{
	void OnTriggerEnter (Collider C)   //if for some reason this doesn't work for you, use OnCollisionEnter with a box collider and a rigidbody on the player instead
	{
		if (C.gameObject.CompareTag ("Player")) {
			// Needs an object named GameManager with a GameManager component, and the blade is
			// removed after notifying it.
			GameObject.Find ("GameManager").GetComponent<GameManager> ().CollideWithMasterBlade_Level5 (transform);
			Destroy (gameObject);
			
		}
	}
}

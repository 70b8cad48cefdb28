/*
 * Trigger volume acting as an AI agent's sight: the player's entry removes the agent's
 * special-attack trigger, and while the player stays inside, a forward raycast decides whether the
 * root agent chases the player.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.SceneManagement;

public class AIAgentView : MonoBehaviour {

	private ManageScene MS;
	SpecialAttackTrigger trigger;
	GameObject Previoustarget;
	RaycastHit hitinfo;
	private int currentScene;

	void Start () {
		// Start needs a UIElementsCanvas object with a GameManager child holding ManageScene, or
		// this lookup throws.
		MS = GameObject.Find ("UIElementsCanvas").transform.FindChild ("GameManager").GetComponent<ManageScene> ();
		trigger = transform.root.GetComponentInChildren <SpecialAttackTrigger> ();
		currentScene = SceneManager.GetActiveScene().buildIndex;
	}

	void OnTriggerEnter(Collider C)
	{
		if (C.name.Equals ("Player")) 
		{
			if (!ManageScene.GrappleAttack && trigger) {
				Destroy (trigger.gameObject);
			}
		}
	}

	void OnTriggerStay(Collider C)
	{
		if (C.name.Equals ("Player")) 
		{
			if(Physics.Raycast(transform.position, transform.root.forward, out hitinfo, 10))
			{
				Debug.Log ("In front " + hitinfo.collider.gameObject);
				// The player counts as seen only if the root is under 9 units away and the 10-unit
				// ray hits the player first.
				if (Vector3.Distance (transform.root.position, C.transform.position) < 9 && hitinfo.collider.name.Equals("Player")) {
					Debug.Log ("Player is in sight");
					if(transform.root.GetComponent<AICharacterControl>().target != null)
						Previoustarget = transform.root.GetComponent<AICharacterControl>().target.gameObject;
					transform.root.SendMessage ("SetTarget", C.transform);
					Destroy (gameObject);
					// A sighting ends the game only in the scene at build index 1.
					if (currentScene == 1)
					{
						MS.gameOver ();
					}

				} else {
					if (Previoustarget)
						transform.root.SendMessage ("SetTarget", Previoustarget.transform);
					Debug.Log ("Player is Away");
				}
			}
		}
	
	}
}

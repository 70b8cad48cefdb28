/*
 * Drives a navmesh enemy. Timers pick random patrol targets for an object named PatrolPolice, and
 * Update attacks a nearby Player target. Damage counts health down to a delayed removal. Standing
 * in a DetectionArea while the map is being read raises the alarm and ends the game. Punching
 * works through a child damage object that other code switches on and off.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using System.Collections;
using Invector;
using UnityStandardAssets.Characters.ThirdPerson;

public class EnemyAI : MonoBehaviour {
	MonoBehaviour[] monoItems;
	public int currentHealth=100;
	public int damage=1;
	AICharacterControl AIController;
	bool died;
	MonoBehaviour[] components;
	AIAgentView agentView;

	GameObject PunchCollider;
	CapsuleCollider[] ChildColliders;

	ManageScene MS;
	int currentScene;

	public GameObject[] RandomTargets;

	GameObject PlayerDestination;
	bool suspiciousActivityDetected;
	// Use this for initialization
	protected virtual void Start () {
		died = false;
		AIController = GetComponent<AICharacterControl> ();
		agentView = GetComponentInChildren<AIAgentView> ();
		// Start requires a child vObjectDamage; its GameObject is the punch hitbox that
		// EnablePunch and DisablePunch toggle, and Die strips its damage component.
		PunchCollider = GetComponentInChildren<vObjectDamage> ().gameObject;
		monoItems = GetComponents (typeof(MonoBehaviour)) as MonoBehaviour[];
		ChildColliders = GetComponentsInChildren<CapsuleCollider> ();

		currentScene = SceneManager.GetActiveScene ().buildIndex;
		MS = GameObject.Find("UIElementsCanvas").transform.FindChild("GameManager").GetComponent<ManageScene>();
		// Build index 2 re-rolls targets every 6 seconds and other scenes every 10; each roll then
		// waits a further 2 to 4 seconds inside SettingTargets.
		if (currentScene != 2) 
		{
			InvokeRepeating ("SetRandomTarget", 1f, 10);
		} 
		else
		{
			InvokeRepeating ("SetRandomTarget", 1f, 6);
		}
		InvokeRepeating ("CustomUpdate", 1f, 2f);

		PlayerDestination = GameObject.Find ("PlayerDestination");
		// The punch starts inactive, so the enemy deals no damage until EnablePunch is called.
		DisablePunch ();
	}
	void Update()
	{
		AttackTarget ();
	}
	void CustomUpdate()
	{
		if (AIController.target != null && AIController.target.name == "Player" && currentScene == 1) 
		{
			Debug.Log ("Name is" + AIController.target.name);
		}
	}
	void SetRandomTarget()
	{
		StartCoroutine ("SettingTargets");
	}
	IEnumerator SettingTargets()
	{
		yield return new WaitForSeconds(Random.Range(2,5));
		if (gameObject.name.Equals ("PatrolPolice")) {
			if (AIController.target != null) {
				// A Player target, or any target after detection, is kept; only a non-player
				// target is swapped for a random one.
				if (!AIController.target.name.Equals ("Player") && !suspiciousActivityDetected) {
					AIController.target = RandomTargets [Random.Range (0, RandomTargets.Length)].transform;
				}
			}
			else 
			{
			
				AIController.target = RandomTargets[Random.Range(0,RandomTargets.Length)].transform;
			
				
			}
		}
	}

	void AttackTarget()
	{
		if (AIController.target != null && AIController.target.name == "Player") 
			{
				// Within stopping distance, Attack is set only if the player's vCharacter lives
				// and no grapple is active; otherwise the flag is left as it was. Out of range
				// clears it.
				if (AIController.agent.remainingDistance < AIController.agent.stoppingDistance) 
					{
						if(AIController.target.GetComponent<vCharacter>() && AIController.target.GetComponent<vCharacter>().currentHealth > 0 && !ManageScene.GrappleAttack)
							AIController.anim.SetBool ("Attack", true);
					} else if (AIController.anim.GetBool ("Attack")) 
					{
						AIController.anim.SetBool ("Attack", false);
					}
			}
	}

	void ReceiveDamage(int value)
	{
		if (!died) 
		{
			// Example: 100 health and hits of 25 reach 0 on the fourth hit, which triggers Die;
			// the died flag then ignores further calls.
			currentHealth = currentHealth - value;
			AIController.anim.SetTrigger ("GetHit");
			Debug.Log ("Received Damage!  Health is : " + currentHealth);
			if (currentHealth <= 0)
			{
				AIController.anim.SetTrigger ("Die");
				Die ();
				died = true;
			}
		}
	}

	void Die()
	{
		AIController.agent.Stop ();
		Destroy (PunchCollider.GetComponent<vObjectDamage> ());
		if (transform.FindChild ("KnockOutTrigger"))
			Destroy (transform.FindChild ("KnockOutTrigger").gameObject);

		// Clears the shared static grapple flag that AttackTarget checks in every enemy.
		if (ManageScene.GrappleAttack)
			ManageScene.GrappleAttack = false;

		StartCoroutine ("DetachEverything");
	}

	IEnumerator DetachEverything()
	{
		yield return new WaitForSeconds(3);
		// Children are detached before the object is destroyed three seconds after death, so they
		// stay in the scene.
		transform.DetachChildren ();
		Destroy(gameObject);
	}

	public void EnablePunch()
	{
		PunchCollider.SetActive (true);
	}
	public void DisablePunch()
	{
		PunchCollider.SetActive (false);
	}

	void OnTriggerEnter(Collider C)
	{
		if (C.CompareTag ("DetectionArea") && MS.readingMap) 
		{
			Debug.Log ("Suspicious activity detected");
		}
	}
	void OnTriggerStay(Collider C)
	{
		// The suspicious flag makes this run once and also stops SettingTargets from replacing the
		// new target.
		if (C.CompareTag ("DetectionArea") && MS.readingMap && !suspiciousActivityDetected) 
		{
			Debug.Log ("Suspicious activity detected");

			this.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl> ().target = PlayerDestination.transform;
			MS.gameObject.GetComponent<AudioManager>().AlarmMusic();
			this.GetComponent<NavMeshAgent> ().stoppingDistance = 0.5f;
			this.GetComponent<NavMeshAgent> ().speed = 2f;
			suspiciousActivityDetected = true;
			MS.gameOver ();
		}
	}
}

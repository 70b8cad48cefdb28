/*
 * Walks a goat through Locations in order, wrapping to the first, and waits 5 to 12 seconds before
 * each leg. When damaged it becomes an ObjectPickup.
 */
using UnityEngine;
using System.Collections;

public class Goat : MonoBehaviour {
	public GameObject[] Locations;
	public int CurrentLocation;
	Animator ani;
	UnityEngine.AI.NavMeshAgent agent;
	// Use this for initialization
	void Start () {
		// Move reaches its wait before using agent or animator, which are assigned just after.
		StartCoroutine (Move ());
		agent = GetComponent<UnityEngine.AI.NavMeshAgent> ();
		ani = GetComponent<Animator> ();
	}
	
	IEnumerator Move () {
		if (CurrentLocation >= Locations.Length)
			CurrentLocation = 0;
		yield return new WaitForSeconds (Random.Range (5, 13));
		ani.SetBool ("Move", true);
		transform.LookAt (Locations [CurrentLocation].transform.position);
		agent.SetDestination (Locations [CurrentLocation].transform.position);
		CurrentLocation++;
		// Arms arrival detection, so touching a Destination only restarts Move once a leg has
		// begun.
		Trigger = true;
	}

	bool Dead, Trigger;
	public void ReceiveDamage()
	{
		if (!Dead) 
		{
			Dead = true;
			StopAllCoroutines ();
			agent.Stop ();
			ani.SetBool ("Dead", true);
			Destroy (agent);
			gameObject.AddComponent (typeof(ObjectPickup));
		}
	}
	void OnTriggerEnter(Collider C)
	{
		if (C.gameObject.CompareTag ("Destination") && Trigger && !Dead) 
		{
			Trigger = false;
			ani.SetBool ("Move", false);
			StartCoroutine (Move ());
		}
	}
}

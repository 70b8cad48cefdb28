/*
 * Moves a pedestrian between waypoints on a NavMesh and turns its animator, skinned renderer and
 * agent off while it is 30 or more units from the player, or from the object named ToonCar while
 * the player is inactive. Start schedules two repeating calls: the distance check every 0.2
 * seconds and the animation update every 0.5 seconds. Entering a waypoint trigger stops the agent,
 * sends it to the next waypoint in array order and hides that waypoint for 3 seconds. PanicMode
 * and Die both set PedestrianDied, which the animation update reads as the running state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;

public class NPCPedestrian : MonoBehaviour
{
	public GameObject[] WayPoints;
	NavMeshAgent agent;
	int PathIndex = 0;
	float distance;
	GameObject Player;
	Animator anim;
	bool PedestrianDied;
	ManageScene MS;

	// Use this for initialization
	void Start ()
    {
		agent = GetComponent<NavMeshAgent> ();
		agent.speed = 0.5f;
		Player = GameObject.FindGameObjectWithTag ("Player");
		// The first destination is a random waypoint; later waypoint triggers follow PathIndex
		// order, which starts at index 1 because SetNewTarget increments before use.
		agent.SetDestination (WayPoints [Random.Range (0, WayPoints.Length)].transform.position);
		InvokeRepeating ("CheckDistanceFromPlayer", 0.1f, 0.2f);
		anim = GetComponent<Animator> ();
		MS = GameObject.Find ("GameManager").GetComponent<ManageScene> ();

		InvokeRepeating ("CustomUpdateForAnimator", 0.1f, 0.5f);
	}

	void CustomUpdateForAnimator(){

		if (anim.isActiveAndEnabled && agent.isActiveAndEnabled)
        {
			AnimatorUpdate ();	
		}
	}

	void AnimatorUpdate()
    {
		if (anim.isActiveAndEnabled)
        {
			if (PedestrianDied)
            {
				anim.SetBool ("IsRunning", true);
				anim.SetBool ("IsWalking", false);
				anim.SetBool ("IsIdle", false);
			}
			else
            {
				// Less than 0.6 units from the destination counts as arrived, so the idle flag is
				// set instead of walking.
				if (agent.remainingDistance < 0.6f)
                {
					anim.SetBool ("IsWalking", false);
					anim.SetBool ("IsIdle", true);
				}
				else
                {
					anim.SetBool ("IsWalking", true);
					anim.SetBool ("IsIdle", false);
				}
			}
		}
	}

	public void Die()
    {
		MS.gameOver ();
		Destroy (GetComponent<NavMeshAgent> ());
		anim.SetTrigger ("Die");
		anim.SetBool ("IsWalking", false);
		anim.SetBool ("IsIdle", false);
		PedestrianDied = true;
		// Removing this script also stops its repeating invokes and coroutines, so the animator's
		// removal is timed rather than left to a coroutine here.
		Destroy (GetComponent<NPCPedestrian> ());
		Destroy (GetComponent<CapsuleCollider> ());
		Destroy (GetComponent<Animator> (), 2);
	}

	void CheckDistanceFromPlayer()
    {
		
		GameObject Target = Player;
		if (!Player.activeInHierarchy) {
			Target = GameObject.Find ("ToonCar");
		}

		distance = Vector3.Distance (transform.position, Target.transform.position);
		if (distance < 30.0f)
        {
			
			if (!anim.enabled)
            {
				anim.enabled = true;
			}
			GetComponentInChildren<SkinnedMeshRenderer> ().enabled = true;
			GetComponent<NavMeshAgent> ().enabled = true;

			// The agent may come back from being disabled with no path, so a random waypoint is
			// chosen again.
			if (!agent.hasPath)
            {
				agent.SetDestination (WayPoints [Random.Range (0, WayPoints.Length)].transform.position);
			}
		}
		else
        {
			GetComponent<NavMeshAgent> ().enabled = false;
			if (anim.enabled)
            {
				anim.enabled = false;
			}
			GetComponentInChildren<SkinnedMeshRenderer> ().enabled = false;
		}
	}

	IEnumerator SetNewTarget()
    {
		PathIndex++;
		// Wraps to the first waypoint, e.g. with 4 waypoints index 3 becomes 4 and is reset to 0.
		if (PathIndex >= WayPoints.Length)
        {
			PathIndex = 0;
		}
		// Even a zero-second wait defers the resume to a later frame, after the Stop call in
		// OnTriggerEnter.
		yield return new WaitForSeconds (0);
		
		if (agent.isActiveAndEnabled)
        {
			GetComponent<NavMeshAgent> ().Resume ();
			agent.SetDestination (WayPoints [PathIndex].transform.position);
		}

	}

	void OnTriggerEnter(Collider c)
    {
        if (gameObject.name == "Boss")
        {
            Debug.Log ("boss triggered with " + c.gameObject);
        }
        // Once dead or panicking, waypoint triggers are ignored so the panic destination is not
        // replaced.
        if (!PedestrianDied)
        {
            if (c.CompareTag("P_waypoints"))
            {
                if (agent.isActiveAndEnabled)
                {
                    GetComponent<NavMeshAgent>().Stop();
                }
                StartCoroutine(SetNewTarget());
                StartCoroutine(DisableAndEnableObject(c.gameObject));
            }

		}

	}

	public void PanicMode()
    {
		PedestrianDied = true;
		agent.speed = 1.3f;

		if (agent.isActiveAndEnabled)
        {

			// Panic always heads for the last waypoint in the array.
			agent.SetDestination (WayPoints [WayPoints.Length - 1].transform.position);
		}
	}

	IEnumerator DisableAndEnableObject(GameObject G)
    {
		// The waypoint object stays inactive for 3 seconds, so it cannot fire this trigger for any
		// pedestrian in that time.
		G.SetActive (false);
		yield return new WaitForSeconds (3);
		G.SetActive (true);
	}
}

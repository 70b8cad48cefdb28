/*
 * Drives a NavMesh traffic car between waypoint objects. It only moves while a target is within
 * range. Every 0.2 s CheckDistanceFromPlayer enables or disables the agent by distance, measuring
 * to the player or, when the player is inactive, to "ToonCar". Entering a CarWayPoints trigger
 * advances PathIndex cyclically and hides that waypoint for 10 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class CarWaypointTraffic : MonoBehaviour {

	public GameObject[] WayPoints;
    GameObject Player;

    NavMeshAgent agent;
	int PathIndex;
	float distance;

    ManageScene MS;

    int distanceToStartEngine;
    int currentScene;

    private void Awake()
    {
        currentScene = SceneManager.GetActiveScene().buildIndex;
    }

    // Use this for initialization
    void Start () {
		agent = GetComponent<NavMeshAgent> ();

		agent.SetDestination (WayPoints [Random.Range (0, WayPoints.Length)].transform.position);
        agent.speed = 4.0f;

        MS = GameObject.Find("GameManager").GetComponent<ManageScene>();
        InvokeRepeating("CheckDistanceFromPlayer", 0.1f, 0.2f);
        Player = GameObject.FindGameObjectWithTag("Player");

        // Build indexes 6 and 11 use a 150-unit range. Every other scene uses 40.
        if(currentScene != 6 && currentScene !=11)
        distanceToStartEngine = 40;
        else
        distanceToStartEngine = 150;
    }

	void CheckDistanceFromPlayer()
	{
        if (gameObject.activeInHierarchy)
        {
            GameObject Target = Player;
            if (!Player.activeInHierarchy)
            {
                Target = GameObject.Find("ToonCar");
            }

            distance = Vector3.Distance(transform.position, Target.transform.position);

            if (distance < distanceToStartEngine)
            {
                GetComponent<NavMeshAgent>().enabled = true;

                // Once re-enabled, an agent without a path gets a random waypoint rather than the
                // next one in sequence.
                if (!agent.hasPath)
                {
                    agent.SetDestination(WayPoints[Random.Range(0, WayPoints.Length)].transform.position);
                }
            }
            else
            {
                GetComponent<NavMeshAgent>().enabled = false;
            }
        }
	}

	IEnumerator SetNewTarget()
	{
		PathIndex++;

		// PathIndex starts at 0 whatever the random first destination was. With 3 waypoints, the
		// index goes 2 → 3 → wraps to 0.
		if (PathIndex >= WayPoints.Length) {
			PathIndex = 0;
		}
		// A zero wait still postpones SetDestination to a later frame.
		yield return new WaitForSeconds (0.0f);

		// Skips the new destination when the distance check has disabled the agent.
		if (agent.isActiveAndEnabled) {
			agent.SetDestination (WayPoints [PathIndex].transform.position);
            
		}
	}



    void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("CarWayPoints"))
        {
            StartCoroutine(SetNewTarget());
            StartCoroutine(DisableAndEnableObject(c.gameObject));
        }
    }

    IEnumerator DisableAndEnableObject(GameObject G)
    {
        // While the waypoint is inactive, no car can trigger it, so the same waypoint cannot
        // advance PathIndex twice in quick succession.
        G.SetActive(false);
        yield return new WaitForSeconds(10.0f);
        G.SetActive(true);
    }
}

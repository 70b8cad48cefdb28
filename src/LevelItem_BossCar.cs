/*
 * Drives a vehicle along a NavMesh to a target point and releases a character when the vehicle
 * reaches a trigger. Start hides the character and the map marker; StartMission activates the
 * object, and 10 seconds later StartTruck sets the agent's destination, posts a scene-specific
 * hint through GameManager and shows the marker. When the vehicle enters the collider named
 * LevelTarget_Car, its child animator stops, the character is activated and sent toward
 * Boss_Target.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

public class LevelItem_BossCar : MonoBehaviour {

	private NavMeshAgent agent;
	public GameObject Vehicle_Target;
	public GameObject Boss_,Boss_Target;
	private GameManager GM;
	private int currentScene;
	// Use this for initialization
	void Start ()
	{
		GM = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		agent = GetComponent<NavMeshAgent> ();
		Boss_.SetActive (false);
		GetComponent<MapMarker> ().isActive = false;
		currentScene = SceneManager.GetActiveScene ().buildIndex;

	}

	public void StartMission()
	{
		gameObject.SetActive (true);
		Invoke ("StartTruck", 10.0f);
	}

	private void StartTruck()
	{
		agent.SetDestination (Vehicle_Target.transform.position);
		// Hint text is chosen by build index: 2, 6, 11 or 14, and 19 have their own lines, and any
		// other scene gets the blue-car line.
		if (currentScene == 2) {
			GM.Instruction_2 ("Thug is driving the truck, He'll stop near the farm.");
		} else if (currentScene == 6) {
			GM.Instruction_2 ("Boss is inside a Red Car. Car is marked on the map.");
		} else if (currentScene == 11 || currentScene == 14) {
			GM.Instruction_2 ("Terrorist is inside a White Car. Car is marked on the map.");
		} else if (currentScene == 19) {
			GM.Instruction_2 ("Target is inside a White Car. Car is marked on the map.");
		} else {
			GM.Instruction_2 ("Boss is Driving a Blue Car. Wait for the car to reach the meeting point marked on the map.");
		}
		GetComponent<MapMarker> ().isActive = true;

	}


	private void OnTriggerEnter(Collider C)
	{
		Debug.Log (" Truck Trigger Entered with " + C.name);

		if (C.name.Equals ("LevelTarget_Car")) 
		{
			GetComponentInChildren<Animator>().Stop ();
			Boss_.SetActive (true);
			Boss_.GetComponent<NPC_Boss> ().SetTarget (Boss_Target.transform.position);
			if (currentScene == 2) {
				GM.Instruction_2 ("Take out the Thug before he gets away.");
			} else {
				GM.Instruction_2 ("Take out the Boss before he gets away.");
			}
				
		}
	}
}

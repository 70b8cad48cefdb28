/*
 * Hitbox trigger that sends 25 damage by message to the root of any touched EnemyAI or EnemyScript
 * whose health is still above zero.
 */
using UnityEngine;

public class EnemyPunch : MonoBehaviour {
	void OnTriggerEnter(Collider C)
	{
		Debug.Log ("Punch Trigger " + C.name);
		if (C.GetComponent<EnemyAI> () && C.GetComponent<EnemyAI> ().currentHealth > 0) 
		{
			C.transform.root.SendMessage ("ReceiveDamage", 25);
		}
		if (C.transform.root.GetComponent<EnemyScript> () && C.transform.root.GetComponent<EnemyScript> ().health > 0) 
		{
			C.transform.root.SendMessage ("ReceiveDamage", 25f);
		}
	}
}

using UnityEngine;

/// <summary>
/// Any collider with EnemyAI or EnemyScript above zero health gets damage sent to its root object.
/// </summary>
public class EnemyPunch : MonoBehaviour {
	void OnTriggerEnter(Collider C)
	{
		Debug.Log ("Punch Trigger " + C.name);
		if (C.GetComponent<EnemyAI> () && C.GetComponent<EnemyAI> ().currentHealth > 0) 
		{
			C.transform.root.SendMessage ("ReceiveDamage", 25);
		}
		// Presence is checked on the root, but health is read from the hit collider itself.
		if (C.transform.root.GetComponent<EnemyScript> () && C.GetComponent<EnemyScript> ().health > 0) 
		{
			C.transform.root.SendMessage ("ReceiveDamage", 25f);
		}
	}
}

/*
 * Keeps a list of objects carrying an AI controller that are inside this trigger. ClosestEnemy
 * scans that list for the nearest one.
 */
using System.Collections.Generic;
using UnityEngine;

public class BladeRange : MonoBehaviour {


	public GameObject closeEnemyGO;
	public List<GameObject> EnemyInSphere = new List<GameObject>();

	void OnTriggerEnter(Collider C)
	{
		if (C.GetComponent (typeof(Invector.v_AIController)))
			EnemyInSphere.Add (C.gameObject);
	}
	public GameObject ClosestEnemy()
	{
		closeEnemyGO = null;
		float enemyDistanceFound;
		// The starting value acts as a 15-unit cap. For enemies at 8 and 12 units the result is
		// the one at 8. Anything at 15 or more is never chosen, and an empty list returns null.
		float enemyDistanceFiller = 15.0f;
		// An enemy destroyed inside the trigger never leaves it, so it is dropped here.
		EnemyInSphere.RemoveAll (e => !e);

		foreach (GameObject singleEnemy in EnemyInSphere) {
			enemyDistanceFound = Vector3.Distance (singleEnemy.transform.position, this.transform.position);
			if (singleEnemy.GetComponent(typeof(Invector.v_AIController))
				&& enemyDistanceFiller > enemyDistanceFound) {
				enemyDistanceFiller = enemyDistanceFound;
				closeEnemyGO = singleEnemy;
			}
		}
		return closeEnemyGO;
	}

	void OnTriggerExit(Collider C)
	{
		if (C.GetComponent (typeof(Invector.v_AIController)))
			EnemyInSphere.Remove (C.gameObject);
	}

}

/*
 * When started, turns this object to face the enemy recorded by the object named BladeRange, if
 * any, then destroys it after delay seconds.
 */
using UnityEngine;
using System.Collections;

public class vDestroyGameObject : MonoBehaviour {
	
	public float delay;
	public Vector3 Position;
	
	IEnumerator Start () {
			
        if (GameObject.Find("BladeRange") && GameObject.Find("BladeRange").GetComponent<BladeRange>().closeEnemyGO != null)
        {
            Position = GameObject.Find("BladeRange").GetComponent<BladeRange>().closeEnemyGO.transform.position;
            // Using this object's own height keeps the turn level, rotating only around the
            // vertical axis.
            transform.LookAt(new Vector3(Position.x, transform.position.y, Position.z));
        }			
		yield return new WaitForSeconds(delay);
		
		Destroy (this.gameObject);
	}
}

/*
 * Tells GameManager whether the weapon handler entering this trigger holds a child, passing true
 * if it does.
 */
using UnityEngine;

public class Gate : MonoBehaviour {
	void OnTriggerEnter(Collider C) 
	{
		if (C.gameObject.name == "handler@weaponName") 
		{
			if(C.transform.childCount>0)
			GameObject.Find ("GameManager").GetComponent<GameManager> ().GateCollider (true);
			else 
			GameObject.Find ("GameManager").GetComponent<GameManager> ().GateCollider (false);
		}
	}
}

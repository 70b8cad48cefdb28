/*
 * When a collider whose root is tagged Player enters, it opens the lock panel through ManageScene
 * and passes this object along.
 */
using UnityEngine;

public class CctvCameraTrigger : MonoBehaviour {

	private ManageScene MS;
	void Start () 
	{
		MS = GameObject.Find ("UIElementsCanvas").transform.FindChild ("GameManager").GetComponent<ManageScene> ();
	}

	void OnTriggerEnter(Collider C)
	{
		Debug.Log ("Triggering with " + C.transform.root.name);
		if (C.transform.root.CompareTag("Player")) 
		{
			MS.showPanelLock (true,gameObject);
		}
	}
}

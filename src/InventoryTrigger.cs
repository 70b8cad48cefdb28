using UnityEngine;

/// <summary>
/// Opens the upgrade shop when the player walks into this trigger.
/// </summary>
public class InventoryTrigger : MonoBehaviour {

	// Script Declaration
	private ManageScene MS;
	// Use this for initialization
	void Start () 
	{
		MS = GameObject.Find ("UIElementsCanvas").transform.FindChild("GameManager").GetComponent<ManageScene> ();
	}

	private void OnTriggerEnter(Collider C)
	{
		Debug.Log ("Triggering with "+C.transform.root.name);
		// Checks the root so a hit from any child collider of the player still counts.
		if(C.transform.root.CompareTag("Player") )
		{
			// Open the Inventory Updgrade Page 
			MS.ShowInventoryPanel(true);
		}
	}
}

/*
 * Shows the pickup button and registers this object with GameManager as the collectable item while
 * an object named Player is inside the trigger, hiding the button again on exit or when this
 * object is disabled.
 */
using UnityEngine;

public class ObjectPickup : MonoBehaviour
{

    ManageScene GM;
    GameManager Manager;
    GameObject Player;

    // Use this for initialization
    void Start ()
    {
        GM = GameObject.Find("GameManager").GetComponent<ManageScene>();
        Player = GameObject.Find("Shadow_Player");
        Manager = GM.GetComponent<GameManager>();
	}
    
    void OnTriggerEnter(Collider C)
    {
        if (C.gameObject.name.Equals("Player"))
        {
            GM.ShowPickupBtn(true);
            Manager.SetCollectableItem(gameObject);
        }
    }

    private void OnTriggerExit(Collider C)
    {
        if (C.gameObject.name.Equals("Player"))
        {
            GM.ShowPickupBtn(false);
        }
    }

    void OnDisable()
    {
        // GM is checked because OnDisable can run before Start has assigned it.
        if (GM)
        {
            GM.ShowPickupBtn (false);
        }

		if (gameObject.CompareTag ("Meat")) {
            // Disabling an object tagged Meat adds 100 to the health of the object named
            // Shadow_Player, with no upper limit applied here.
            Player.GetComponent<Invector.vCharacter>().currentHealth += 100;
        }
    }
}

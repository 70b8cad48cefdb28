/*
 * Shows the knock-out button for this object's root while a collider whose root is tagged Player
 * is inside the trigger, and hides it on exit or disable. ManageScene is found on the GameManager
 * child of UIElementsCanvas.
 */
using UnityEngine;

public class SpecialAttackTrigger : MonoBehaviour
{
    ManageScene MS;

    // Use this for initialization
    void Start ()
    {
        MS = GameObject.Find("UIElementsCanvas").transform.FindChild("GameManager").GetComponent<ManageScene>();
    }

    void OnTriggerEnter(Collider C)
    {
        if (C.transform.root.CompareTag("Player"))
        {
            MS.ShowKnockOutBtn(true, transform.root.gameObject);
        }
    }

    void OnTriggerExit(Collider C)
    {
        if (C.transform.root.CompareTag("Player"))
        {
            MS.ShowKnockOutBtn(false, transform.root.gameObject);
        }
    }


    void OnDisable()
    {
        if (gameObject && MS)
        {
            // The one-argument overload is used here, so no target object is passed when hiding.
            MS.ShowKnockOutBtn(false);
        }
    }


}

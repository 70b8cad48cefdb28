/*
 * Shows HammerBtn while a collider whose root object is tagged Player is inside this trigger and
 * hides it on exit; the button starts hidden.
 */
using UnityEngine;

public class ObjectTrigger : MonoBehaviour
{

    public GameObject HammerBtn;

    // Use this for initialization
    void Start ()
    {
        HammerBtn.SetActive(false);
	}
	
	void OnTriggerEnter(Collider C)
    {
        if (C.transform.root.CompareTag("Player"))
        {
            HammerBtn.SetActive(true);
        }
    }

    void OnTriggerExit(Collider C)
    {
        if (C.transform.root.CompareTag("Player"))
        {
            HammerBtn.SetActive(false);
        }
    }
}

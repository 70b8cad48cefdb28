/*
 * Picks a random integer from 1 to 5, since the integer upper bound is excluded, and sets the
 * animator bool named by that number.
 */
using UnityEngine;

public class PrisonnerNpc : MonoBehaviour
{
    int index;
    Animator anim;
    // Use this for initialization
    void Start ()
    {
        index = Random.Range(1, 6);
        anim = GetComponent<Animator>();
        anim.SetBool(index.ToString(), true);
        Debug.Log("Index is " + index);
    }
}

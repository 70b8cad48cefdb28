/*
 * Rocks an object by rotating it toward a random 3 degree tilt on the X or Z axis, choosing a new
 * tilt every second.
 */
using UnityEngine;

public class RaftSwingEffect : MonoBehaviour
{
    public float T;
    Vector3 NewPos;
	// Use this for initialization
	void Start ()
    {
        NewPos = new Vector3(3, 0,0);
        InvokeRepeating("CustomUpdate", 1, 1);
    }

    void CustomUpdate()
    {
        // Integer Random.Range excludes 5, so i is 1 to 4, each picking one of the four tilts.
        int i = Random.Range(1, 5);
        T = 0;
        if (i == 1)
        {
            NewPos = new Vector3(3, 0, 0);
        }
        else if (i == 2)
        {
            NewPos = new Vector3(-3, 0, 0);
        }
        else if (i == 3)
        {
            NewPos = new Vector3(0, 0, 3);

        }
        else
        {
            NewPos = new Vector3(0, 0, -3);
        }
    }

    void Update()
    {
        // T grows by 0.001 per frame and resets each second, so each slerp step is small and
        // depends on frame rate.
        T += 0.001f;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(NewPos), T);
    }
}

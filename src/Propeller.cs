using UnityEngine;

public class Propeller : MonoBehaviour {

	public float speed = 1.0f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// speed is in degrees per second about local Y, so the spin rate does not depend on frame
		// rate.
		transform.Rotate(0f, Time.deltaTime * speed, 0f);
	}
}

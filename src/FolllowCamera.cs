using UnityEngine;

[AddComponentMenu("Camera-Control/Smooth Follow CSharp")]
public class FolllowCamera : MonoBehaviour {
	 
	// The target we are following
	public Transform target;
	public float distance = 10.0f;
	// the height we want the camera to be above the target
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	
	void FixedUpdate () {
		if (!target)
		return;

		// The target must carry a Rigidbody. The aim point trails it by velocity over distance: 20
		// units/s at distance 10 puts it 2 units behind.
		Vector3 currentTargetPosition = target.position - target.GetComponent<Rigidbody>().velocity/distance;
		currentTargetPosition.y += height;


		transform.position = Vector3.Slerp(transform.position,currentTargetPosition,Time.deltaTime * heightDamping);
		
		transform.LookAt(target);
	}
}

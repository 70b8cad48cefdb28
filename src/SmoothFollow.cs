/*
 * Each physics step lerps toward a point behind or ahead of the target and looks at it. After
 * rotateAround sets the flag, it orbits the target's up axis at 6 degrees per second until
 * refreshAround clears it.
 */
using UnityEngine;

public class SmoothFollow : MonoBehaviour {	

	public Transform target;
	public float distance = 3.0f;
	public float height = 3.0f;
	public float damping = 5.0f;
	public bool  smoothRotation = true;
	public bool  followBehind = true;
	public float rotationDamping = 10.0f;
	private float angle;

	private bool rotateFlag = false;
	
	void  Start (){}
	
	void  FixedUpdate (){

		if(!rotateFlag){
			// Makes eulerAngles.x signed: values of 40 and up lose 360, so 350 becomes -10. The
			// offset below then moves the camera about 0.1 unit per degree.
			if(target.eulerAngles.x < 40f){
				angle = target.eulerAngles.x;
			}else{
				angle = target.eulerAngles.x - 360f;

			}

			Vector3 wantedPosition;
			if(followBehind)
				wantedPosition = target.TransformPoint(0, height - 3.0f * angle *0.0333f , -distance);
			else
				wantedPosition = target.TransformPoint(0, height - 3.0f * angle *0.0333f, distance);



			transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
				
				
			transform.LookAt (target, target.up);
		}

		if(rotateFlag){
			transform.RotateAround(target.position, target.up, Time.fixedDeltaTime * 6f);
		}
	}

	void rotateAround(){
		rotateFlag = true;

		transform.LookAt(target);
	}

	void refreshAround(){
		rotateFlag = false;
	}
	
}

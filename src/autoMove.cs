/*
 * Runs while moveFlag is set, a collider named Helicopter is inside this trigger and timeScale
 * exceeds 0.5. moveObj's local x, y or both then oscillate within ±0.5 of their start, one full
 * cycle per second.
 */
using UnityEngine;

public class autoMove : MonoBehaviour {

	public GameObject moveObj;
	public bool moveFlag;
	public bool noticeTrigger;
	public bool upDownFlag;
	public bool rightLeftFlag;
	private float moveInterval = 0f;

	private Vector3 _position;
	private Vector3 _basePosition;

	// Use this for initialization
	void Start () {

		_basePosition = _position = moveObj.transform.localPosition;

	}
	
	// Update is called once per frame
	void Update () {
		
		if(moveFlag && noticeTrigger && Time.timeScale > 0.5f){

			if(rightLeftFlag){
				_position = new Vector3(_basePosition.x + Mathf.PingPong(Time.time * 2f, 1f) - 0.5f, _position.y, _position.z);
			}
			

			if(upDownFlag){
				_position = new Vector3(_position.x, _basePosition.y + Mathf.PingPong(Time.time * 2f, 1f) - 0.5f, _position.z);
			}
			
		}

		moveObj.transform.localPosition = _position;


	}

	void OnTriggerEnter(Collider col){
		
		if(col.name == "Helicopter"){
			noticeTrigger = true;
		}
	}

	void OnTriggerExit(Collider col){
		
		if(col.name == "Helicopter"){
			noticeTrigger = false;
			// Update writes _position every frame, so on exit moveObj jumps to local (0,0,0).
			_position = new Vector3(0f, 0f, 0f);
		}
	}

}

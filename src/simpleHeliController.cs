/*
 * Flies a rigidbody helicopter from WASD keys or cross-platform axes. While not dead, each physics
 * step adds lift equal to its weight, thrusts along its facing and yaws it. It also eases toward a
 * random tilt picked each second, ramps engine force and caps height. Velocity is then damped
 * whether dead or not, and SetupPlane resets the craft at a start transform.
 */
using UnityEngine;

public class simpleHeliController : MonoBehaviour {
	public Transform helibody;

	public float maxEngineForce;
	public float curEngineForce = 0.0f;

	/// <summary>
	/// Position at the end of the previous physics step; it starts at the origin.
	/// </summary>
	private Vector3 _lastPos;

	public float maxAngle;
	public float tiltSpeed;

	public bool HeliBladesHitting;
	public bool dead;

	public Transform heliCenter;
	public Transform firePos;

	public AudioSource otherAudioSource;
	public AudioClip crashSound;

	private bool stopEngine = false;

	public int gearLevel;
	public float maxHeight;

	public bool enable_control = false;

	public GameObject boundaryTex;


	float rotateAngle;

	private Quaternion targetAngle;

	private float rightRotateAngle = 0.0f;
	private bool leftRotateFlag = false;
	private bool rightRotateFlag = false;
	private float leftRotateAngle = 0.0f;

	public float notice;

	public Transform[] targetRings;
	public GameObject ringIndicateArrow;
	
	private bool initStateFlag = false;

	public Transform heliBody;

	private bool triggerEnterFlag = false;
	private bool collisionEnterFlag = false;

	/// <summary>
	/// Slerp factor for the random tilt: CustomUpdate resets it to 0, and each step in the
	/// horizontal dead zone adds 0.001.
	/// </summary>
	public float T;
	private Vector3 NewPos;

	private Animator Player;

	private Vector3 PlayerPosition;

	public float v3;
	public float h3;

	private bool rightControllerEnableFlag = false;

	private float upFlyTime = 0f;

	int[] _input = new int[4];

	int liftScale = 1;
	// Use this for initialization
	void Start () {
		// Needs a child named Player under heliCenter carrying an Animator, whose Rafting flag the
		// input branches drive.
		Player = heliCenter.FindChild("Player").GetComponent<Animator>();
		if(this.gameObject.CompareTag("Player")){
			PlayerPosition = new Vector3(2f, 0f, -5.19f);
		} else{
			PlayerPosition = new Vector3(0f, 0f, -5.19f);
		}
		curEngineForce = maxEngineForce;

		this.gameObject.GetComponent<Rigidbody>().centerOfMass = heliCenter.localPosition;

		// Physics.gravity is global, so this affects every rigidbody; the lift force in
		// FixedUpdate uses the same 9.8.
		Physics.gravity = new Vector3(0f, -9.8f, 0f);

		NewPos=new Vector3(3f,0f,0f);
		
		InvokeRepeating("CustomUpdate", 1f, 1f);

	}

	void CustomUpdate() {
		// Integer Random.Range excludes its maximum, so tilt is 1 to 4, selecting a 3 degree tilt
		// about +x, -x, +z or -z.
		int tilt = Random.Range(1,5);
		T=0;
		if(tilt==1)
		{
			NewPos = new Vector3(3f, 0f, 0f);
			
		}
		else if(tilt==2)
		{
			NewPos = new Vector3(-3f, 0f, 0f);
		}
		else if(tilt==3)
		{
			NewPos = new Vector3(0f, 0f, 3f);

		}
		else
		{
			NewPos = new Vector3(0f, 0f, -3f);

		}
	}
	
	// Update is called once per frame
	void Update () {
		
		// Holds the craft still for the first frame after SetupPlane has set the flag.
		if(initStateFlag){
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero ;
			gameObject.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
			initStateFlag = false;

		}
		

	}

	void FixedUpdate () {
		

		if(!dead){

			float sinkThrust = 0f;


			// Extra thrust applies only while not rising: sinking 0.05 units since the last step
			// adds 0.05 * 12 = 0.6 to the engine force.
			if(transform.position.y <= _lastPos.y){
				sinkThrust = (_lastPos.y - transform.position.y) * 12.0f ;
			}else{
				sinkThrust = 0f;
			}

			// Cancels the 9.8 gravity set in Start exactly, so the craft hovers while liftScale is 1.
			gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * gameObject.GetComponent<Rigidbody>().mass * 9.8f * liftScale);



			v3= UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical");
			h3= UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal");
			// Up and Down
			if(Input.GetKey("w") || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical") > 0.5f){
				Player.SetBool("Rafting",true);
				this.Player.gameObject.transform.localPosition = PlayerPosition;
				gameObject.GetComponent<Rigidbody>().AddForce(gameObject.transform.forward * (curEngineForce + sinkThrust) * 1.3f);

				targetAngle = Quaternion.Euler(maxAngle,0f,0f);
			}
			else if(Input.GetKey("s") || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical") < -0.5f){
				Player.SetBool("Rafting",true);
				this.Player.gameObject.transform.localPosition = PlayerPosition;
				gameObject.GetComponent<Rigidbody>().AddForce(-gameObject.transform.forward * (curEngineForce + sinkThrust) * 1f);

				targetAngle = Quaternion.Euler(-maxAngle,0f,0f);
			}else{
				helibody.rotation = Quaternion.Slerp(helibody.rotation, transform.rotation, Time.fixedDeltaTime * 1.5f);
			}

			// Right and Left Turn
			if(Input.GetKey("d") || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") > 0.5f){
				Player.SetBool("Rafting",true);
				this.Player.gameObject.transform.localPosition = PlayerPosition;
				// Grows by 20 * 2.3 * 0.5 = 23 per second of physics time, capped at 23.
				rightRotateAngle += Time.fixedDeltaTime * 20f * 2.3f * 0.5f;
				if(rightRotateAngle > 23f){
					rightRotateAngle = 23f;
				}

				transform.Rotate(Vector3.up * Time.fixedDeltaTime * 3f * 2.3f * 0.5f);
				rightRotateFlag = true;	
			}
			else if(Input.GetKey("a") || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") < -0.5f){
				Player.SetBool("Rafting",true);
				this.Player.gameObject.transform.localPosition = PlayerPosition;
				leftRotateAngle += Time.fixedDeltaTime * 20f * 2.3f * 0.5f;
				if(leftRotateAngle > 20f){
					leftRotateAngle = 23f;
				}

				transform.Rotate(-Vector3.up,Time.fixedDeltaTime * 3f * 2.3f * 0.5f);
				leftRotateFlag = true;	
			}


			// In the horizontal dead zone the rotation heads toward the current yaw plus NewPos,
			// dropping other pitch and roll. At 50 steps per second, T reaches about 0.05 before
			// the next reset.
			if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") > -0.5f && UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") < 0.5f)
			{
				T += 0.001f;
				Vector3 zeroY=new Vector3(0, transform.rotation.eulerAngles.y, 0);
				transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(NewPos+zeroY), T);
			}

			// Only an exact zero on both axes stops the Rafting animation; keyboard keys are not
			// checked here.
			if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Horizontal") == 0 && UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetAxis("Vertical") == 0)
			{
				Player.SetBool("Rafting",false);

				this.Player.gameObject.transform.localPosition = PlayerPosition;
			}
			// Dynamic control

			if(!stopEngine){
				// Sets a floor at half the maximum, then Lerp closes a fixedDeltaTime fraction of
				// the gap: max 100, current 50 and step 0.02 give 51.
				if(curEngineForce < maxEngineForce * 0.5f){
					curEngineForce = maxEngineForce * 0.5f;
				}

				curEngineForce = Mathf.Lerp(curEngineForce, maxEngineForce, Time.fixedDeltaTime);

				
				if(curEngineForce > maxEngineForce){
					curEngineForce = maxEngineForce;
				}
			}

			if(curEngineForce < 0f){
				curEngineForce = 0f;
			}

			notice=Mathf.Abs(transform.position.y - _lastPos.y);

			// Must come after the sinkThrust and notice readings, which compare against the previous
			// step.
			_lastPos = transform.position;

			// Above maxHeight, velocity is steered toward -transform.up scaled by the excess
			// height. For example, 10 over gives a target speed of 10.
			if(transform.position.y > maxHeight && !GetComponent<Rigidbody>().isKinematic){
				gameObject.GetComponent<Rigidbody>().velocity = Vector3.Slerp(gameObject.GetComponent<Rigidbody>().velocity, -transform.up * (transform.position.y - maxHeight), Time.deltaTime * 2f);
			}
		}

		if(!GetComponent<Rigidbody>().isKinematic){
			// Runs even when dead: each step removes a fixedDeltaTime fraction of velocity, about
			// 2% at a 0.02 second step.
			gameObject.GetComponent<Rigidbody>().velocity = Vector3.Lerp(gameObject.GetComponent<Rigidbody>().velocity, Vector3.zero, Time.fixedDeltaTime);
		}
		// Overwritten every step, so a value set in the Inspector is used only by the first step's
		// height check.
		maxHeight=129.4f;
		rightRotateFlag = false;
		leftRotateFlag = false;
	}

	/// <summary>
	/// Places the craft at startPos, clears its motion and per-run flags, restarts the engine and
	/// shows the ring arrow. Control stays disabled with gearLevel 1.
	/// </summary>
	public void SetupPlane(Transform startPos, Transform[] targets){
		transform.position = startPos.position;
		transform.forward = startPos.forward;

		transform.GetComponent<Rigidbody>().velocity = Vector3.zero;
		transform.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

		gameObject.GetComponent<Rigidbody>().WakeUp();

		gearLevel = 1;
		enable_control = false;

		targetRings = targets;
		ringIndicateArrow.SetActive(true);
		stopEngine = false;
		
		initStateFlag = true;
		helibody.rotation = Quaternion.identity;

		collisionEnterFlag = false;
		triggerEnterFlag = false;

		upFlyTime = 0f;
	}

	void OnTriggerEnter(Collider col){
	}

	void OnCollisionEnter(Collision coll){
	}
	

}

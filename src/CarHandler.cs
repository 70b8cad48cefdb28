/*
 * Reacts to the car's trigger contacts: it shows or hides the car-door and parking buttons through
 * ManageScene, breaks the car down at the engine trigger, and kills pedestrians it hits fast
 * enough. Start caches ManageScene and GameManager and hides the "Smoke" child, and the trigger
 * handlers rely on both of those steps.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CarHandler : MonoBehaviour {


    ManageScene MS;
    GameManager GM;

    public AudioClip CarStopSound;
    public GameObject SmokeParticle;

	// Use this for initialization
	void Start () {
        MS = FindObjectOfType(typeof(ManageScene)) as ManageScene;
        GM = FindObjectOfType(typeof(GameManager)) as GameManager;

        currentScene = SceneManager.GetActiveScene().buildIndex;

        SmokeParticle = transform.FindChild("Smoke").gameObject;
        SmokeParticle.SetActive(false);
    }
	
	// When Storted.
	void OnTriggerEnter(Collider C)
	{
        if (C.gameObject.CompareTag("Player"))
        {  
            MS.ShowCarDoor(true, C.gameObject);
        }

        if (C.gameObject.name.Equals("CarEngineTrigger"))
        {
            StopCar();
        }

        if (C.CompareTag("Pedestrians"))
        {
            // The car kills a pedestrian only when moving faster than 1 unit per second. Slower
            // contact does nothing.
            if (GetComponent<Rigidbody>().velocity.magnitude > 1.0f)
            {
                C.GetComponent<NPCPedestrian>().Die();

                // Every collider within 10 units whose object has an NPCPedestrian is set to
                // panic.
                BroadcastCollider = Physics.OverlapSphere(transform.position, 10.0f);

                foreach (Collider SingleCollider in BroadcastCollider)
                {
                    if (SingleCollider.GetComponent<NPCPedestrian>())
                    {
                        SingleCollider.GetComponent<NPCPedestrian>().PanicMode();
                    }
                }
            }
           

        }
        // The parking button appears only while ManageScene reports the player inside. Leaving the
        // trigger hides it either way.
        if(C.name.Equals("ParkingTrigger") && MS.playerIsInside)
        {
            MS.showcarbtn(true);
        }
    }
    Collider[] BroadcastCollider;
    int currentScene;
	// When Left.
	void OnTriggerExit(Collider C)
	{
        if (C.gameObject.CompareTag("Player"))
        {
            MS.ShowCarDoor(false, C.gameObject);
        }
        if(C.name.Equals("ParkingTrigger"))
        {
            MS.showcarbtn(false);
        }
    }


    void StopCar()
    {

        // Both speed limits are capped at 0.01 rather than disabling the controller.
        GetComponent<EVP.VehicleController>().maxSpeedForward = 0.01f;
        GetComponent<EVP.VehicleController>().maxSpeedReverse = 0.01f;

        GetComponent<EVP.VehicleAudio>().engine.audioSource.clip = CarStopSound;

        // Build index 5 gets the candy-shop message. Every other scene gets the second message.
        if (currentScene == 5)
        {
            GM.Instruction_2("Car Broke Down, Reach Antonio's candyShop on foot.");
        }
        else
        {
            GM.Instruction_2("Car Broke Down Again!, Reach Antonio's Location on foot. It is not so far.");
        }

        SmokeParticle.SetActive(true);
    }

}

/*
 * Controls an enemy that turns toward its target and chases it on a navmesh. The object's name
 * picks its chase and strike ranges. Health is shown on a fill image. On death it notifies
 * GameManager, and after three seconds an Animal-tagged body loses most of its components.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using UnityEngine.UI;
using Invector;

public class EnemyScript : MonoBehaviour {
	public GameObject target;
	NavMeshAgent agent;
	float distanceToTarget;
	Animator animator;
	bool gotHit;
	Component[] InspectorComponents;
	public float damage;
	Image HealthImage;
	float rotationDamping = 20f;
	public float health=100;
	public bool Died;
	public Texture DeadTexture;
	public GameObject LionMeat;
	GameObject GM;
	// Use this for initialization
	void Start () {
		GM = GameObject.Find ("GameManager");
		agent = GetComponent<NavMeshAgent> ();
		animator = GetComponent<Animator> ();
		Died = false;
		// Requires a child HealthBarC holding a child Health with an Image; fillAmount is health
		// out of 100, so 75 health gives 0.75.
		HealthImage = transform.FindChild ("HealthBarC").FindChild ("Health").GetComponent<Image> ();
		HealthImage.fillAmount = health / 100;
		// DestroyComponents later removes components from this list, which is taken once at start.
		InspectorComponents = GetComponents (typeof(Component));
		// Runs every 0.05 seconds instead of every frame, and target must already be assigned.
		InvokeRepeating ("CustomUpdate", 0.1f, 0.05f);
	}
	
	void CustomUpdate () {
		distanceToTarget = Vector3.Distance (transform.position, target.transform.position);
		// Beyond 35 units nothing runs, so the animator flags keep their last values.
		if (distanceToTarget < 35) 
		{
			lookTowardsPlayer ();
		}
	}

	public void lookTowardsPlayer()
	{
		if(!Died)
		{
			// Looks at the target at this object's own height, so the body stays upright.
			transform.LookAt(new Vector3 (target.transform.position.x,transform.position.y, target.transform.position.z));
			// Lion and Wolf chase within 30 and strike within 2.1 while the target's vCharacter
			// lives; Native chases within 35 and strikes within 1.6; any other name only turns.
			if(name.Equals("Lion"))
			{
				if(distanceToTarget <=30)
				{
					animator.SetBool ("Running", true);
					animator.SetBool ("Hitting", false);
					agent.SetDestination (target.transform.position);
					if (distanceToTarget <= 2.1) 
					{
						if (target.GetComponent<vCharacter>() && target.GetComponent<vCharacter>().currentHealth >0) 
						{
							animator.SetBool ("Hitting", true);
							animator.SetBool ("Running", false);
						} else 
						{
							animator.SetBool ("Hitting", false);
							animator.SetBool ("Running", false);
						}
					}
				}else 
				{
					animator.SetBool ("Hitting", false);
					animator.SetBool ("Running", false);
				}
			}
			else if(name.Equals("Wolf"))
			{
				if(distanceToTarget <=30)
				{
					animator.SetBool ("Running", true);
					animator.SetBool ("Hitting", false);
					agent.SetDestination (target.transform.position);
					if (distanceToTarget <= 2.1) 
					{
						if (target.GetComponent<vCharacter>() && target.GetComponent<vCharacter>().currentHealth >0) 
						{
							animator.SetBool ("Hitting", true);
							animator.SetBool ("Running", false);
						} else 
						{
							animator.SetBool ("Hitting", false);
							animator.SetBool ("Running", false);
						}
					}
				}else 
				{
					animator.SetBool ("Hitting", false);
					animator.SetBool ("Running", false);
				}
			}
			else if(name.Equals("Native"))
			{
				if(distanceToTarget <=35)
				{
					animator.SetBool ("Running", true);
					animator.SetBool ("Hitting", false);
					agent.SetDestination (target.transform.position);
					if (distanceToTarget <= 1.6f) 
					{
						if (target.GetComponent<vCharacter>() && target.GetComponent<vCharacter>().currentHealth >0) 
						{
							animator.SetBool ("Hitting", true);
							animator.SetBool ("Running", false);
						} else 
						{
							animator.SetBool ("Hitting", false);
							animator.SetBool ("Running", false);
						}
					}
				}else 
				{
					animator.SetBool ("Hitting", false);
					animator.SetBool ("Running", false);
				}
			}
		}
	}

	public void ReceiveDamage()
	{
		// The amount comes from the public damage field, not from a message argument.
		health -= damage;
		HealthImage.fillAmount = health / 100;
		if (!Died) {
			// Example: 100 health with damage 25 dies on the fourth hit, once health is at or
			// below 0.1.
			if (health <= 0.1f) {
				GetComponent<Animator> ().SetTrigger ("Die");
				GM.GetComponent<GameManager> ().EnemyDie ();
				Died = true;
				StartCoroutine ("DestroyComponents");
			}
		}
		else 
		{
			Debug.Log ("Lion Already Died! ");
			if(gameObject.name !="Native")
			{
				Instantiate (LionMeat, transform.position, Quaternion.identity );
				Destroy (gameObject);
			}
		}
	}

	IEnumerator DestroyComponents()
	{
		yield return new WaitForSeconds (3);
		if (gameObject.CompareTag ("Animal")) 
		{
			foreach (Component a in InspectorComponents) 
			{
				// Keeps Transform, CapsuleCollider and this script, so the body can still be hit
				// and take the later hit that spawns meat.
				if (a.GetType () != typeof(Transform) && a.GetType() != typeof(CapsuleCollider) && a.GetType() != typeof(EnemyScript))
				Destroy(a);
			}
		}
	}
}

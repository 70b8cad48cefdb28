/*
 * Drives a boss character that walks to positions given through SetTarget and reacts when it
 * reaches the object named LevelTarget_Boss. In build scenes 11 and 14 each SetTarget call also
 * switches it to panic running, and reaching the target blows up a building, ends the game and
 * kills the boss; in other scenes reaching it only ends the game. Health starts at 100 and
 * ApplyDamage calls Die once when it reaches zero, which reports the death to GameManager and
 * strips the movement components. A repeating invoke refreshes the animator flags every 0.5
 * seconds while health is positive.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using Invector.vCharacterController;


public class NPC_Boss : MonoBehaviour
{
    NavMeshAgent agent;
	int PathIndex = 0;
	float distance;
	GameObject Player;
    Animator anim;
    bool PedestrianDied;
    ManageScene MS;
	GameManager GM;
	public GameObject FinalTarget, Explosion,Smoke,Fire, DestroyedBuilding, OrignalBuilding;
    int currentScene;
    int currentHealth = 100;
    // Use this for initialization
    void Start()
    {
		currentScene = SceneManager.GetActiveScene ().buildIndex;
        agent = GetComponent<NavMeshAgent>();
        agent.speed = 0.5f;
        Player = GameObject.FindGameObjectWithTag("Player");
        anim = GetComponent<Animator>();
        MS = GameObject.Find("GameManager").GetComponent<ManageScene>();
		GM = MS.GetComponent<GameManager> ();
        InvokeRepeating("CustomUpdateForAnimator", 0.1f, 0.5f);
    }

    void CustomUpdateForAnimator()
    {
        if (currentHealth>0 && anim.isActiveAndEnabled && agent.isActiveAndEnabled)
        {
            AnimatorUpdate();
        }
    }
    public void SetTarget(Vector3 T)
    {
        agent.SetDestination(T);
        if (currentScene == 11 || currentScene == 14)
        {
            PanicMode();
        }
    }
    void AnimatorUpdate()
    {
        // Flags change only while the agent has a path, so they keep their last values once it has
        // none.
        if (currentHealth > 0 && anim.isActiveAndEnabled &&agent.hasPath)
        {
            if (PedestrianDied)
            {
                anim.SetBool("IsRunning", true);
                anim.SetBool("IsWalking", false);
                anim.SetBool("IsIdle", false);
            }
            else
            {
                if (agent.remainingDistance < 0.6f)
                {
                    anim.SetBool("IsWalking", false);
                    anim.SetBool("IsIdle", true);
                }
                else
                {
                    anim.SetBool("IsWalking", true);
                    anim.SetBool("IsIdle", false);
                }
            }
        }
    }
    public void ApplyDamage(int damage)
    {
        // No lower clamp: health can go below zero, but Die runs only on the hit that crosses zero.
        currentHealth -= damage;

        // For example at 30 health a 50 damage hit leaves -20, and -20 + 50 = 30 is above zero, so
        // Die runs; a later hit from -20 does not call it again.
        if (currentHealth <= 0 && currentHealth + damage > 0)
        {
            Die();
        }
    }
    public void Die()
    {
        Destroy(GetComponent<NavMeshAgent>());
		GM.EnemyDie ();
        anim.SetTrigger("Die");
        anim.SetBool("IsWalking", false);
        anim.SetBool("IsIdle", false);
        PedestrianDied = true;
        // Removes an NPCPedestrian on this object if there is one; this component stays, so the
        // DestroyAnimator coroutine can still run.
        Destroy(GetComponent<NPCPedestrian>());
        Destroy(GetComponent<CapsuleCollider>());
        StartCoroutine("DestroyAnimator");
    }

    IEnumerator DestroyAnimator()
    {
        yield return new WaitForSeconds(2);
        Destroy(GetComponent<Animator>());
    }
    
    void OnTriggerEnter(Collider c)
    {
	    Debug.Log("Boss Trigger Entered with "+c.name);

        if (c.name.Equals("LevelTarget_Boss"))
        {
            if (currentScene == 11 || currentScene == 14)
            {

                StartCoroutine("BlowUp");
            }
            else
            {
                MS.gameOver();
            }
        }
    }

    IEnumerator BlowUp()
    {
        Debug.Log("Blowing up!");
        Instantiate(Explosion, transform.position, Quaternion.identity);
       Instantiate(Smoke, transform.position, Quaternion.identity);
         Instantiate(Fire, transform.position, Quaternion.identity);

        DestroyedBuilding.SetActive(true);
        OrignalBuilding.SetActive(false);
        MS.gameOver();
		// With health never above 100, this 100 damage calls Die whenever health is still
		// positive.
		ApplyDamage (100);
        // Nothing follows the wait, so the coroutine simply ends after 5 seconds.
        yield return new WaitForSeconds(5);

    }
    public void PanicMode(Vector3 T)
    {
        PedestrianDied = true;
		// Scene 11 uses speed 0.7; other scenes use 1.3 in this overload and 1.5 in the
		// parameterless one.
		if (currentScene == 11) {
			agent.speed = 0.7f;
		} else {
			agent.speed = 1.3f;
		}

		if (agent.isActiveAndEnabled) {

            agent.SetDestination(T);
		}
    }
	public void PanicMode()
    {
		PedestrianDied = true;
		if (currentScene == 11) {
			agent.speed = 0.7f;
		} else {
			agent.speed = 1.5f;
		}

		// Only an object named MafiaBoss with no current path is sent to FinalTarget; otherwise
		// the current destination is kept at the new speed.
		if (gameObject.name.Equals ("MafiaBoss")) {
			if (!agent.hasPath) {
				if (agent.isActiveAndEnabled) {
					agent.SetDestination (FinalTarget.transform.position);
				}
			}
		}
	}

	IEnumerator DisableAndEnableObject(GameObject G)
    {
		// Deactivates G for 3 seconds, then reactivates it.
		G.SetActive (false);
		yield return new WaitForSeconds (3);
		G.SetActive (true);
	}
}

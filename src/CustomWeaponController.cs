/*
 * Fires an auto-aimed revolver shot. It collects Enemy-tagged colliders within 10 units whose AI
 * health is above zero, turns toward the nearest on the horizontal plane, and raycasts forward
 * from half a unit up to damage whatever AI it hits. Each shot also tells the scene manager to
 * cause panic and plays a brief muzzle flash with sound. Awake must find the manager before Start,
 * because EnableRevolver calls it. Entering or leaving an object named SniperTrigger shows or
 * hides the sniper button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CustomWeaponController : MonoBehaviour
{
    RaycastHit hit;
    Transform ClosestEnemy;
    List<Transform> EnemiesInRange=new List<Transform>();
    public  GameObject MuzzleFlash, BloodSplash, revolverGun;
    /// <summary>
    /// Holds only the latest blood splash, so a rapid second shot replaces the reference to the
    /// first.
    /// </summary>
    GameObject GO;
    int currentScene;
    ManageScene MS;

    private void Awake()
    {
        currentScene = SceneManager.GetActiveScene().buildIndex;
        MS = GameObject.Find("GameManager").GetComponent<ManageScene>();
    }
    void Start()
    {
        revolverGun.SetActive(false);
        MuzzleFlash.SetActive(false);
        EnableRevolver(false);
    }

    public void revolverFire()
    {
        // Cleared first so the list reflects only this shot's overlap.
        EnemiesInRange.Clear();
        Collider[] colliders = Physics.OverlapSphere(this.transform.position, 10);
        foreach (var hitCollider in colliders)
        {
            if (hitCollider.CompareTag("Enemy"))
            {
                if (hitCollider.gameObject.GetComponent<Invector.v_AIController>().currentHealth>0)
                EnemiesInRange.Add(hitCollider.transform);
            }
        }

        ClosestEnemy=GetClosestEnemy(EnemiesInRange);
        if (ClosestEnemy)
        {
            // The target's x and z are paired with this object's own y, so the turn is yaw-only.
            this.transform.LookAt(new Vector3(ClosestEnemy.transform.position.x, this.transform.position.y, ClosestEnemy.transform.position.z));
            if (Physics.Raycast(transform.position + new Vector3(0f, 0.5f, 0f), transform.forward, out hit))
            {
                // The ray may strike a different AI than ClosestEnemy, and damage goes to whatever
                // was struck.
                if (hit.collider.gameObject.GetComponent<Invector.v_AIController>())
                {
                    GO = Instantiate(BloodSplash, hit.point, Quaternion.identity);
                    Destroy(GO, .85f);
                    hit.collider.gameObject.SendMessage("GunDamage");
                    EnemiesInRange.Remove(hit.transform);
                }

            }
            Debug.Log(ClosestEnemy.name);
        }

        // Runs even when no enemy was in range.
        MS.PanicFromGunFire();
        StartCoroutine(EnableMuzzleFlash());
    }

    IEnumerator EnableMuzzleFlash()
    {
        MuzzleFlash.SetActive(true);
        revolverGun.GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(.1f);
        MuzzleFlash.SetActive(false);
        // 0.1 + 0.75 = 0.85 s, matching the splash's timed Destroy.
        yield return new WaitForSeconds(.75f);

        if (GO)
            Destroy(GO.gameObject);
    }

    Transform  GetClosestEnemy(List<Transform> enemies)
    {
        Transform tMin = null;
        float minDist = Mathf.Infinity;
        Vector3 currentPos = transform.position;
        foreach (Transform t in enemies)
        {
          
                // Squared distance keeps the same order without a square root: 3 and 4 become 9
                // and 16. An empty list returns null.
                float dist = (t.position - currentPos).sqrMagnitude ;
                if (dist < minDist)
                {
                    tMin = t;
                    minDist = dist;
                }
          
        }
       
        return tMin;
    }

    public void EnableRevolver(bool val)
    {
        revolverGun.SetActive(val);
        MS.showShootBtn(val);
    }



    private void OnTriggerEnter(Collider C)
    {
        if (C.name.Equals("SniperTrigger"))
        {
            MS.ShowSniperBtn(true);
            Debug.Log("Player Entered :" + C.name);
        }
    }

    private void OnTriggerExit(Collider C)
    {
        if (C.name.Equals("SniperTrigger"))
        {          
            MS.ShowSniperBtn(false);
            Debug.Log("Player Exit :" + C.name);
        }
    }
}

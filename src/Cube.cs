/*
 * After a delay derived from its name, the cube gains a Rigidbody and is destroyed 10 s later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Cube : MonoBehaviour {

 



  

	// Use this for initialization
	void Start () {
		StartCoroutine(Starting());
	}
    IEnumerator Starting()
    {
        // "Cube (3)" has 8 characters and yields 3. A nine-character name like "Cube (12)" yields
        // 12.
        int cubeNum = int.Parse(gameObject.name.Length == 8 ? gameObject.name.Substring(6, 1) : gameObject.name.Substring(6, 2)); 
        // Integer division: 3 waits 2 s, 12 waits 6 s.
        yield return new WaitForSeconds(cubeNum - (cubeNum / 2)); 
        gameObject.AddComponent(typeof(Rigidbody));
        Destroy(gameObject, 10f);
    }
}

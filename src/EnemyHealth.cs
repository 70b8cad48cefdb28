using UnityEngine;

/// <summary>
/// Inherits all EnemyAI behaviour; its own empty Start hides the base Start.
/// </summary>
public class EnemyHealth : EnemyAI {
	// Use this for initialization
	void Start () {
	
	}
	

}

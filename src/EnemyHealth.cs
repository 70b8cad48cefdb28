using UnityEngine;

/// <summary>
/// Inherits all EnemyAI behaviour; its own Start runs the base Start.
/// </summary>
public class EnemyHealth : EnemyAI {
	// Use this for initialization
	protected override void Start () {
		base.Start ();
	}
	

}

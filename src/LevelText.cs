using UnityEngine;

/// <summary>
/// Has no behaviour; Start is empty.
/// </summary>
public class LevelText : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
	}
}

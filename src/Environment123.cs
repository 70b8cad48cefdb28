using UnityEngine;

public class Environment123 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// This object persists across scene loads.
		DontDestroyOnLoad (this.gameObject);
	}
}

using UnityEngine;

public class DontDestroy : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Called from Start, so it takes effect only once this component has been enabled.
		DontDestroyOnLoad (gameObject);
	}
}

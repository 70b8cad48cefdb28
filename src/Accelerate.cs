using UnityEngine;

public class Accelerate : MonoBehaviour {

    /// <summary>
    /// Set to 1 while the UI button is held and 0 after release.
    /// </summary>
    public int Accelerate_Speed;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void SetButtonDown()
    {
        Accelerate_Speed = 1;
    }

    public void SetButtonUp()
    {
        Accelerate_Speed = 0;
    }
}

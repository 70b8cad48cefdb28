/*
 * Flashes a blood overlay: showBlood jumps the image alpha to full and then fades it to zero over
 * one second.
 */
using UnityEngine;

public class PlayerBlood : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
        // A zero-length fade hides the image at once.
        GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0, 0, false);
    }
    public void showBlood()
    {
        GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(1, 0, true);
        GetComponent<UnityEngine.UI.Image>().CrossFadeAlpha(0, 1, false);
    }
}

using UnityEngine;

/// <summary>
/// Subtitle camera.
/// </summary>
public class SubtitleCamera : MonoBehaviour {

    /// <summary>
    /// Cameras the move.
    /// </summary>
    /// <param name="Object">Object.</param>
	public void CameraMove(GameObject Object){
		
		// Offset is in the target's local space: 2.5 up and 6.5 along its forward axis.
		transform.SetParent (Object.transform);
		transform.localPosition = new Vector3 (0f, 2.5f, 6.5f);
		transform.LookAt (Object.transform.position);
		
		transform.parent = null;
	}
}

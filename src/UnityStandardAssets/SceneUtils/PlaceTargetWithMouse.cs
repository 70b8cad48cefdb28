using UnityEngine;

namespace UnityStandardAssets.SceneUtils
{
	public class PlaceTargetWithMouse : MonoBehaviour 
	{
		// a simple script to move the transform to where the mouse is clicking.
		// used in the FollowTarget demo scene

		public GameObject setTargetOn;
		public float surfaceOffset = 1.5f;
		
		void Update()
		{
			if (Input.GetMouseButtonDown (0)) 
			{
				RaycastHit hitInfo;
				if (Physics.Raycast (Camera.main.ScreenPointToRay (Input.mousePosition), out hitInfo)) 
				{
					// Moves the target off the hit surface along its normal, so it sits
					// surfaceOffset units above it.
					transform.position = hitInfo.point + hitInfo.normal * surfaceOffset;
					if (setTargetOn != null) 
					{
						// Each component on that object with a SetTarget method receives this
						// transform.
						setTargetOn.SendMessage("SetTarget", transform);
					}
				}
			}
		}
	}
}

/*
 * Component with no logic that exposes two Transform references and five float view settings,
 * which can be edited in the Inspector.
 */
using UnityEngine;

namespace EVP
{
public class VehicleViewConfig : MonoBehaviour {
	
	public Transform lookAtPoint;
	public Transform driverView;
	
	public float viewDistance = 10.0f;
	public float viewHeight = 3.5f;
	public float viewDamping = 3.0f;
	public float viewMinDistance = 3.8f;
	
	public float viewMinHeight = 0.0f;
}

}

// Replacement for the minimap asset: a marker's visibility and the transform the map follows. See README.md.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
}

public class MapCanvasController : MonoBehaviour
{
    public Transform playerTransform;
}

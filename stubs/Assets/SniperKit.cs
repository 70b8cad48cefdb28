// Replacement for the sniper kit asset: the action camera's pause, the gun's zoom and reload, and
// the scope's zoom steps. See README.md.
using UnityEngine;

public class AS_ActionCamera : MonoBehaviour
{
    /// <summary>Paused by the pause menu and the end screen; Time itself keeps running.</summary>
    public bool paused;

    public void PauseResumeTimeScale()
    {
        paused = !paused;
    }
}

public class GunHanddle : MonoBehaviour
{
    public int AmmoMax = 5, Ammo;
    public bool zoomed;

    public void Zoom()
    {
        zoomed = !zoomed;
    }

    public void Reload()
    {
        Ammo = AmmoMax;
    }
}

public class FPSController : MonoBehaviour
{
    public int zoomLevel;

    /// <summary>One step in (1) or out (-1).</summary>
    public void zoomSlider(int step)
    {
        zoomLevel += step;
    }
}

// Replacement for Unity Standard Assets' CrossPlatformInput: virtual axes that the touch controls
// (here, the host) set, the walk joystick, the look pad and the pause menu. See README.md.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;
        public static void SetAxis(string name, float value) => axes[name] = value;
    }

    /// <summary>The look pad.</summary>
    public class TouchPad : MonoBehaviour
    {
        public float Xsensitivity = 3f;
    }
}

/// <summary>The walk joystick.</summary>
public class TouchController : MonoBehaviour
{
    public string horizontalAxisName = "Horizontal", verticalAxisName = "Vertical";

    /// <summary>Lets go of the stick: its axes go back to 0.</summary>
    public void ResetController()
    {
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis(horizontalAxisName, 0f);
        UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis(verticalAxisName, 0f);
    }
}

public class PauseMenu : MonoBehaviour
{
    /// <summary>Closes the menu: time runs again.</summary>
    public void MenuOff()
    {
        Time.timeScale = 1f;
    }
}

// Stand-in for Unity's UI (UnityEngine.UI): values only, nothing is drawn. Unity is the scripts'
// host and is not on this machine; see README.md.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public bool raycastTarget = true;
        float fromAlpha = 1f, toAlpha = 1f, duration;
        double fadeStart;
        bool unscaled;
        /// <summary>The alpha that CrossFadeAlpha moves toward its target over the duration.</summary>
        public float alpha => duration <= 0 ? toAlpha
            : Mathf.Lerp(fromAlpha, toAlpha, (float)(((unscaled ? Time.unscaled : Time.now) - fadeStart) / duration));
        public void CrossFadeAlpha(float target, float seconds, bool ignoreTimeScale)
        {
            fromAlpha = alpha;
            toAlpha = target;
            duration = seconds;
            unscaled = ignoreTimeScale;
            fadeStart = ignoreTimeScale ? Time.unscaled : Time.now;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        float fill = 1f;
        /// <summary>Held within 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        /// <summary>Set by the player's drag (the host calls set_value).</summary>
        public float value { get; set; }
    }
}

// Replacement for the parts of EVP (Edy's Vehicle Physics) that the scripts call. See README.md.
using UnityEngine;

namespace EVP
{
    /// <summary>While enabled, drives its Rigidbody forward while the car's Accelerate button is held.</summary>
    public class VehicleController : MonoBehaviour
    {
        public float maxSpeedForward = 27f, maxSpeedReverse = 12f;
        public float acceleration = 6f, rollingDrag = 3f;

        void FixedUpdate()
        {
            var body = GetComponent<Rigidbody>();
            var pedal = (Accelerate)FindObjectOfType(typeof(Accelerate));
            float speed = Vector3.Dot(body.velocity, transform.forward);
            if (pedal != null && pedal.Accelerate_Speed == 1)
                speed += acceleration * Time.deltaTime;
            else
                speed -= rollingDrag * Time.deltaTime;
            body.velocity = transform.forward * Mathf.Clamp(speed, 0f, maxSpeedForward);
        }
    }

    public class VehicleAudio : MonoBehaviour
    {
        [System.Serializable]
        public class Engine
        {
            public AudioSource audioSource;
        }

        public Engine engine = new Engine();

        void Awake()
        {
            if (engine.audioSource == null) engine.audioSource = GetComponent<AudioSource>();
        }
    }

    public class TireMarksRenderer : MonoBehaviour { }

    public class TireParticleEmitter : MonoBehaviour { }
}

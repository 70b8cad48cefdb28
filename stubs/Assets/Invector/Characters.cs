// Replacement for the parts of the Invector character controller that the scripts call. See README.md.
using UnityEngine;

namespace Invector
{
    public class vCharacter : MonoBehaviour
    {
        public float currentHealth = 100f;
    }

    /// <summary>An AI character.</summary>
    public class v_AIController : vCharacter
    {
        public float fieldOfView = 90f;

        /// <summary>A revolver hit: the character's health goes to 0.</summary>
        public void GunDamage()
        {
            currentHealth = 0f;
        }
    }

    /// <summary>Marks the collider that deals a character's hits.</summary>
    public class vObjectDamage : MonoBehaviour { }
}

namespace Invector.CharacterController
{
    public class vThirdPersonController : Invector.vCharacter { }

    public class vTopDownController : vThirdPersonController
    {
        public float timeScale = 1f;
        public bool isRunOnly;
    }
}

namespace Invector.vCharacterController { }

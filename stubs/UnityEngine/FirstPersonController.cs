// Stand-in for the Unity engine: the first-person character controller of its standard assets,
// with the project's own lockmovement/freemovement. There is no character physics: the host
// walks and turns the player.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        // The colliders whose boxes held the player after its last move (trigger physics).
        [NonSerialized] internal List<Collider> touching = new List<Collider>();

        /// <summary>Set by lockmovement(): walking is refused, turning is not.</summary>
        public bool locked { get; private set; }

        public void lockmovement() => locked = true;
        public void freemovement() => locked = false;

        /// <summary>
        /// Moves the player to worldPos and sends OnTriggerEnter for the colliders it now touches;
        /// false (nothing moves) while disabled, inactive or locked.
        /// </summary>
        public bool Walk(Vector3 worldPos)
        {
            if (!isActiveAndEnabled || locked) return false;
            transform.position = worldPos;
            Engine.TouchColliders(this);
            return true;
        }

        /// <summary>Turns about world up (positive = to the right); false while disabled or inactive.</summary>
        public bool Turn(float degrees)
        {
            if (!isActiveAndEnabled) return false;
            transform.rotation = Quaternion.AngleAxis(degrees, Vector3.up) * transform.rotation;
            return true;
        }
    }
}

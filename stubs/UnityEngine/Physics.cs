// Stand-in for the Unity engine: Collider (a box of `size` world units centred on its transform)
// and Collision. The engine's trigger physics is in Engine (moves made through
// FirstPersonController.Walk).
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public Vector3 size = Vector3.one;

        /// <summary>A disabled collider sends no more trigger messages.</summary>
        public bool enabled { get; set; } = true;

        internal bool Holds(Vector3 p)
        {
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2 && Math.Abs(p.z - c.z) <= size.z / 2;
        }
    }

    /// <summary>What OnCollisionEnter gets: the object hit and its collider (if it has one).</summary>
    public class Collision
    {
        public Collision(GameObject gameObject)
        {
            this.gameObject = gameObject;
            collider = gameObject.GetComponent<Collider>();
        }

        public Collision(Collider collider) : this(collider.gameObject) { this.collider = collider; }

        public GameObject gameObject { get; }
        public Collider collider { get; }
        public Transform transform => gameObject.transform;
    }
}

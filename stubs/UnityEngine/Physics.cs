// Stand-in for Unity's engine (UnityEngine): colliders and rigidbodies, kept as plain state (no physics is simulated; the start delivers trigger messages).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity = Vector3.zero;
    }
}

// Stand-in for Unity's engine (UnityEngine): colliders and rigidbodies, kept as plain state (no physics is simulated; the start delivers trigger messages).
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
    }
}

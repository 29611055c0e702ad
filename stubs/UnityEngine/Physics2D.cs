// Stand-in for the Unity engine (not Unity's code): 2D bodies and circle colliders, with no
// gravity and no solid collisions.
using System.Linq;

namespace UnityEngine {

    public class Rigidbody2D : Component {

        public Vector2 velocity;
        public float mass = 1f;
        private Vector2 force;                  //forces added since the last step

        public void AddForce(Vector2 force) {
            this.force = new Vector2(this.force.x + force.x, this.force.y + force.y);
        }

        internal void step(float dt) {
            velocity = new Vector2(velocity.x + force.x / mass * dt, velocity.y + force.y / mass * dt);
            force = new Vector2(0f, 0f);
            transform.position = transform.position + new Vector3(velocity.x * dt, velocity.y * dt);
        }
    }

    //every collider is a circle
    public class Collider2D : Behaviour {

        public float radius = 0.5f;

        internal bool touches(Vector2 centre, float r) {
            // The test ignores scale and offset, unlike Unity, where a circle collider's radius
            // and offset follow the transform's scale.
            Vector2 d = transform.position - new Vector3(centre.x, centre.y);
            return d.x * d.x + d.y * d.y <= (radius + r) * (radius + r);
        }
    }

    public static class Physics2D {

        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) {
            return Engine.live<Collider2D>().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.touches(point, radius));
        }
    }

    public struct LayerMask {

        public int value;

        public static implicit operator int(LayerMask mask) {
            return mask.value;
        }

        public static implicit operator LayerMask(int value) {
            return new LayerMask { value = value };
        }
    }
}

// Stand-in for the Unity engine (not Unity's code): the vector math that the game's scripts use.
using System;

namespace UnityEngine {

    public struct Vector2 {

        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public void Normalize() {
            float m = MathF.Sqrt(x * x + y * y);
            if (m > 1e-5f) {
                x /= m;
                y /= m;
            } else {
                x = y = 0f;
            }
        }

        public static Vector2 operator *(Vector2 v, float d) {
            return new Vector2(v.x * d, v.y * d);
        }

        public static implicit operator Vector2(Vector3 v) {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3 {

        public float x, y, z;

        public Vector3(float x, float y, float z = 0f) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b) {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static float Distance(Vector3 a, Vector3 b) {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        //t is clamped to 0..1
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }
    }

    public struct Quaternion {

        /// <summary>
        /// identity here has no components. In Unity it is (0, 0, 0, 1), which differs from the
        /// all-zero new Quaternion().
        /// </summary>
        public static Quaternion identity => new Quaternion();
    }
}

// Stand-in for the Unity engine (not Unity's code): objects, components and transforms, with only
// the members that the game's scripts and the host call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

    public class Object {

        internal virtual bool alive => true;    //false once removed

        public static implicit operator bool(Object o) {
            return o is not null && o.alive;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            return original.copy(position, rotation);
        }

        public static void Destroy(GameObject obj, float t = 0f) {
            obj.destroyTime = System.Math.Min(obj.destroyTime, Time.time + t);
        }
    }

    public class GameObject : Object {

        internal static List<GameObject> all = new List<GameObject>();     //objects of the scene
        public string name;
        public string tag = "Untagged";
        public int layer;
        public readonly Transform transform;
        internal List<Component> components = new List<Component>();
        internal float destroyTime = float.PositiveInfinity;
        internal bool destroyed;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        internal override bool alive => !destroyed;

        public void SetActive(bool value) {
            activeSelf = value;
            if (value) Engine.awake(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeSelf) Engine.awake(this);
            return c;
        }

        public T GetComponent<T>() where T : Component {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string tag) {
            return this.tag == tag;
        }

        public static GameObject FindGameObjectWithTag(string tag) {
            return FindGameObjectsWithTag(tag).FirstOrDefault();
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) {
            // A tag that is not defined gives an empty array here, unlike Unity, which throws.
            return all.Where(g => g.activeSelf && g.CompareTag(tag)).ToArray();
        }

        //a prefab's copy: its components field by field, then active
        internal GameObject copy(Vector3 position, Quaternion rotation) {
            GameObject c = new GameObject(name) { tag = tag, layer = layer, activeSelf = false };
            c.transform.position = position;
            c.transform.rotation = rotation;
            c.transform.localScale = transform.localScale;
            foreach (Component k in components.Where(k => k is not Transform)) {
                Component m = k.clone();
                m.gameObject = c;
                m.awoken = m.started = false;
                c.components.Add(m);
            }
            // The copy is made active even when the original is inactive, unlike Unity's
            // Instantiate, which keeps the original's active state.
            c.SetActive(true);
            return c;
        }
    }

    public class Component : Object {

        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;

        internal override bool alive => gameObject.alive;

        public T GetComponent<T>() where T : Component {
            return gameObject.GetComponent<T>();
        }

        public bool CompareTag(string tag) {
            return gameObject.CompareTag(tag);
        }

        internal Component clone() {
            return (Component)MemberwiseClone();
        }
    }

    public class Behaviour : Component {

        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour { }

    public class Transform : Component {

        /// <summary>
        /// A Transform has no parent here, so an object placed as a child does not follow another
        /// object as it would in Unity.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
    }
}

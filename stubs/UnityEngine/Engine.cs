// Stand-in for the Unity engine (not Unity's code): the host's frame loop, in Unity's order, with
// time and input. Messages are found by name, as Unity finds them.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

    public static class Engine {

        private static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        //runs one frame of the given length
        public static void Frame(float seconds = 0.02f) {

            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            foreach (Component c in live<Component>().Where(c => !c.started)) {
                if (live(c)) {
                    c.started = true;
                    send(c, "Start");
                }
            }

            // FixedUpdate runs exactly once per frame here, unlike Unity, which runs it zero or
            // more times a frame on its own fixed step.
            if (Time.deltaTime > 0) {
                sendAll("FixedUpdate");
                foreach (Rigidbody2D rb in live<Rigidbody2D>()) {
                    rb.step(Time.deltaTime);
                }
                triggers();
            }

            sendAll("Update");

            foreach (GameObject g in GameObject.all.Where(g => g.destroyTime <= Time.time).ToList()) {
                g.destroyed = true;
                GameObject.all.Remove(g);
            }
            Input.release();
        }

        internal static void awake(GameObject g) {

            foreach (Component c in g.components.ToList()) {
                if (!c.awoken && live(c)) {
                    c.awoken = true;
                    send(c, "Awake");
                }
            }
        }

        internal static List<T> live<T>() where T : Component {
            return GameObject.all.SelectMany(g => g.components).OfType<T>().Where(live).ToList();
        }

        private static bool live(Component c) {
            return c && c.gameObject.activeSelf && (c is not Behaviour b || b.enabled);
        }

        private static void sendAll(string message) {

            foreach (Component c in live<Component>().Where(c => c.started)) {
                if (live(c)) send(c, message);
            }
        }

        private static void send(Component c, string message, params object[] args) {

            MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        //OnTriggerEnter2D to pairs that newly overlap, OnTriggerStay2D to pairs that already did
        private static void triggers() {

            List<Collider2D> colliders = live<Collider2D>();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++) {
                for (int j = i + 1; j < colliders.Count; j++) {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any two live overlapping colliders get trigger messages, with no isTrigger
                    // flag or Rigidbody2D needed. Unity needs a trigger and a Rigidbody2D in the
                    // pair, and it also sends OnTriggerExit2D, which is never sent here.
                    if (!a.touches(b.transform.position, b.radius)) continue;
                    now.Add((a, b));
                    string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
                    foreach (Component c in a.gameObject.components.ToList()) if (live(c)) send(c, message, b);
                    foreach (Component c in b.gameObject.components.ToList()) if (live(c)) send(c, message, a);
                }
            }
            touching = now;
        }
    }

    public static class Time {

        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Return, Escape }

    public static class Input {

        private static HashSet<object> down = new HashSet<object>();   //keys and buttons down this frame

        public static bool GetButtonDown(string buttonName) {
            return down.Contains(buttonName);
        }

        public static bool GetKeyDown(KeyCode key) {
            return down.Contains(key);
        }

        //host: down during the next frame only
        public static void Press(KeyCode key) {
            down.Add(key);
        }

        public static void PressButton(string buttonName) {
            down.Add(buttonName);
        }

        internal static void release() {
            down.Clear();
        }
    }
}

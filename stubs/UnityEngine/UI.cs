// Stand-in for the Unity engine (not Unity's code): the UI widgets and scene loading that the
// game's scripts use, with no rendering.
namespace UnityEngine.UI {

    public class Button : MonoBehaviour { }

    public class Text : MonoBehaviour {

        public string text;
    }

    public class Slider : MonoBehaviour {

        public float minValue;
        public float maxValue = 1f;
        private float current;

        public float value {
            get => current;
            set => current = System.Math.Clamp(value, minValue, maxValue);
        }
    }
}

namespace UnityEngine.U2D { }

namespace UnityEngine.SceneManagement {

    public struct Scene {

        public string name;
    }

    public static class SceneManager {

        private static Scene active;

        //destroys every object of the scene before the new one starts
        public static void LoadScene(string sceneName) {
            foreach (GameObject g in GameObject.all) g.destroyed = true;
            GameObject.all.Clear();
            active.name = sceneName;
        }

        public static Scene GetActiveScene() {
            return active;
        }
    }
}

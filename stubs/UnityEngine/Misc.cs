// Stand-in for the Unity engine (not Unity's code): sound, animation, logging, random numbers and
// saved settings, with no output but the log.
using System.Collections.Generic;

namespace UnityEngine {

    public class AudioClip : Object { }

    public class AudioSource : Behaviour {

        public AudioClip clip;
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
        }

        public void Stop() {
            isPlaying = false;
        }
    }

    //a trigger stays set, since no animation consumes it
    public class Animator : Behaviour {

        private Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) {
            parameters[name] = value;
        }

        public void SetTrigger(string name) {
            parameters[name] = true;
        }

        public bool GetBool(string name) {
            return parameters.GetValueOrDefault(name);
        }
    }

    public static class Debug {

        public static void Log(object message) {
            System.Console.WriteLine(message);
        }
    }

    public static class Random {

        private static System.Random generator = new System.Random();

        public static float Range(float minInclusive, float maxInclusive) {
            return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
        }

        public static void InitState(int seed) {
            generator = new System.Random(seed);
        }
    }

    //kept in memory only
    public static class PlayerPrefs {

        private static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) {
            return ints.GetValueOrDefault(key);
        }

        public static void SetInt(string key, int value) {
            ints[key] = value;
        }
    }
}

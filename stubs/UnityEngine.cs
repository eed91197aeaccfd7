// Stand-in for the Unity engine (UnityEngine): only the members that the game's scripts, the example
// and the tests call. Nothing here renders; Debug writes to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
    public class GameObject {
        public string name;
        public bool activeSelf { get; private set; } = true;
        readonly List<MonoBehaviour> components = new List<MonoBehaviour> ();

        public GameObject (string name) {
            this.name = name;
        }

        // Attaches without calling anything: Awake and Start come through SendMessage.
        public T AddComponent<T> () where T : MonoBehaviour, new () {
            T component = new T ();
            component.gameObject = this;
            components.Add (component);
            return component;
        }

        public void SetActive (bool value) {
            activeSelf = value;
        }

        // Calls the named method, private ones too, on each component, as Unity calls its messages.
        public void SendMessage (string methodName) {
            foreach (MonoBehaviour component in components) {
                MethodInfo method = component.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke (component, null);
            }
        }
    }

    public class MonoBehaviour {
        public GameObject gameObject { get; internal set; }

        // Runs the coroutine through to its end; yielded waits take no time here.
        public void StartCoroutine (IEnumerator routine) {
            while (routine.MoveNext ()) { }
        }

        // There are no scenes here for the object to outlive.
        public static void DontDestroyOnLoad (GameObject target) { }
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int> ();

        public static int GetInt (string key, int defaultValue = 0) {
            return ints.TryGetValue (key, out int value) ? value : defaultValue;
        }

        public static void SetInt (string key, int value) {
            ints[key] = value;
        }

        public static void DeleteAll () {
            ints.Clear ();
        }
    }

    public static class Debug {
        public static void Log (object message) {
            Console.WriteLine (message);
        }

        public static void LogError (object message) {
            Console.Error.WriteLine (message);
        }
    }

    public class WaitForSeconds {
        public WaitForSeconds (float seconds) { }
    }

    public class HeaderAttribute : Attribute {
        public HeaderAttribute (string header) { }
    }

    public class SpaceAttribute : Attribute {
        public SpaceAttribute (float height) { }
    }
}

namespace UnityEngine.UI {
    public class Text : MonoBehaviour {
        public string text = "";
    }
}

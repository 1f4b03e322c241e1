// Stand-in for the analytics plug-in (TORVONO): nothing is sent; each event is printed with its parameters.
namespace TORVONO {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    /// <summary>Creates T once, on a GameObject of its own, the first time Instance is asked for.</summary>
    public class SingletonCrossSceneAutoCreate<T> : MonoBehaviour where T : MonoBehaviour {
        private static T _instance;

        public static T Instance {
            get {
                if (_instance == null) {
                    _instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return _instance;
            }
        }
    }

    public class FlurryAnalytics : SingletonCrossSceneAutoCreate<FlurryAnalytics> {
        public void LogEventWithParameters(string eventName, Dictionary<string, string> parameters) {
            Console.WriteLine("analytics: " + eventName + " " + string.Join(" ", parameters.Select(p => p.Key + "=" + p.Value)));
        }
    }
}

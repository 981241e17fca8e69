// Stand-in for the Unity engine: Component, Behaviour (enabled) and MonoBehaviour (coroutines); the life cycle runs in Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
    public class Component : Object {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public T GetComponentInChildren<T>() => go.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            go.SendMessage(methodName, value, options);
    }

    public class Behaviour : Component {
        internal bool enabledSelf = true, live;

        public bool enabled {
            get => enabledSelf;
            set { if (enabledSelf != value) { enabledSelf = value; Host.Sync(this); } }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) {
            if (destroyed || !gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine };
            routines.RemoveAll(r => r.done);
            routines.Add(c);
            Host.coroutines.Add(c);
            Host.Advance(c);
            return c;
        }

        public void StopCoroutine(Coroutine routine) {
            routine.done = true;
            routines.Remove(routine);
        }

        public void StopAllCoroutines() {
            foreach (var r in routines) r.done = true;
            routines.Clear();
        }
    }
}

// Stand-in for the Unity engine's player loop (not the engine itself): it loads and unloads the scene
// that the start builds, and runs its frames with messages, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;    // null for an Invoke
            public double wake;
        }

        // The scene's objects in the order created, and the coroutines and Invokes waiting.
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Pending> pending = new List<Pending>();
        internal static double now;

        public static bool Busy { get { return pending.Count > 0; } }

        // A prefab is kept out of the scene: no messages, no frames, no hits.
        public static void Prefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
                Prefab(child.gameObject);
        }

        // Awake then OnEnable for each object, in the order created.
        public static void Load()
        {
            foreach (GameObject go in objects.ToArray())
                Enter(go);
        }

        // OnDisable then OnDestroy on each behaviour of the scene, which then has no more frames.
        public static void Unload()
        {
            foreach (MonoBehaviour behaviour in Behaviours(false))
            {
                Send(behaviour, "OnDisable", null);
                Send(behaviour, "OnDestroy", null);
            }
            objects.Clear();
            pending.Clear();
        }

        internal static void Enter(GameObject go)
        {
            foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
            {
                Send(behaviour, "Awake", null);
                Send(behaviour, "OnEnable", null);
            }
        }

        // One frame: Start for new behaviours, Update, then the Invokes and coroutines that are due.
        public static void Frame()
        {
            now += Time.deltaTime;
            foreach (MonoBehaviour behaviour in Behaviours(true))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in Behaviours(true))
                if (behaviour.started && behaviour.gameObject.components.Contains(behaviour))
                    Send(behaviour, "Update", null);
            foreach (Pending p in pending.ToArray())
            {
                if (!pending.Contains(p) || now < p.wake)
                    continue;
                if (p.body == null)
                {
                    pending.Remove(p);
                    Send(p.owner, p.name, null);
                }
                else
                    Step(p);
            }
            Input.touches.Clear();
            Input.keys.Clear();
        }

        // Runs the coroutine at once up to its first yield.
        internal static void StartCoroutine(MonoBehaviour owner, string methodName, object value)
        {
            Pending p = new Pending { owner = owner, name = methodName, body = Send(owner, methodName, value) as IEnumerator };
            if (p.body == null)
                return;
            pending.Add(p);
            Step(p);
        }

        static void Step(Pending p)
        {
            bool more = false;
            try
            {
                more = p.body.MoveNext();
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
            if (!more)
            {
                pending.Remove(p);
                return;
            }
            WaitForSeconds wait = p.body.Current as WaitForSeconds;
            p.wake = now + (wait != null ? wait.seconds : Time.deltaTime);
        }

        // Calls a method of the target by name, private ones too, with the argument if it takes one.
        internal static object Send(object target, string methodName, object value)
        {
            MethodInfo method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
                return null;
            try
            {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                return null;
            }
        }

        static List<MonoBehaviour> Behaviours(bool activeOnly)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
                if (!activeOnly || go.activeInHierarchy)
                    found.AddRange(go.GetComponents<MonoBehaviour>());
            return found;
        }
    }
}

// Stand-in for UnityEngine's MonoBehaviour and the player loop that Unity runs; Host is what the example drives.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add((this, methodName, Host.time + time));
        }

        // Runs the routine up to its first yield now, then one step a frame.
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                Host.coroutines.Add((this, routine));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }

        internal override Component CopyTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CopyTo(owner);
            copy.started = false;
            return copy;
        }
    }

    // The host side of the stand-in: the scene's objects and the frame loop.
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();
        internal static readonly List<(MonoBehaviour target, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        internal static float time;

        // Empties the scene, for a new one.
        public static void Clear()
        {
            objects.Clear();
            destroyed.Clear();
            invokes.Clear();
            coroutines.Clear();
            time = 0f;
            Input.SetMouseButton(0, false);
            Input.EndFrame();
        }

        // Takes an object out of the scene, as a prefab asset: only its copies run.
        public static void KeepAsPrefab(GameObject prefab)
        {
            Drop(prefab);
        }

        // One frame: Start on new behaviours, Update on all, due Invokes and coroutines, then the destroyed objects go.
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            List<MonoBehaviour> running = new List<MonoBehaviour>();
            foreach (GameObject o in objects.ToArray())
                if (o.activeInHierarchy)
                    foreach (Component c in o.Components)
                        if (c is MonoBehaviour b)
                            running.Add(b);
            foreach (MonoBehaviour b in running)
                if (!b.started && Alive(b))
                {
                    b.started = true;
                    Call(b, "Start");
                }
            foreach (MonoBehaviour b in running)
                if (Alive(b))
                    Call(b, "Update");
            foreach (var i in invokes.ToArray())
                if (i.due <= time)
                {
                    invokes.Remove(i);
                    Call(i.target, i.method);
                }
            foreach (var c in coroutines.ToArray())
                if (!Alive(c.owner) || !c.routine.MoveNext())
                    coroutines.Remove(c);
            foreach (GameObject o in destroyed.ToArray())
            {
                o.transform.parent = null;
                Drop(o);
            }
            destroyed.Clear();
            Input.EndFrame();
        }

        static bool Alive(MonoBehaviour b)
        {
            return objects.Contains(b.gameObject) && b.gameObject.activeInHierarchy;
        }

        static void Call(MonoBehaviour b, string method)
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Drop(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform.children)
                Drop(child.gameObject);
        }
    }
}

// Stand-in for UnityEngine's Object, ScriptableObject and Sprite: only the members the scripts call.
using System;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        // Destroys a GameObject and its children at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go)
                Host.destroyed.Add(go);
        }

        // Copies the object with its children and components under parent; the copy runs from the next frame.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            GameObject copy = original.Copy();
            copy.name = original.name + "(Clone)";
            copy.transform.parent = parent;
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new()
        {
            return new T { name = typeof(T).Name };
        }
    }

    public class Sprite : Object
    {
    }
}

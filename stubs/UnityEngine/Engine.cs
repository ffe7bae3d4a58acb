// A stand-in for the Unity engine, written for this project: the scene and its frame loop.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The running scene's objects, children too. Prefabs are kept out of it.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();

        /// <summary>The clips heard, oldest first.</summary>
        public static readonly List<string> sounds = new List<string>();

        internal static readonly List<GameObject> doomed = new List<GameObject>();

        /// <summary>
        /// Empties the scene and gives the scripts fresh static state, as the engine's play mode
        /// does. Random draws from the seed.
        /// </summary>
        public static void NewScene(int seed)
        {
            objects.Clear();
            doomed.Clear();
            sounds.Clear();
            GUI.labels.Clear();
            Input.Hold(new string[0], 0, 0);
            Random.source = new System.Random(seed);
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                if (Array.Exists(a.GetReferencedAssemblies(), n => n.Name == "UnityEngine"))
                    foreach (Type t in a.GetTypes())
                        if (t.IsSubclassOf(typeof(Object)))
                        {
                            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                                if (!f.IsLiteral && !f.IsInitOnly)
                                    f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                            if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
                        }
        }

        /// <summary>Takes an object and its children out of the running scene, for Instantiate to copy in.</summary>
        public static GameObject Prefab(GameObject o)
        {
            objects.Remove(o);
            foreach (Transform child in o.transform) Prefab(child.gameObject);
            return o;
        }

        /// <summary>
        /// One frame of one fixed step: Start on each new script, then FixedUpdate, trigger stays,
        /// Update and OnGUI, then the frame's destroys.
        /// </summary>
        public static void Frame()
        {
            foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>())
                if (!b.started && b)
                {
                    b.started = true;
                    b.Call("Start", new object[0]);
                }
            MonoBehaviour[] live = Array.FindAll(Object.FindObjectsOfType<MonoBehaviour>(), b => b.started);
            Call(live, "FixedUpdate");
            Physics.Stay();
            Call(live, "Update");
            GUI.labels.Clear();
            Call(live, "OnGUI");
            foreach (GameObject o in doomed)
            {
                objects.Remove(o);
                o.transform.Attach(null);
            }
            doomed.Clear();
        }

        static void Call(MonoBehaviour[] scripts, string message)
        {
            foreach (MonoBehaviour b in scripts)
                if (b) b.Call(message, new object[0]);
        }
    }
}

// A stand-in for the Unity engine, written for this project: objects, components and their
// messages, the transform hierarchy, copying (Instantiate) and destroying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        /// <summary>False for null, and for an object (or a component of one) once destroyed.</summary>
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed && !(o is Component && ((Component)o).gameObject.destroyed);
        }

        /// <summary>
        /// Copies a GameObject with its children and components into the scene at that place. Each
        /// field is copied, and one that points inside the original points at the copy instead.
        /// The copies' Start runs on a later frame.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = Copy((GameObject)original, copies);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (!(pair.Key is Component) || pair.Key is Transform) continue;
                for (Type t = pair.Key.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = f.GetValue(pair.Key);
                        Object inside;
                        if (value is Object && copies.TryGetValue((Object)value, out inside)) value = inside;
                        f.SetValue(pair.Value, value);
                    }
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components)
                if (!(c is Transform)) copies[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in original.transform)
                Copy(child.gameObject, copies).transform.Attach(copy.transform);
            return copy;
        }

        /// <summary>
        /// A GameObject and its children are gone at once for `if`, rays, triggers and the frame's
        /// calls, and leave the scene at the end of the frame. A component is taken off its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            obj.destroyed = true;
            if (obj is Component)
                ((Component)obj).gameObject.components.Remove((Component)obj);
            else
            {
                Engine.doomed.Add((GameObject)obj);
                foreach (Transform child in ((GameObject)obj).transform) Destroy(child.gameObject);
            }
        }

        /// <summary>The live components of that type in the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject o in Engine.objects)
                foreach (Component c in o.components)
                    if (c is T && c) found.Add((T)(Object)c);
            return found.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        /// <summary>A new object stands in the running scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }

        public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }

        public Component GetComponent(Type type)
        {
            return components.Find(c => type.IsInstanceOfType(c));
        }

        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Send(methodName, options);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Send(methodName, options, value);
        }

        /// <summary>Calls the method of that name, public or private, on each live script of the object.</summary>
        internal void Send(string methodName, SendMessageOptions options, params object[] args)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour && c && ((MonoBehaviour)c).Call(methodName, args)) received = true;
            if (!received && options == SendMessageOptions.RequireReceiver)
                Console.Error.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }

        public Renderer renderer { get { return GetComponent(typeof(Renderer)) as Renderer; } }
        public AudioSource audio { get { return GetComponent(typeof(AudioSource)) as AudioSource; } }
        public Rigidbody rigidbody { get { return GetComponent(typeof(Rigidbody)) as Rigidbody; } }
        public Animation animation { get { return GetComponent(typeof(Animation)) as Animation; } }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>Calls this script's method of that name that takes so many arguments, if it has one.</summary>
        internal bool Call(string methodName, object[] args)
        {
            (Type, string, int) key = (GetType(), methodName, args.Length);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = Array.Find(GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic),
                    m => m.Name == methodName && m.GetParameters().Length == args.Length);
                methods[key] = method;
            }
            if (method == null) return false;
            method.Invoke(this, args);
            return true;
        }
    }

    /// <summary>Position and rotation are local to the parent: children move and turn with it.</summary>
    public class Transform : Component, IEnumerable
    {
        Transform up;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps the child where it stands in the world.</summary>
        public Transform parent
        {
            get { return up; }
            set { Vector3 p = position; Quaternion r = rotation; Attach(value); position = p; rotation = r; }
        }

        internal void Attach(Transform newParent)
        {
            if (up != null) up.children.Remove(this);
            up = newParent;
            if (up != null) up.children.Add(this);
        }

        public Vector3 position
        {
            get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
            set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
        }

        public Quaternion rotation
        {
            get { return up == null ? localRotation : up.rotation * localRotation; }
            set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}

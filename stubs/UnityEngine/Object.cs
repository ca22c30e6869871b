// Stand-in for the Unity engine: objects, components and the scene hierarchy, with only the members
// that the game's scripts, the iTween replacement and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Takes only a GameObject: a component as original makes from null, which ends in a
        /// NullReferenceException, while Unity clones the component's object; only public fields
        /// are copied, and children are not, unlike Unity.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject from = original as GameObject;
            GameObject copy = new GameObject(from.name + "(Clone)");
            copy.transform.localPosition = from.transform.localPosition;
            copy.transform.localEulerAngles = from.transform.localEulerAngles;
            copy.transform.localScale = from.transform.localScale;
            foreach (Component c in from.components)
            {
                Component n = copy.AddComponent(c.GetType());
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    f.SetValue(n, f.GetValue(c));
                }
                if (c is Renderer r)
                {
                    ((Renderer)n).material = new Material { color = r.material.color, mainTexture = r.material.mainTexture };
                }
            }
            copy.SetActive(from.activeSelf);
            return copy as T;
        }

        /// <summary>Takes the object away at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // A component cast to GameObject throws here, while Unity removes only that component.
            Engine.Doomed.Add((GameObject)obj);
        }

        public override string ToString()
        {
            return name;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.Objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        internal Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component
        {
            return GetComponents<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>() where T : Component
        {
            if (destroyed)
            {
                throw new InvalidOperationException("MissingReferenceException: the object of type 'GameObject' has been destroyed: " + name);
            }
            return components.OfType<T>().ToArray();
        }

        /// <summary>Calls the named method on every script of this object that has one.</summary>
        public void SendMessage(string methodName)
        {
            // An object with no receiving script passes silently, while Unity's default logs a
            // no-receiver error.
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
            {
                b.Call(methodName);
            }
        }

        /// <summary>
        /// The first object of that name that is active with all its parents; a path starts from an
        /// active root object and walks the children by name, inactive ones included.
        /// </summary>
        public static GameObject Find(string name)
        {
            string[] path = name.Split('/');
            if (path.Length == 1)
            {
                return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
            }
            GameObject found = Engine.Objects.FirstOrDefault(o => o.name == path[0] && o.transform.parent == null && o.activeSelf);
            for (int i = 1; i < path.Length && found != null; i++)
            {
                found = found.transform.children.Select(t => t.gameObject).FirstOrDefault(o => o.name == path[i]);
            }
            return found;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>() where T : Component
        {
            return gameObject.GetComponents<T>();
        }
    }

    /// <summary>Position, rotation and scale; a child's world values add its parent's.</summary>
    public class Transform : Component
    {
        private Transform parent_;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parent_; }
            set
            {
                parent_?.children.Remove(this);
                parent_ = value;
                parent_?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Adds only the parent's position, with no parent rotation or scale, unlike Unity.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Vector3 eulerAngles
        {
            get { return parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles; }
            set { localEulerAngles = parent == null ? value : value - parent.eulerAngles; }
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs a private or public method of this script by name, as Unity's messages do.</summary>
        internal object Call(string methodName)
        {
            MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            object result = null;
            if (m != null)
            {
                Engine.Run(() => result = m.Invoke(this, null), GetType().Name + "." + methodName);
            }
            return result;
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Call(methodName));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(this, routine);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}

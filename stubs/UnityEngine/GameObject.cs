// Stand-in for Unity's scene objects (Object, GameObject, Component, Transform, Behaviour): not Unity,
// only what the project calls, written from its callers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            // This stub destroys the object at once; Unity defers Object.Destroy until after the
            // current Update loop.
            DestroyImmediate(obj);
        }

        /// <summary>
        /// Takes a GameObject out of the scene: detached, it and its children stop taking part.
        /// </summary>
        public static void DestroyImmediate(Object obj)
        {
            // In this stub a Component throws InvalidCastException and OnDestroy is never called;
            // Unity also destroys components and calls OnDestroy.
            GameObject go = (GameObject)obj;
            go.transform.parent = null;
            go.destroyed = true;
        }

        /// <summary>
        /// A deep copy of a GameObject, its children and components; the copy is live in the scene.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            // The copy keeps the original's name; Unity appends "(Clone)".
            return (T)(Object)((GameObject)(Object)original).Copy(null);
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> m_components = new List<Component>();
        private bool m_active = true;
        /// <summary>
        /// A loaded prefab: a template whose behaviours take no part in frames.
        /// </summary>
        internal bool template;
        internal bool destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
        }

        public GameObject gameObject { get { return this; } }
        public Transform transform { get; private set; }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy
        {
            get { return m_active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // This stub only sets the flag; Unity also calls OnEnable or OnDisable on the
            // behaviours.
            m_active = value;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            return Attach((Component)Activator.CreateInstance(type));
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return m_components.Find(c => type.IsInstanceOfType(c));
        }

        public Component GetComponent(string type)
        {
            return m_components.Find(c => c.GetType().Name == type);
        }

        /// <summary>
        /// Calls the named method on each component that has one.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component c in m_components.ToArray())
            {
                c.Call(methodName);
            }
        }

        private Component Attach(Component component)
        {
            component.gameObject = this;
            m_components.Add(component);
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && !template)
            {
                // Awake runs here even on an inactive object; Unity waits until the object becomes
                // active.
                behaviour.Register();
            }
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject go = new GameObject(name);
            go.m_active = m_active;
            go.transform.localPosition = transform.localPosition;
            go.transform.localScale = transform.localScale;
            go.transform.parent = parent;
            foreach (Component c in m_components)
            {
                go.Attach(c.Clone());
            }
            foreach (Transform child in transform)
            {
                child.gameObject.Copy(go.transform);
            }
            return go;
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

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }

        internal void Call(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
            {
                method.Invoke(this, null);
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get { return m_parent; }
            set
            {
                if (m_parent != null)
                {
                    m_parent.m_children.Remove(this);
                }
                // The local position is kept in this stub; Unity's parent setter keeps the world
                // position instead.
                m_parent = value;
                if (value != null)
                {
                    value.m_children.Add(this);
                }
            }
        }

        /// <summary>
        /// A direct child by name, or null.
        /// </summary>
        public Transform FindChild(string name)
        {
            return m_children.Find(t => t.gameObject.name == name);
        }

        public IEnumerator GetEnumerator()
        {
            return m_children.ToArray().GetEnumerator();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }
}

// A stand-in for Unity, not Unity's code: a scene object that holds its components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        readonly List<Component> components = new List<Component>();

        // Creates the object with the given components; a RectTransform among them is its transform, else it gets a plain Transform.
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            if (Array.IndexOf(components, typeof(RectTransform)) < 0)
            {
                Add(typeof(Transform));
            }
            foreach (Type type in components)
            {
                Add(type);
            }
        }

        public Transform transform { get; private set; }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        // Calls the method of that name, whatever its access, on each of the object's MonoBehaviours, as Unity calls Start and Update.
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                if (!(component is MonoBehaviour))
                {
                    continue;
                }
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (method != null)
                {
                    method.Invoke(component, null);
                }
            }
        }

        void Add(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            if (component is Transform added)
            {
                transform = added;
            }
            components.Add(component);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Camera : Behaviour
    {
        static readonly List<Camera> cameras = new List<Camera>();

        public Camera()
        {
            cameras.Add(this);
        }

        // The camera tagged "MainCamera"; where several are, the one made last.
        public static Camera main
        {
            get
            {
                return cameras.FindLast(camera => camera.gameObject.tag == "MainCamera");
            }
        }
    }
}

// A plain stand-in for the Unity engine: the objects of a scene and their components, with only the members
// that the game's scripts and its example use.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// The components of type T on the shown objects of the playing scene, in the order they were added.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public GameObject gameObject => this;
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// An object is shown only while it and all its parents are.
        /// </summary>
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Hiding an object ends its contacts there and then, so they begin again once it is shown.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (!value)
            {
                Engine.EndContacts();
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    /// <summary>
    /// A 2D transform: it turns about z alone, and positive angles turn anticlockwise.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
        public Transform parent;

        public void Rotate(float x, float y, float z)
        {
            eulerAngles.z = ((eulerAngles.z + z) % 360 + 360) % 360;
        }

        /// <summary>
        /// Moves in the object's own frame, so y is along its heading.
        /// </summary>
        public void Translate(float x, float y, float z)
        {
            double angle = eulerAngles.z * Math.PI / 180;
            position += new Vector3((float)(x * Math.Cos(angle) - y * Math.Sin(angle)), (float)(x * Math.Sin(angle) + y * Math.Cos(angle)), z);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class Collider2D : Component
    {
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class Collision2D
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}

// Stand-in for Unity's engine (UnityEngine), which can't run here: objects, components and the scene, with
// only what the scripts call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        internal bool destroyed;

        internal bool kept;

        // A destroyed object tests false, as in Unity.
        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        // A copy of the object and its components, named like Unity's.
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, only a GameObject can be copied here and its children are not. Each
            // component is cloned shallowly, so its fields still point at the source's objects,
            // where Unity would point them at the copy's.
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject(source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.position = position;
            copy.transform.localEulerAngles = Transform.Euler(rotation.value);
            foreach (Component component in source.components.ToArray())
            {
                if (!(component is Transform))
                {
                    copy.Add((Component)component.MemberwiseClone());
                }
            }
            return copy;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            // This marks only the object given, and LoadLevel checks the root GameObject's mark.
            // So passing a component keeps nothing here, while Unity keeps that component's whole
            // object.
            target.kept = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            this.activeSelf = true;
            scene.Add(this);
            this.transform = new Transform { gameObject = this };
            this.components.Add(this.transform);
        }

        public bool activeSelf { get; private set; }

        internal bool active
        {
            get { return this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.active); }
        }

        public Rigidbody rigidbody
        {
            get { return this.GetComponent<Rigidbody>(); }
        }

        // The host adds the scene's components: Awake, then UnityScript's Main, then OnEnable.
        public T AddComponent<T>() where T : Component, new()
        {
            return (T)this.Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            component.started = false;
            this.components.Add(component);
            // Awake runs here even on an inactive object, while Unity waits until the object is
            // first activated.
            PlayerLoop.Call(component, "Awake");
            PlayerLoop.Call(component, "Main");
            if (this.active)
            {
                PlayerLoop.Call(component, "OnEnable");
            }
            return component;
        }

        public Component GetComponent(Type type)
        {
            return this.components.Find(type.IsInstanceOfType);
        }

        public Component GetComponent(string type)
        {
            return this.components.Find(c => c.GetType().Name == type);
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)this.GetComponent(typeof(T));
        }

        public void SetActive(bool value)
        {
            if (this.activeSelf != value)
            {
                this.activeSelf = value;
                // Only this object's components hear OnEnable or OnDisable. Unity also tells the
                // object's active children, and sends nothing while a parent is inactive.
                foreach (Component component in this.components.ToArray())
                {
                    PlayerLoop.Call(component, value ? "OnEnable" : "OnDisable");
                }
            }
        }

        public static GameObject Find(string name)
        {
            return scene.Find(g => g.active && g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return scene.Find(g => g.active && g.tag == tag);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        internal bool started;

        public Transform transform
        {
            get { return this.gameObject.transform; }
        }

        public Component GetComponent(Type type)
        {
            return this.gameObject.GetComponent(type);
        }

        // This object's or the first of its descendants'.
        public T GetComponentInChildren<T>() where T : Component
        {
            foreach (GameObject g in GameObject.scene)
            {
                for (Transform t = g.transform; t != null; t = t.parent)
                {
                    if (t == this.transform && g.GetComponent<T>() != null)
                    {
                        return g.GetComponent<T>();
                    }
                }
            }
            return null;
        }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            PlayerLoop.Resume(this, routine);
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

    // Rotations are kept as Unity's Euler angles (Z, then X, then Y) and turned into System.Numerics quaternions.
    public class Transform : Component
    {
        /// <summary>
        /// This is a plain field, so setting it keeps localPosition and the object moves with its
        /// new parent. Unity's parent setter keeps the world position instead.
        /// </summary>
        public Transform parent;

        public Vector3 localPosition;

        public Vector3 localEulerAngles;

        internal System.Numerics.Quaternion rotation
        {
            get
            {
                const float rad = (float)(Math.PI / 180);
                System.Numerics.Quaternion local = System.Numerics.Quaternion.CreateFromYawPitchRoll(this.localEulerAngles.y * rad, this.localEulerAngles.x * rad, this.localEulerAngles.z * rad);
                return this.parent == null ? local : this.parent.rotation * local;
            }
        }

        public Vector3 position
        {
            get { return this.parent == null ? this.localPosition : this.parent.position + this.parent.TransformDirection(this.localPosition); }
            set { this.localPosition = this.parent == null ? value : Vector3.Rotate(value - this.parent.position, System.Numerics.Quaternion.Inverse(this.parent.rotation)); }
        }

        public Vector3 eulerAngles
        {
            get { return Euler(this.rotation); }
        }

        public Vector3 up
        {
            get { return this.TransformDirection(Vector3.up); }
        }

        public Transform root
        {
            get { return this.parent == null ? this : this.parent.root; }
        }

        public Vector3 TransformDirection(Vector3 direction)
        {
            return Vector3.Rotate(direction, this.rotation);
        }

        // Angles in [0, 360), as Unity reports them.
        internal static Vector3 Euler(System.Numerics.Quaternion q)
        {
            double x = Math.Asin(Math.Clamp(2 * (q.W * q.X - q.Y * q.Z), -1, 1));
            double y = Math.Atan2(2 * (q.W * q.Y + q.X * q.Z), 1 - 2 * (q.X * q.X + q.Y * q.Y));
            double z = Math.Atan2(2 * (q.W * q.Z + q.X * q.Y), 1 - 2 * (q.X * q.X + q.Z * q.Z));
            return new Vector3(Degrees(x), Degrees(y), Degrees(z));
        }

        static float Degrees(double radians)
        {
            return (float)((radians * 180 / Math.PI + 360) % 360);
        }
    }
}

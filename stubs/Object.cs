// A stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform), not Unity:
// only what src/ and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o)
        {
            // This tests only for a null reference, while Unity's check also gives false for a
            // destroyed object.
            return o is not null;
        }

        /// <summary>
        /// Copies the object and its components into the active scene; fields that point at the original's own
        /// object or components point at the copy's.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = new GameObject(original.name + "(Clone)");
            if (!Engine.building)
            {
                Engine.objects.Add(copy);
            }
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.activeSelf = original.activeSelf;
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.transform.localScale = original.transform.localScale;
            var copies = new Dictionary<object, object> { [original] = copy, [original.transform] = copy.transform };
            foreach (Component c in original.components)
            {
                // MemberwiseClone is shallow, so an array or list field stays shared by the
                // original and the copy, where Unity gives the copy its own serialized copy.
                Component clone = (Component)c.MemberwiseClone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour b)
                {
                    b.awoken = b.started = false;
                }
                copy.components.Add(clone);
                copies[c] = clone;
            }
            foreach (Component clone in copy.components)
            {
                for (Type t = clone.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(clone);
                        if (value != null && copies.TryGetValue(value, out object mapped))
                        {
                            field.SetValue(clone, mapped);
                        }
                    }
                }
            }
            Engine.Log("instantiated " + copy.name + " at " + position);
            copy.Wake();
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public bool activeSelf { get; internal set; } = true;

        public GameObject gameObject => this;

        /// <summary>
        /// Made inside a scene builder it belongs to that scene; made elsewhere it is an asset (a prefab).
        /// </summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (Engine.building)
            {
                Engine.objects.Add(this);
            }
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.Find(o => o.activeSelf && o.tag == tag);
        }

        /// <summary>
        /// This sends no OnEnable or OnDisable, unlike Unity; activation here only wakes scripts
        /// not yet woken.
        /// </summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            activeSelf = value;
            if (!value && GetComponent<Rigidbody>() is Rigidbody body)
            {
                body.velocity = body.angularVelocity = default;
            }
            if (!Engine.building)
            {
                Engine.Log(name + (value ? " activated" : " deactivated"));
                Wake();
            }
        }

        /// <summary>
        /// Calls Awake once on each script, when the object is first active.
        /// </summary>
        internal void Wake()
        {
            if (!activeSelf)
            {
                return;
            }
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b && !b.awoken)
                {
                    b.awoken = true;
                    b.Send("Awake");
                }
            }
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default;
        }

        /// <summary>
        /// No Awake is sent here, while Unity's AddComponent on an active object calls it at once;
        /// here Awake waits for a scene load or for a SetActive call that activates the object.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled && !value)
                {
                    OnDisabled();
                }
                isEnabled = value;
            }
        }

        internal virtual void OnDisabled()
        {
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Calls the script's method of that name, public or private, if it has one.
        /// </summary>
        internal void Send(string message, params object[] args)
        {
            if (!messages.TryGetValue((GetType(), message), out MethodInfo method))
            {
                method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(GetType(), message)] = method;
            }
            if (method != null)
            {
                Engine.Call(GetType().Name + "." + message, () => method.Invoke(this, args));
            }
        }

        public void Invoke(string methodName, float time)
        {
            Engine.due.Add((() => Send(methodName), Time.time + time));
        }

        public void StartCoroutine(IEnumerator routine)
        {
            // This returns no Coroutine handle, unlike Unity.
            Engine.Resume(this, routine);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 forward => rotation * Vector3.forward;

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }
}

// A plain stand-in for part of the Unity engine, which can't run here: GameObjects, activation and
// the waking of their behaviours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }

        public int layer { get; set; }

        public bool activeSelf { get; private set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            all.Add(this);
        }

        public T AddComponent<T>() where T : Component => (T)Attach(Activator.CreateInstance<T>());

        /// <summary>
        /// A behaviour wakes when it is added to an active object, else when its object is first
        /// activated.
        /// </summary>
        internal Component Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour behaviour)
            {
                behaviour.Enable();
            }

            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            if (wasActive != activeInHierarchy)
            {
                Propagate(value);
            }
        }

        void Propagate(bool active)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (active) behaviour.Enable();
                else behaviour.Send("OnDisable");
            }

            foreach (var child in transform.children.ToList())
            {
                if (child.gameObject.activeSelf) child.gameObject.Propagate(active);
            }
        }

        /// <summary>
        /// No OnDestroy message is sent here, unlike Unity, which calls OnDestroy on each behaviour
        /// that has woken.
        /// </summary>
        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Propagate(false);
            transform.parent = null;
            MarkDestroyed();
        }

        void MarkDestroyed()
        {
            destroyed = true;
            all.Remove(this);
            foreach (var component in components)
            {
                component.destroyed = true;
                MonoBehaviour.all.Remove(component as MonoBehaviour);
            }

            foreach (var child in transform.children)
            {
                child.gameObject.MarkDestroyed();
            }
        }
    }
}

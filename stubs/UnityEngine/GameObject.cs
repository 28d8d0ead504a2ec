// Stands in for UnityEngine.GameObject, Component, Behaviour and MonoBehaviour: the object
// hierarchy, components, activation and coroutines. Messages (Awake, Start, Update, ...) are sent
// by the world in Engine.cs.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        // Set on a root kept by DontDestroyOnLoad.
        internal bool keep;
        // Set on a prefab root: an asset in no scene, which gets no messages.
        internal bool asset;
        // Made while a scene is being built; woken when the build ends.
        internal bool pending;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.owner = this;
            components.Add(transform);
            Engine.Register(this);
        }

        public Transform transform { get; private set; }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return selfActive; }
        }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentTransform)
                {
                    if (!t.owner.selfActive)
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Unity's old name: reads activeInHierarchy, writes through SetActive.
        /// </summary>
        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (selfActive == value)
            {
                return;
            }
            selfActive = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)Engine.AddComponent(this, typeof(T), 0);
        }

        public T GetComponent<T>()
        {
            lock (Engine.Gate)
            {
                foreach (Component c in components)
                {
                    if (c is T found)
                    {
                        return found;
                    }
                }
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        /// <summary>
        /// This object's and its descendants' components of type T, depth first; objects that are not
        /// active in the hierarchy are left out unless includeInactive.
        /// </summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            lock (Engine.Gate)
            {
                if (includeInactive || activeInHierarchy)
                {
                    Collect(this, includeInactive, found);
                }
            }
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                if (includeInactive || child.owner.selfActive)
                {
                    Collect(child.owner, includeInactive, found);
                }
            }
        }

        /// <summary>
        /// The first active scene object with this name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.FindByName(name);
        }
    }

    public class Component : Object
    {
        internal GameObject owner;
        internal bool awoken;
        internal bool enableSent;
        internal bool started;
        [SerializeField]
        internal bool enabledValue = true;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner is null ? null : owner.name; }
            set { owner.name = value; }
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return owner.GetComponentInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>()
        {
            return owner.GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return owner.GetComponentsInChildren<T>(includeInactive);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A disabled behaviour gets no Start or Update; switching sends OnEnable / OnDisable.
        /// </summary>
        public bool enabled
        {
            get { return enabledValue; }
            set { Engine.SetEnabled(this, value); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine at once up to its first yield, then on from frame to frame.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine, null);
        }

        /// <summary>
        /// Starts the IEnumerator method of that name; StopCoroutine(name) stops it.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            IEnumerator routine = Engine.CallByName(this, methodName) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, methodName);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                Engine.StopCoroutine(routine);
            }
        }

        public void StopCoroutine(string methodName)
        {
            Engine.StopCoroutines(this, methodName);
        }
    }
}

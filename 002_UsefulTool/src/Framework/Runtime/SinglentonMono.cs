using UnityEngine;

namespace Framework.Runtime
{
    /// <summary>
    /// Base class for a generic MonoBehaviour singleton
    /// </summary>
    /// <remarks>
    /// If more than one instance of the derived class is found (manually or from GameObject.Instantiate), any new instance will be destroyed.
    /// </remarks>
    public class SinglentonMono<T> : MonoBehaviour where T : MonoBehaviour
    {
        [SerializeField] protected bool isPersistent;

        public static T instance { get; private set; }

        protected virtual void Awake() => SetSingleInstance();
        protected virtual void OnEnable() => SetSingleInstance();

        void OnApplicationQuit()
        {
            instance = null;
        }

        void SetSingleInstance()
        {
            // Awake and OnEnable both call this, so a re-enable of the current instance is a
            // no-op.
            if (instance == this) return;

            if (instance != null)
            {
                // Destroys the whole GameObject, including any other components on it.
                Destroy(gameObject);
                return;
            }

            var _instanceArray = FindObjectsOfType<T>();
            if (_instanceArray.Length > 1)
            {
                Debug.LogError("Multiple instances of " + typeof(T).Name + " found");
                // With duplicates present, the first one to run claims the instance; the rest are
                // destroyed when they run.
                instance = this as T;
            }
            else if (_instanceArray.Length == 1)
            {
                instance = _instanceArray[0];
            }

            // Needs a root GameObject; DontDestroyOnLoad only accepts root objects.
            if (isPersistent) DontDestroyOnLoad(gameObject);
        }
    }
}

/*
 * Base for a MonoBehaviour that the whole game reaches through one static Instance. The first
 * object of type T woken in the scene becomes the instance and survives scene loads; a later
 * duplicate destroys itself. Reading Instance before any exists looks the scene up and, failing
 * that, makes a new object holding a T.
 */
using UnityEngine;

namespace Assets.Entities
{
    public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<T>();

                    if (_instance == null)
                    {
                        var singletonObject = new GameObject(typeof(T).Name);
                        _instance = singletonObject.AddComponent<T>();
                    }
                }

                return _instance;
            }
        }

        protected virtual void Awake()
        {
            if (_instance == null)
            {
                _instance = this as T;
            }
            else if (_instance != this)
            {
                Destroy(gameObject);
                return;
            }

            DontDestroyOnLoad(gameObject);
        }
    }
}

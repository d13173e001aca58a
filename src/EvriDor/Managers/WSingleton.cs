using UnityEngine;

namespace EvriDor.Managers
{
    /// <summary>
    /// Gives the one T of the scene; when the scene has none, one is added on a new GameObject named
    /// after T.
    /// </summary>
    public class WSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = FindObjectOfType<T>();
                }
                if (instance == null)
                {
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                return instance;
            }
        }
    }
}

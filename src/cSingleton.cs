/*
 * Lazily resolves one shared component of type T. It first looks for a scene object named after
 * the type's full name and takes its T component; if none is found, it creates such an object and
 * adds T. The result is cached in a static field per T.
 */
using UnityEngine;

public class cSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T instance
    {
        get
        {
            // Unity's overloaded == treats a destroyed component as null, so a destroyed instance
            // is looked up or created again.
            if (_instance == null)
            {
                // GameObject.Find only sees active objects. If the found object has no T,
                // _instance stays null and the next access searches again.
                GameObject obj = GameObject.Find(typeof(T).ToString());
                if (obj == null)
                {
                    GameObject newObj = new GameObject(typeof(T).ToString());

                    _instance = newObj.AddComponent<T>();
                }
                else
                {
                    _instance = obj.GetComponent<T>();
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Clears the cached reference when the application quits; it runs for components that derive
    /// from this class.
    /// </summary>
    void OnApplicationQuit()
    {
        _instance = null;
    }
}

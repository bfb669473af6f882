using UnityEngine;

/// <summary>
/// Lazy singleton: the first access reuses any live instance in the scene, and only if there is
/// none does it create a GameObject named after T.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    public static T instance
    {
        get
        {
            // Unity's null check also counts a destroyed object as null, so a new lookup or
            // creation happens after the old instance is destroyed.
            if (_instance == null)
            {
                // Search for existing instance.
                _instance = FindObjectOfType(typeof(T)) as T;

                if (_instance == null)
                {
                    // Create new instance if one doesn't already exist.
                    // Need to create a new GameObject to attach the singleton to.
                    var singletonObject = new GameObject(typeof(T).Name, typeof(T));
                    _instance = singletonObject.GetComponent<T>();
                }
            }

            return _instance;
            
        }
    }
}

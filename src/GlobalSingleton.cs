/*
 * Creates a GameObject named after T and carrying component T on the first read of instance, keeps
 * it across scene loads, and returns that cached component afterwards; hasInstance checks without
 * creating one.
 */
using UnityEngine;

public class GlobalSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;
    public static bool hasInstance()
    {
        if (_instance == null)
        {
            return false;
        }
        return true;
    }
    public static T instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name, new System.Type[]{typeof(T)});
                _instance = go.GetComponent<T>();
                DontDestroyOnLoad(go); 
            }

            return _instance;
        }
    }
}

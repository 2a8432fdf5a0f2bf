using UnityEngine;

public abstract class MonoBehaviourSingleton<T> : MonoBehaviour where T : MonoBehaviourSingleton<T>
{
    private static T _instance;
    
    public static T instance
    {
        get
        {
            return _instance;
        }
    }
    
    protected virtual void Awake()
    {
        // Only the first instance registers. Later ones remain alive and just log.
        if (_instance == null)
        {
            _instance = this as T;
            Debug.Log("Singleton create: " + GetType().ToString() + " id=" + gameObject.GetInstanceID() );
        }
        else
        {
            // Better not to destroy it... rather debug in console, because does not help finding startup bugs..
            Debug.Log("Singleton ERROR:" + GetType().ToString()+ " id=" + gameObject.GetInstanceID() );
        }
    }
}

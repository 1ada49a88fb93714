/*
 * Holds the singleton bases. Singleton creates its instance with new T() on first access.
 * SingletonMono publishes whichever component of type T last ran Awake, and it stays null until
 * then.
 */
using UnityEngine;

public class MonoSingletonObject 
{
    public static GameObject go;
}

public class Singleton<T> where T : new()
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }
            return instance;
        }
    }
}

    


public class SingletonMono<T> : MonoBehaviour where T : class
{
    public static T Instance
    {
        get;
        private set;
    }

    public virtual void Awake()
    {
        // Subclasses that override Awake must call base.Awake, as ThemeManager does, or Instance
        // is never set.
        Instance = this as T;
    }

}

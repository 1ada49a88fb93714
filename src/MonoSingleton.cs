using UnityEngine;

/// <summary>
/// Base of the game's managers. Instance is created on first read: a component of type T already
/// in the scene is used if there is one, else one is added to the shared MonoSingletonObject host,
/// which survives scene loads. Either way its Awake has run before Instance returns.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            // A destroyed instance compares equal to null, so a new one is made.
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    if (MonoSingletonObject.go == null)
                    {
                        MonoSingletonObject.go = new GameObject("MonoSingletonObject");
                        DontDestroyOnLoad(MonoSingletonObject.go);
                    }
                    instance = MonoSingletonObject.go.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}

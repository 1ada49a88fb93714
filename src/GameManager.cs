using UnityEngine;

public class GameManager : MonoBehaviour
{
    void Awake()
    {
        // Runs in Awake so the services are gathered before other scripts' Start methods.
        ModuleManager.Instance.Init();
    }

    // Start is called before the first frame update
    void Start()
    {
    }
}

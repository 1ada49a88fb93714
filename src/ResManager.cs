using UnityEngine;

/// <summary>
/// Loads assets from Resources, one folder per kind. A missing asset gives null.
/// </summary>
public class ResManager : MonoSingleton<ResManager>
{
    /// <summary>
    /// Text of Resources/Config/name.
    /// </summary>
    public string LoadConfig(string name)
    {
        return LoadText("Config/" + name);
    }

    /// <summary>
    /// Text of Resources/Level/name.
    /// </summary>
    public string LoadLevel(string name)
    {
        return LoadText("Level/" + name);
    }

    public AudioClip LoadMusic(string name)
    {
        return Resources.Load<AudioClip>("Audio/" + name);
    }

    /// <summary>
    /// An effect prefab; name may hold a sub-folder, as in "Emojis/...".
    /// </summary>
    public GameObject LoadEffect(string name)
    {
        return Resources.Load<GameObject>("Effect/" + name);
    }

    public GameObject Load3DGameObject(string name)
    {
        return Resources.Load<GameObject>("Prefabs/" + name);
    }

    /// <summary>
    /// A window prefab; resName is "Folder/Name" under Resources/UI.
    /// </summary>
    public GameObject LoadWindow(string resName)
    {
        return Resources.Load<GameObject>("UI/" + resName);
    }

    private string LoadText(string path)
    {
        TextAsset textAsset = Resources.Load<TextAsset>(path);
        return textAsset != null ? textAsset.text : null;
    }
}

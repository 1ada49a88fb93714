using System;
using System.IO;
using LitJson;
using UnityEngine;

/// <summary>
/// Saves objects as JSON files named fileName.json in Application.persistentDataPath.
/// </summary>
public class IOManager : MonoSingleton<IOManager>
{
    /// <summary>
    /// Returns null (default) when the file is missing or cannot be read as a T.
    /// </summary>
    public T ReadToObjectFromFile<T>(string fileName)
    {
        string path = GetPath(fileName);
        if (!File.Exists(path))
        {
            return default;
        }
        try
        {
            return JsonMapper.ToObject<T>(File.ReadAllText(path));
        }
        catch (Exception e)
        {
            Debug.LogWarning("IOManager: cannot read " + path + ": " + e.Message);
            return default;
        }
    }

    public void WriteToJsonAndSave<T>(T obj, string fileName)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(fileName), JsonMapper.ToJson(obj));
    }

    private string GetPath(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName + ".json");
    }
}

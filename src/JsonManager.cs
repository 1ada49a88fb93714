using LitJson;

/// <summary>
/// JSON through LitJson, which handles dictionaries and lists.
/// </summary>
public class JsonManager : MonoSingleton<JsonManager>
{
    public T JsonToObject<T>(string json)
    {
        return JsonMapper.ToObject<T>(json);
    }

    public string ObjectToJson(object obj)
    {
        return JsonMapper.ToJson(obj);
    }
}

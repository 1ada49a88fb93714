/// <summary>
/// Hosts coroutines for plain classes, such as windows, through its StartCoroutine.
/// </summary>
public class MonoMgr : MonoSingleton<MonoMgr>
{
}

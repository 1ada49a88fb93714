/// <summary>
/// Created with the other managers by ModuleManager.Init; the game uses no member of it.
/// </summary>
public class AdEvent : MonoSingleton<AdEvent>
{
}

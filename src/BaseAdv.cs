/// <summary>
/// Marks an ad SDK front such as GromoreAdManager. The game calls nothing through it.
/// </summary>
public interface BaseAdv
{
}

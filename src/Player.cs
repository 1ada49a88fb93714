/// <summary>
/// A plain record of a name with an Id; the file also holds a store item's Id and Price.
/// </summary>
public class PlayerName
{
    public int Id;
    public string Name;
}
public class StoreItem
{
    public int Id;
    public int Price;
}

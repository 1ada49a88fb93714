/// <summary>
/// A level that pans between screens with the LeftRightWindow arrows; current is the new 1-based page.
/// </summary>
public interface ILeftRightScreen
{
    void LeftScreen(int current);
    void RightScreen(int current);
}

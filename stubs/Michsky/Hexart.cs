// Stand-in for the Michsky Hexart UI package: the game only imports its namespace, so it holds one placeholder type. Not the real package.
namespace Michsky.UI.Hexart
{
    internal static class Placeholder
    {
    }
}

/*
 * Names four side buttons, implicitly numbered 0 to 3 in order.
 */
namespace GridColor
{
    public enum GridBtnType
    {
        top,
        bottom,
        left,
        right
    }
}

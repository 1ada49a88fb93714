/*
 * Lists four firework kinds, implicitly numbered 0 to 3 in order.
 */
namespace Level26
{
    public enum FireworkType
    {
        chongtianlei,
        dimianpenshe,
        moshudan,
        xiannvban
    }
}

/*
 * Singleton holding one shared setting, OpenNumber, which defaults to 3.
 */
using UnityEngine;

public class GlobalConfig : MonoSingleton<GlobalConfig>
{
    public int OpenNumber = 3;
}

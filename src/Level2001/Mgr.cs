/*
 * Empty level manager; all its behaviour comes from SingletonMono<Mgr>.
 */
using UnityEngine;
namespace Level2001
{
    public class Mgr : SingletonMono<Mgr>
    {

    }
}

/*
 * Plain data holder for a coin count and a diamond count.
 */
using UnityEngine;

public class GameInit
{
    public int coin;

    public int diamond;
}

/*
 * Tags a drop target with the CoupletType that a dropped Couplet must match to score true.
 */
using Level7;
using UnityEngine;

public class CoupletShow : MonoBehaviour
{
    public CoupletType coupletType = CoupletType.Middle;
}

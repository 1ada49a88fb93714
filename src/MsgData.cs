/*
 * Serializable message text with a delay and a display time that defaults to 2000.
 */
using System;
using UnityEngine;

[Serializable]
public class MsgData
{
    public string msg;

    public long delay;
    public long showTime = 2000;
}

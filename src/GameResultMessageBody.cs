/*
 * Serializable pair of a sprite and a message, editable in the Unity inspector.
 */
using System;
using UnityEngine;
[Serializable]
public  class GameResultMessageBody
{
    public Sprite Sprite;
    public string message;
}

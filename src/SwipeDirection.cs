/*
 * Lists swipe results; Null, value zero, means no valid swipe was recognized.
 */
using UnityEngine;

[System.Serializable]
public enum SwipeDirection
{
    Null = 0,
    Duck,
    Jump,
    Right,
    Left
}

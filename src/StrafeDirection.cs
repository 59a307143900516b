/*
 * Declares the two sideways strafe directions, left and right, as serializable values.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum StrafeDirection
{
    Strafe_Left,
    Strafe_Right
}

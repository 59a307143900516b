/*
 * Declares two character sound kinds, footsteps and jump landing, as serializable values.
 */
using System;
using UnityEngine;

[System.Serializable]
public enum CharacterSounds
{
    Footsteps,
    JumpLand
}

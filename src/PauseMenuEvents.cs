/*
 * Declares the pause menu's two actions: resume play or go to the main menu.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

[System.Serializable]
public enum PauseMenuEvents
{
    Resume,
    MainMenu
}

/*
 * Declares two enemy sound kinds, tire squeal and siren, as serializable values.
 */
using System;
using UnityEngine;
using System.Runtime.CompilerServices;

[System.Serializable]
public enum EnemySounds
{
    TiresSqueal,
    Siren
}

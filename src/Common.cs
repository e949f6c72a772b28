using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shared global flags for the whole game.
/// </summary>
public static class Common {
    public static bool DebugMode = false;
    public static readonly string Version = "0.8.0 Alpha";
}

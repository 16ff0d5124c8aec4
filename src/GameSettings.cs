using UnityEngine;

/// <summary>
/// Settings asset loaded from Resources/GameSettings; nothing reads a member yet.
/// </summary>
public class GameSettings : ScriptableObject
{
}

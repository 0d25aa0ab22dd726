using UnityEngine;

/// <summary>
/// Holder of the traffic bots; LevelManager switches it on and off for each mission.
/// </summary>
public class BotManager : MonoBehaviour
{
}

using UnityEngine;

/// <summary>
/// Keeps the minimap's marker on the mission object that is active now.
/// </summary>
public class MiniMapFollow : MonoBehaviour
{
    private static GameObject activeMission;

    public static void setMissionActive()
    {
        activeMission = GameObject.Find("Mission" + LevelManager.currentMission);
    }

    void Update()
    {
        transform.position = activeMission.transform.position;
    }
}

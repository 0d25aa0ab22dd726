using UnityEngine;

/// <summary>
/// The police car of a Police mission. It is held from its start until LevelManager releases it
/// when the race starts; once released, hitting the player's car fails the mission.
/// </summary>
public class PoliceCarController : MonoBehaviour
{
    public static bool stopCar;

    void Start()
    {
        stopCar = true;
    }

    void OnCollisionEnter(Collision collision)
    {
        if (!stopCar && collision.gameObject.GetComponent<CarController>() != null)
            LevelManager.hitByPolice = true;
    }
}

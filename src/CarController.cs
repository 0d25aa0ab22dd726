using UnityEngine;

/// <summary>
/// The player's car, on its root object. life is the damage taken, in percent; stopCar holds the car.
/// </summary>
public class CarController : MonoBehaviour
{
    public float life;
    public static bool stopCar;

    void Start()
    {
        GeneralScript.soundManagerRef.engineAudioSource.enabled = true;
        GeneralScript.soundManagerRef.engineAudioSource.Play();
        if (GameObject.Find("GeneralScript").GetComponent<ButtonsManager>().stopFx == 1)
            GeneralScript.soundManagerRef.stopEngineSounds();
    }

    void OnCollisionEnter(Collision collision)
    {
        life += collision.relativeVelocity.magnitude;
    }

    // A held car drives nowhere, so it cannot finish a mission.
    void OnTriggerEnter(Collider other)
    {
        if (!stopCar && other.name == "Mission" + LevelManager.currentMission)
            LevelManager.missionFinish = true;
    }
}

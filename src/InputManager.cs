using UnityEngine;

/// <summary>
/// The pedal side of the controls. In timed and police missions the first accelerator press starts
/// the race.
/// </summary>
public class InputManager : MonoBehaviour
{
    public static bool firstAccPress;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.UpArrow) && firstAccPress && !CarController.stopCar)
        {
            firstAccPress = false;
            LevelManager.startRace = true;
        }
    }
}

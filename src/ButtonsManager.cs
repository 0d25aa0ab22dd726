using UnityEngine;
using System.Collections;

/// <summary>
/// Clicks in every scene, on the GeneralScript object. It names the button under a click in
/// buttonPress, closes the mission hint, and loads the scene that Play or a finished level asks for.
/// </summary>
public class ButtonsManager : MonoBehaviour
{
    // 1 = off.
    public int stopFx, stopMusic;
    [HideInInspector]
    public string buttonPress;
    [HideInInspector]
    public bool playButton;
    // The audio settings menu while it is open; nothing in these scripts opens it.
    [HideInInspector]
    public GameObject audioInterface;
    private Camera mainCamera;
    private GeneralScript generalScript;

    void Start()
    {
        generalScript = GetComponent<GeneralScript>();
        setCamera(GameObject.Find("Main Camera"));
    }

    public void setCamera(GameObject camera)
    {
        mainCamera = camera.GetComponent<Camera>();
    }

    void Update()
    {
        RaycastHit hit;
        if (Input.GetMouseButtonDown(0) && Physics.Raycast(mainCamera.ScreenPointToRay(Input.mousePosition), out hit))
            buttonPress = hit.collider.name;

        if (buttonPress == "Play")
        {
            buttonPress = "Pressed";
            playButton = true;
        }
        if (buttonPress == "CloseHint")
        {
            buttonPress = "Pressed";
            Destroy(GameObject.Find("Hint(Clone)"));
            GeneralScript.hintIsActive = false;
            CarController.stopCar = false;
        }
        if (playButton)
        {
            playButton = false;
            Application.LoadLevel("Level" + GeneralScript.currentLevel);
        }
        if (generalScript.pausePress)
        {
            generalScript.pausePress = false;
            Application.LoadLevel("Menu");
            StartCoroutine(OpenInterface());
        }
    }

    // Opens the interface that was open before, under the Menu scene's camera once it is loaded.
    IEnumerator OpenInterface()
    {
        yield return null;
        GameObject menuCamera = GameObject.Find("Main Camera");
        setCamera(menuCamera);
        GameObject menu = Instantiate(Resources.Load(generalScript.currentInterface.Replace("(Clone)", ""))) as GameObject;
        menu.transform.parent = menuCamera.transform;
        menu.transform.localPosition = Vector3.zero;
        menu.transform.localEulerAngles = Vector3.zero;
    }
}

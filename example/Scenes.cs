/*
 * Builds every scene and prefab in code. Register maps the names Start, Menu and Level1 up to the
 * last level to builder actions that Engine runs when that scene loads. It also stores prefabs and
 * audio clips as resources. The helpers create named GameObjects and parent them, giving buttons a
 * BoxCollider and texts a TextMesh, so that clicks, Find and Resources.Load by name reach them.
 */
using UnityEngine;

/// <summary>
/// The scenes and prefabs that Unity would load, with just the objects, components and colliders
/// that the scripts look for. Buttons have a BoxCollider, texts a TextMesh.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("Start", () =>
        {
            Add("Main Camera").AddComponent<Camera>();
            GameObject general = Add("GeneralScript");
            // ButtonsManager reads GeneralScript with GetComponent, so both must be on this one
            // object.
            general.AddComponent<GeneralScript>();
            general.AddComponent<SoundManager>();
            general.AddComponent<ButtonsManager>();
            Add("AdvertisementManager").AddComponent<AdvertisementManager>();
        });
        Engine.AddScene("Menu", () => Add("Main Camera").AddComponent<Camera>());
        for (int level = 1; level <= GeneralScript.totalLevels; level++)
        {
            // Each lambda gets its own copy; capturing the loop variable itself would share one
            // variable across all the builders.
            int number = level;
            Engine.AddScene("Level" + number, () => Level(number));
        }

        // Prefab builds the object at the root and AddResource takes it out of the scene again, so
        // it only appears when loaded by name and instantiated as name plus "(Clone)", for example
        // "Hint(Clone)".
        Prefab("TitleScreen", "Play");
        Prefab("CarSelect", "Play");
        Prefab("Loading");
        // The prefab that Prefab returns becomes the parent of the text, and the width of 30 gives
        // the text a collider to fit to.
        Text("MissionDescription", Prefab("Hint", "CloseHint"), 30);
        Text("MesajFinal", Prefab("WinScreen", "NextLevel", "RestartLevel", "MainMenu"), 30);
        Text("MesajFinal", Prefab("LostScreen", "RestartLevel", "MainMenu"), 30);
        Text("MesajFinal", Prefab("CongratulationsScreen", "MainMenu"), 30);
        // These names are the ones SoundManager loads, for example EngineSound in its Awake.
        foreach (string clip in new[] { "MenuSound", "hitbutton", "EngineSound" })
            Engine.AddResource(new AudioClip { name = clip });
    }

    static void Level(int number)
    {
        GameObject camera = Add("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<HUDFPS>();
        GameObject manager = Add("LevelManager");
        manager.AddComponent<LevelManager>();
        manager.AddComponent<TimeManager>();
        Add("BotManager").AddComponent<BotManager>();
        GameObject car = Add("Car");
        car.AddComponent<CarController>();
        // This nesting is what Program walks back up from carBody to reach Car.
        Add("carBody", Add("Body", car));
        Add("PoliceCarBot").AddComponent<PoliceCarController>();
        Add("MiniMapManager").AddComponent<MiniMapFollow>();
        // The HUD moves with the camera.
        Text("Countdown", camera);
        GameObject pauseMenu = Add("PauseMenu", camera);
        foreach (string button in new[] { "ResumeLevel", "RestartLevelMenu", "MainMenu" })
            Button(button, pauseMenu);
        Button("Pause", camera);
        Add("AlignLeft", camera);
        Add("AlignRight", camera).AddComponent<InputManager>();
        Text("timeText", Add("time", camera));
        Text("targetDamageText", Add("targetDamage", camera));
        Text("damageText", camera);
        Text("MesajFinish", Add("TextFinish", camera));
        for (int i = 1; i <= 3; i++)
        {
            GameObject mission = Add("Mission" + i);
            mission.AddComponent<BoxCollider>();
            // Mission i is placed at (100i, 0, 50i), so Mission2 is at (200, 0, 100);
            // MiniMapFollow copies the active one's position.
            mission.transform.position = new Vector3(100 * i, 0, 50 * i);
        }
        // Marfa exists only in level 3.
        if (number == 3)
            Add("Marfa");
    }

    static GameObject Prefab(string name, params string[] buttons)
    {
        GameObject prefab = Add(name);
        foreach (string button in buttons)
            Button(button, prefab);
        Engine.AddResource(prefab);
        return prefab;
    }

    static GameObject Add(string name, GameObject parent = null)
    {
        GameObject added = new GameObject(name);
        // The Transform.parent setter moves the object out of Engine's roots and into the parent's
        // children.
        if (parent != null)
            added.transform.parent = parent.transform;
        return added;
    }

    static void Button(string name, GameObject parent = null)
    {
        // The collider is what the engine's Raycast returns, and its name is what ButtonsManager
        // reads as the pressed button.
        Add(name, parent).AddComponent<BoxCollider>();
    }

    // A width gives the text a BoxCollider that TextManager fits it to.
    static void Text(string name, GameObject parent = null, float width = 0)
    {
        GameObject text = Add(name, parent);
        text.AddComponent<TextMesh>();
        // Only x matters: it is the width that TextManager breaks lines against.
        if (width > 0)
            text.AddComponent<BoxCollider>().size = new Vector3(width, 1, 1);
    }
}

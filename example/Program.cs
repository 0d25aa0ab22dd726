/*
 * Runs the game with no screen, from standard input. Start registers the scenes, asks for the
 * Start scene and steps two frames. Main then hands each input line to Run until the input ends.
 * Run turns a line into an engine click, a key press, a pause message, or a collision or trigger
 * message sent straight to the car or the police car, and then steps the engine a number of
 * frames.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// The host: starts the game at its Start scene, then plays one command a line (README.md lists
/// them) as the player's input and the physics' events, each but wait followed by 0.1 s of frames.
/// </summary>
public static class Program
{
    /// <summary>
    /// One frame is 1/30 s, so the default of 3 frames is the 0.1 s; "wait 0.5" gives 0.5 / (1/30)
    /// = 15 frames.
    /// </summary>
    const float frame = 1f / 30;

    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Echoing the command keeps a piped transcript readable, with each command above the
            // output it caused.
            if (Console.IsInputRedirected)
                Console.WriteLine("> " + line);
            Run(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        Application.LoadLevel("Start");
        // The first frame only builds the Start scene, since Engine loads a scene at a frame's
        // end; the second lets its scripts run Awake, Start and a first Update.
        Engine.Frame(frame);
        Engine.Frame(frame);
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ');
        string argument = words.Length > 1 ? words[1] : "";
        // carBody sits at Car/Body/carBody, so two parents up is the Car root that holds
        // CarController; with no carBody, car stays null.
        GameObject car = GameObject.Find("carBody")?.transform.parent.parent.gameObject;
        int frames = 3;
        switch (words[0])
        {
            case "click":
                GameObject button = GameObject.Find(argument);
                if (button == null)
                    Console.WriteLine("No active object named " + argument);
                else
                    Engine.Click(button);
                break;
            case "key":
                if (Enum.TryParse(argument, out KeyCode key))
                    Engine.Press(key);
                else
                    Console.WriteLine("Unknown key: " + argument);
                break;
            case "wait":
                frames = (int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / frame);
                break;
            // These guarded cases come before the plain hit, police and reach cases, so a scene
            // with no car prints a message instead of sending to null.
            case "hit" when car == null:
            case "police" when car == null:
            case "reach" when car == null:
                Console.WriteLine("No car in this scene");
                break;
            case "hit":
                // "hit 12" sends a collision with relative velocity (12, 0, 0), and CarController
                // adds its magnitude, 12, to life.
                car.SendMessage("OnCollisionEnter", new Collision(null, new Vector3(float.Parse(argument, CultureInfo.InvariantCulture), 0, 0)));
                break;
            case "police":
                GameObject police = GameObject.Find("PoliceCarBot");
                if (police == null)
                    Console.WriteLine("No police car on the road");
                else
                    police.SendMessage("OnCollisionEnter", new Collision(car, new Vector3(10, 0, 0)));
                break;
            case "reach":
                // Every active mission trigger is sent, and CarController counts only the current
                // one.
                for (int i = 1; i <= 3; i++)
                {
                    GameObject mission = GameObject.Find("Mission" + i);
                    if (mission != null)
                        car.SendMessage("OnTriggerEnter", mission.GetComponent<Collider>());
                }
                break;
            case "pause":
            case "resume":
                Engine.ApplicationPause(words[0] == "pause");
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
        for (int i = 0; i < frames; i++)
            Engine.Frame(frame);
    }

    // The scene, the active objects under the camera and every visible text.
    static void Show()
    {
        Console.WriteLine("Scene: " + Application.loadedLevelName);
        foreach (Transform child in GameObject.Find("Main Camera").transform.children)
            if (child.gameObject.activeSelf)
                Console.WriteLine("Under the camera: " + child.name);
        foreach (GameObject root in Engine.Roots)
            ShowTexts(root);
    }

    static void ShowTexts(GameObject shown)
    {
        // An inactive object hides its whole subtree; newlines are flattened so each text prints
        // on one line.
        if (!shown.activeInHierarchy)
            return;
        TextMesh text = shown.GetComponent<TextMesh>();
        if (text != null && text.text != "")
            Console.WriteLine(shown.name + ": " + text.text.Replace("\n", " "));
        foreach (Transform child in shown.transform.children)
            ShowTexts(child.gameObject);
    }
}

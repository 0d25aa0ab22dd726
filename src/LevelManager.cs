/*
 * Runs one level as a chain of missions: Start finds the scene objects and starts mission 1, and
 * each Update shows the timer and damage, handles pause input and advances the mission when the
 * static missionFinish flag is raised. MissionsManager sets up the mission at currentMission.
 * MissionCheck judges it and either starts the next one or calls checkGameEnd. checkGameEnd starts
 * a coroutine that, after three seconds, shows the win, lost or congratulations screen. Static
 * flags shared with other scripts (paused, startRace, missionFinish, hitByPolice, gameOver) are
 * reset in Start, because static values outlive a scene reload. Pausing works by setting
 * Time.timeScale, and resuming goes through a countdown coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour
{
    /// <summary>
    /// Countdown text shown after a resume; while it is active, Escape and the app-pause handler do
    /// not toggle the pause menu.
    /// </summary>
    private GameObject CountdownText;
    private GameObject pauseMenu;
    private GameObject pauseButton;
    private GameObject controlsLeft, controlsRight;

    [HideInInspector]
    public bool gameStart;
    private ButtonsManager buttonsManager;
    /// <summary>
    /// Chooses the win or the lost coroutine in checkGameEnd; it is set just before each call.
    /// </summary>
    private bool win;
    [HideInInspector]
    public bool startGame;
    [HideInInspector]
    public bool cursaStart;
    /// <summary>
    /// True while the pause menu is open; it holds the value togglePause returns, and showAD and
    /// OnApplicationPause read it.
    /// </summary>
    public static bool paused;
    private GameObject soundGeneral;
    private GameObject girl;
    private Quaternion[] masiniRotation;
    private Vector3[] masiniPosition;
    private TimeManager timeManager;
    /// <summary>
    /// Set by togglePause on resume and consumed by the next Update, which starts the countdown.
    /// </summary>
    private bool continueGame;
    private GameObject hint;
    private GameObject audioMenu;
    /// <summary>
    /// Once a loading, win or lost screen is shown, this stays true and blocks Escape and the
    /// app-pause pause menu for the rest of the scene.
    /// </summary>
    private bool interfataDeschisa;
    private bool playLoading;
    /// <summary>
    /// Running average of HUDFPS.fps, halved toward the new sample each frame and bucketed in
    /// checkGameEnd.
    /// </summary>
    private float averageFPS;
    /// <summary>
    /// Raised by the start-countdown code; Update consumes it to enable pause and to resume the
    /// timer or free the police car.
    /// </summary>
    public static bool startRace;
    /// <summary>
    /// False until the first startRace, so Escape cannot pause during the opening countdown.
    /// </summary>
    private bool enableEscape;
    [HideInInspector]
    public int coins;
    [HideInInspector]
    public bool accPress;
    private GameObject botObject;
    private BotManager botManager;
    private float tempScaleFuelX;
    private GameObject masina;
    private GameObject distantaText, damageText,maxDamageText, maxDamageTargetText, timeLeftText, timeText, textFinish, mesajFinish;
    /// <summary>
    /// Index into the current level's row of missionsMatrix; reset to 1 in Start and only
    /// incremented by MissionCheck.
    /// </summary>
    public static int currentMission;
    private GameObject carOnTheTruck;
    public static bool gameOver;
    private GameObject coinsFinal, distanceFinal;
    private string mesajCongratulation = "You did great, my son. Your loyalty for the Familia earned you a place among us. Welcome!";
    private string mesajWin = "Good Job! Now let's see if you can handle the next mission!";
    private string mesajLost = "You disappointed me! Try again and do better next time!";

    /// <summary>
    /// missionFinish is raised when the player completes the current mission and is consumed in
    /// Update; hitByPolice fails a Police mission at check time.
    /// </summary>
    public static bool missionUpdate,missionFinish, timeOrDamageMission,policeMission, hitByPolice;
    /// <summary>
    /// Set on a failed mission check so MissionCheck neither starts the next mission nor declares a
    /// win.
    /// </summary>
    private bool levelFail;
    /// <summary>
    /// Index i holds the scene object named "Mission" + i; index 0 is left null and is never
    /// touched.
    /// </summary>
    private GameObject[] missionObjectsArray;
    /// <summary>
    /// Damage limit for a Damage mission, copied from the matrix entry; life above this value at
    /// check time fails the mission.
    /// </summary>
    private float carDamageTarget;
    CarController carController;
    public static GeneralScript generalScript = null;
    /// <summary>
    /// Latched on the first frame that life reaches 100, so that this loss calls checkGameEnd only
    /// once.
    /// </summary>
    bool damageTooHigh;
    private GameObject miniMap, policeCarBot;
    /// <summary>
    /// One row per level, indexed by GeneralScript.currentLevel, listing its missions in play
    /// order. MissionsManager reads the entry's time for TimeTrial and its damage for Damage. Play
    /// starts at index 1, so each row's entry 0 is never selected. For example, row 2 runs three
    /// Parking missions and then a 100-unit time trial.
    /// </summary>
    List<List<Missions>> missionsMatrix = new List<List<Missions>>()
    {
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Parking,0,0) },
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Police,0,0) },
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.TimeTrial,100,0) },
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.TimeTrial,85,0) },
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.TimeTrial,100,0), new Missions(Missions.name.Damage,0,30), new Missions(Missions.name.Parking,0,0) },
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Police,0,0), new Missions(Missions.name.Parking,0,0) },
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Damage,0,20), new Missions(Missions.name.TimeTrial,130,0), new Missions(Missions.name.TimeTrial,60,0) },
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Police,0,0), new Missions(Missions.name.Parking,0,0)  },
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.TimeTrial,105,0), new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Police,0,0)  },
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.TimeTrial,85,0), new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.TimeTrial,95,0) },
        new List<Missions> { new Missions(Missions.name.Parking,0,0), new Missions(Missions.name.Damage,0,20), new Missions(Missions.name.TimeTrial,70,0), new Missions(Missions.name.Police,0,0) },
    };


    void Awake()
    {
        // Fetched in Awake so Start and the first Update can already read buttonPress and stopFx.
        buttonsManager = GameObject.Find("GeneralScript").GetComponent<ButtonsManager>();
        buttonsManager.setCamera(GameObject.Find("Main Camera"));

    }
    void Start()
    {
        // Must run first. Statics such as currentMission and paused keep their values from the
        // previous run of the scene, and the code below reads currentMission.
        reseteazaVariabileStatice();


        //se aloca dinamic si se stocheaz in matrice referiri la obiectele de tip misiune
        missionObjectsArray = new GameObject[missionsMatrix[GeneralScript.currentLevel].Count];
        // Starts at 1 to match currentMission. For a row of 4 entries, it looks up Mission1 to
        // Mission3.
        for (int i = 1; i < missionsMatrix[GeneralScript.currentLevel].Count; i++)
        {
            missionObjectsArray[i] = GameObject.Find("Mission" + i);
        }

        generalScript = GameObject.Find("GeneralScript").GetComponent<GeneralScript>();
        botObject = GameObject.Find("BotManager");
        botManager = GameObject.Find("BotManager").GetComponent<BotManager>();
        averageFPS = 0;

        // The car root is taken as the grandparent of the object named carBody; its CarController
        // supplies life for the damage rules.
        masina = GameObject.Find("carBody").transform.parent.parent.gameObject;

        carController = masina.GetComponent<CarController>();
        policeCarBot = GameObject.Find("PoliceCarBot");

        CountdownText = GameObject.Find("Countdown");
        // The countdown text is hidden here, but only after GameObject.Find has located it,
        // because Find does not return inactive objects.
        CountdownText.SetActive(false);
        pauseMenu = GameObject.Find("PauseMenu");
        pauseButton = GameObject.Find("Pause");
        controlsLeft = GameObject.Find("AlignLeft");
        controlsRight = GameObject.Find("AlignRight");
        generalScript.currentInterface = "Level";
        miniMap = GameObject.Find("MiniMapManager");
        timeLeftText = GameObject.Find("timeText");
        timeText = GameObject.Find("time");
        maxDamageText = GameObject.Find("targetDamage");
        maxDamageTargetText = GameObject.Find("targetDamageText");
        damageText = GameObject.Find("damageText");

        // Only level 3 has the truck cargo object. It is hidden now and shown by MissionCheck
        // while currentMission is 2.
        if(GeneralScript.currentLevel == 3)
        {
            carOnTheTruck = GameObject.Find("Marfa");
            carOnTheTruck.SetActive(false);
        }
        textFinish = GameObject.Find("TextFinish");
        mesajFinish = GameObject.Find("MesajFinish");
        // The finish text and pause menu are also found before being deactivated, for the same
        // reason as the countdown.
        textFinish.SetActive(false);
        pauseMenu.SetActive(false);
        // timeScale is global and can still be 0 or 0.0001 from a pause in the previous scene.
        Time.timeScale = 1;

        // Must come after all the Find calls above, since it toggles the mission objects, bot,
        // police car and HUD texts.
        MissionsManager();
        GeneralScript.adsManager.LoadInterstitialAdd();
    }

    /// <summary>
    /// Activates only missionObjectsArray[currentMission], then configures the HUD, bots and timer
    /// for the mission type. Each branch opens the hint, which freezes the car until it is closed.
    /// </summary>
    private void MissionsManager()
    {
        //Porneste misiunea dorita; inactiveaza celelalte obiecte
        for (int i = 1; i < missionObjectsArray.Length; i++)
        {
            if (i != currentMission)
                missionObjectsArray[i].SetActive(false);
            else
                missionObjectsArray[i].SetActive(true);
        }
        // Presumably lets the minimap pick up the newly activated mission object, so it is called
        // after the SetActive loop.
        MiniMapFollow.setMissionActive();

        if (missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.TimeTrial)
        {
            // The timer starts with the mission's time and is paused at once; Update resumes it
            // only when startRace arrives after the hint and countdown.
            timeManager = gameObject.GetComponent<TimeManager>();
            timeManager.StartTimer(missionsMatrix[GeneralScript.currentLevel][currentMission].time);
            timeManager.PauseTimer();
            timeOrDamageMission = true;
            policeMission = false;
            InputManager.firstAccPress = true;
            botObject.SetActive(true);
            botManager.enabled = true;
            timeText.SetActive(true);
            policeCarBot.SetActive(false);
            maxDamageText.SetActive(false);
            showHint();
        }

        if (missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.Damage)
        {
            carDamageTarget = missionsMatrix[GeneralScript.currentLevel][currentMission].damage;
            // Damage missions measure damage from a fresh 0, not from what earlier missions did to
            // the car.
            carController.life = 0;
            timeOrDamageMission = true;
            policeMission = false;
            botObject.SetActive(true);
            botManager.enabled = true;
            timeText.SetActive(false);
            policeCarBot.SetActive(false);
            maxDamageText.SetActive(true);
            // The HUD shows the limit, e.g. "30" for level 4's Damage mission.
            maxDamageTargetText.GetComponent<TextMesh>().text = carDamageTarget.ToString();
            showHint();
        }

        if (missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.Parking)
        {
            timeOrDamageMission = false;
            botObject.SetActive(true);
            policeMission = false;
            botManager.enabled = true;
            timeText.SetActive(false);
            policeCarBot.SetActive(false);
            maxDamageText.SetActive(false);
            showHint();

        }
        if (missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.Police)
        {
            timeOrDamageMission = true;
            InputManager.firstAccPress = true;
            // Police missions disable and hide the traffic bot and show the police car instead.
            // The police car stays stopped until startRace clears PoliceCarController.stopCar.
            botManager.enabled = false;
            botObject.SetActive(false);
            policeMission = true;
            timeText.SetActive(false);
            policeCarBot.SetActive(true);
            maxDamageText.SetActive(false);
            showHint();
        }
    }
    /// <summary>
    /// Resets the static flags shared with other scripts, so a restarted level does not start
    /// paused, over or already hit.
    /// </summary>
    private void reseteazaVariabileStatice()
    {
        currentMission = 1;
        
        gameOver = false;
        paused = false;
        missionUpdate = false;
        startRace = false;
        timeOrDamageMission = false;
        policeMission = false;
        hitByPolice = false;
        CarController.stopCar = false;
        HUDFPS.fps = 0;
    }

    void showBanner()
    {
    }

    /// <summary>
    /// Judges the mission just finished, and either advances currentMission and sets up the next
    /// mission or ends the level. TimeTrial fails when the remaining time is below 0. Damage fails
    /// when life is above carDamageTarget: with a target of 20, life 18 passes and life 21 fails.
    /// Police fails when hitByPolice is set. Parking always passes.
    /// </summary>
    void MissionCheck()
    {
        if (missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.TimeTrial)
        {
            if (timeManager.GetFloatTime() < 0)
            {
                win = false;
                levelFail = true;
                checkGameEnd();
            }
            else
            {
                timeManager.StopTimer();
                // The timer is stopped before the index moves, so the next mission starts from its
                // own StartTimer call.
                currentMission++;
            }
        }
        else if (missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.Damage)
        {
            if (carController.life > carDamageTarget)
            {
                win = false;
                levelFail = true;
                checkGameEnd();
            }
            else
            {
                currentMission++;
            }
        }
        else if (missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.Police)
        {
            if (hitByPolice)
            {
                win = false;
                levelFail = true;
                checkGameEnd();
            }
            else
            {
                // The police car is hidden as soon as the mission passes, even before the next
                // mission is set up.
                policeCarBot.SetActive(false);
                currentMission++;
            }
        }
        else
        {
            currentMission++;
        }
        // Advancing needs a mission left, no open hint and no failure. Without a failure, if
        // either of the other two conditions is unmet, the level ends as a win.
        if (currentMission < missionsMatrix[GeneralScript.currentLevel].Count && !GeneralScript.hintIsActive && !levelFail)
        {
            MissionsManager();
        }
        else if (!levelFail)
        {
            // Cleared here on a win, while TimeTrial and Police setups set it to true.
            InputManager.firstAccPress = false;
            win = true;
            checkGameEnd();
        }

        // Cargo is visible only while the second mission of level 3 is current; every check on
        // level 3 re-applies this.
        if (currentMission == 2 && GeneralScript.currentLevel == 3)
        {
            carOnTheTruck.SetActive(true);
        }
        else if (currentMission != 2 && GeneralScript.currentLevel == 3)
        {
            carOnTheTruck.SetActive(false);
        }
    }

    void Update()
    {
        #region Timer si Damage Update
        // The bound check keeps the matrix index valid after the last mission increments
        // currentMission past the row. For a 4-entry row, index 4 skips this block.
        if (currentMission <= missionsMatrix[GeneralScript.currentLevel].Count - 1 && missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.TimeTrial)
        {
            if (timeManager.GetFloatTime() < 0)
            {
                // The timer goes negative once time is up, so the display is clamped to "00:00"
                // until the mission check fails it.
                timeLeftText.GetComponent<TextMesh>().text = "00:00";
            }
            else
            {
                timeLeftText.GetComponent<TextMesh>().text = timeManager.GetFormatedTime(-1);
            }
        }
        // The flag is cleared before MissionCheck, so a single completion runs the check once.
        if(missionFinish)
        {
            missionFinish = false;
            MissionCheck();
        }

        if (!damageTooHigh)
        {
            // Life at or above 100 ends the level as lost at once, whatever the mission type,
            // without waiting for a mission check.
            if (masina.GetComponent<CarController>().life < 100)
            {
                if (currentMission <= missionsMatrix[GeneralScript.currentLevel].Count - 1)
                {
                    if (missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.Damage)
                        damageText.GetComponent<TextMesh>().text = Mathf.Round(masina.GetComponent<CarController>().life) + "%";
                    else
                        damageText.GetComponent<TextMesh>().text = Mathf.Round(masina.GetComponent<CarController>().life).ToString() + "%";
                }
            }
            else
            {
                damageTooHigh = true;
                damageText.GetComponent<TextMesh>().text = "100%";
                win = false;
                checkGameEnd();
            }
        }

#endregion

        // Button presses are handled every frame, including while paused, so the pause-menu
        // buttons still work.
        getInputs();

        //Deschide meniul de Pauza
        if (Input.GetKeyDown(KeyCode.Escape) && !CountdownText.activeInHierarchy
            && buttonsManager.audioInterface == null && !interfataDeschisa && enableEscape && !GeneralScript.hintIsActive)
        {
            // Escape is ignored during the countdown, while an audio or loading/result screen is
            // open, before the race has started and while a hint is shown.
            paused = togglePause();
        }
        // Each frame halves the weight of the history. For example, an average of 20 with a sample
        // of 30 gives 25.
        averageFPS = (averageFPS + HUDFPS.fps) / 2;
        //daca se inchide meniul pauza
        if (continueGame)
        {
            continueGame = false;
            //se deschide countdown-ul
            CountdownText.SetActive(true);
            // The countdown starts only after togglePause has set timeScale to 0.0001, since it
            // waits in scaled time.
            StartCoroutine(CountdownPause());
        }

        //verifica daca a venit comanda de a porni miscarea masinii
        if (startRace)
        {
            //status neutru
            startRace = false;
            //se pot apasa controalele dupa numaratoare
            pauseButton.SetActive(true);
            // This is the only place that enables Escape, so the player cannot pause before the
            // first countdown ends.
            enableEscape = true;
            //daca misiunea curenta e cu timer, porneste timer-ul la incheierea numaratorii
            if (currentMission <= missionsMatrix[GeneralScript.currentLevel].Count - 1)
            {
                if (missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.TimeTrial)
                {

                    // The timer was paused in MissionsManager, so time-trial time counts only from
                    // the end of the countdown.
                    timeManager.ResumeTimer();
                }
                if (missionsMatrix[GeneralScript.currentLevel][currentMission].type == Missions.name.Police)
                {
                    PoliceCarController.stopCar = false;
                }
            }
        }
    }

    /// <summary>
    /// Freezes the car and opens the hint prefab in front of the main camera, then fits the text
    /// for this level and mission into the object named MissionDescription. That object is found by
    /// name after the prefab is created.
    /// </summary>
    private void showHint()
    {
        GeneralScript.hintIsActive = true;
        CarController.stopCar = true;
        // GeneralScript.hintIsActive stays true until other code closes the hint. While it is
        // true, MissionCheck will not set up a new mission and Escape cannot pause.
        hint = Instantiate(Resources.Load("Hint")) as GameObject;

        hint.transform.parent = GameObject.Find("Main Camera").transform;
        hint.transform.localPosition = new Vector3(0, 0, 0.4f);
        hint.transform.localEulerAngles = Vector3.zero;

        TextManager.GetTextToMatchCollider(GameText.gameText[GeneralScript.currentLevel, currentMission], GameObject.Find("MissionDescription").GetComponent<TextMesh>());

    }

    /// <summary>
    /// Shows the loading prefab for a restart. It does nothing unless playLoading is set, and the
    /// flag is cleared so that the block runs once per request.
    /// </summary>
    private void intitializareNivel()
    {
        if (playLoading)
        {
            // A pause may have left timeScale at 0; the loading screen must not run frozen.
            Time.timeScale = 1;
            //status neutru
            playLoading = false;

            // Blocks Escape and the app-pause menu from opening over the loading screen.
            interfataDeschisa = true;

            //se instantiaz noul prefab de Loading
            GameObject loading = Instantiate(Resources.Load("Loading"))
                as GameObject;

            //parintele este camera principal
            loading.transform.parent = GameObject.Find("Main Camera").transform;

            //amplasament si scalare relativ la prntele instantiat
            loading.transform.localPosition = new Vector3(0, 0, 0.35f);
            // The loading screen sits 0.35 in front of the camera, slightly closer than the hint
            // and result screens at 0.4.
            loading.transform.localScale = new Vector3(0.06f, 0.055f, 0.055f);
            loading.transform.localEulerAngles = Vector3.zero;

        }
    }

    /// <summary>
    /// Consumes the name of the button that ButtonsManager last recorded. Each case overwrites
    /// buttonPress with "Pressed", because this runs every frame and would otherwise repeat the
    /// action on every later frame.
    /// </summary>
    private void getInputs()
    {
        switch (buttonsManager.buttonPress)
        {
            case "Pause":
                GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
                // When stopFx is 1, sound effects are switched off, so the click sound just queued
                // is stopped again.
                if (buttonsManager.stopFx == 1)
                    GeneralScript.soundManagerRef.stopFxSounds();
                //resume sau pause
                buttonsManager.buttonPress = "Pressed";
                paused = togglePause();
                break;
            case "MainMenu":
                GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
                if (buttonsManager.stopFx == 1)
                    GeneralScript.soundManagerRef.stopFxSounds();
                //Lansm intstantierea prefabului de Loading
                playLoading = true;
                buttonsManager.buttonPress = "Pressed";
                //Trimitere la Select Menu
                goToSelectLevel();
                break;
            case "RestartLevelMenu":
                GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
                if (buttonsManager.stopFx == 1)
                    GeneralScript.soundManagerRef.stopFxSounds();
                buttonsManager.buttonPress = "Pressed";

                //Lansm intstantierea prefabului de Loading
                playLoading = true;
                // The restart cases set playButton on ButtonsManager before the loading screen
                // appears.
                buttonsManager.playButton = true;
                intitializareNivel();
                
                break;

            case "NextLevel":
                GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
                if (buttonsManager.stopFx == 1)
                    GeneralScript.soundManagerRef.stopFxSounds();
                buttonsManager.buttonPress = "Pressed";
                playLoading = true;
                showAD();
                goToSelectLevel();
                // CountdownCheckWin has already incremented currentLevel, so the level saved here
                // is the next one.
                SaveValues();
                break;
            case "RestartLevel":
                GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
                if (buttonsManager.stopFx == 1)
                    GeneralScript.soundManagerRef.stopFxSounds();
                buttonsManager.buttonPress = "Pressed";
                buttonsManager.playButton = true;
                playLoading = true;
                showAD();
                intitializareNivel();
                // Restart also saves, which stores the level and unlock progress as they stand
                // after the last result.
                SaveValues();
                break;
            case "ResumeLevel":
                GeneralScript.soundManagerRef.AddFxSound("hitbutton", false, 1);
                if (buttonsManager.stopFx == 1)
                    GeneralScript.soundManagerRef.stopFxSounds();
                buttonsManager.buttonPress = "Pressed";
                paused = togglePause();
                break;

            default:
                break;

        }
    }
    /// <summary>
    /// Shows the loading screen, then hands control back to GeneralScript by setting pausePress and
    /// naming CarSelect(Clone) as the current interface. It is guarded by playLoading and clears
    /// it, so it runs once per request.
    /// </summary>
    private void goToSelectLevel()
    {
        print(playLoading);
        if (playLoading)
        {
            // Resets timeScale to 1, since the menu can be reached from the pause menu where
            // timeScale is 0.
            Time.timeScale = 1;
            playLoading = false;

            //blocheaz interfaa la interfaa curent
            interfataDeschisa = true;

            //se instantiaz noul prefab de Loading
            GameObject loading = Instantiate(Resources.Load("Loading"))
                as GameObject;

            //parintele este camera principal
            loading.transform.parent = GameObject.Find("Main Camera").transform;

            //amplasament si scalare relativ la prntele instantiat
            loading.transform.localPosition = new Vector3(0, 0, 0.35f);
            loading.transform.localScale = new Vector3(0.06f, 0.055f, 0.055f);
            loading.transform.localEulerAngles = Vector3.zero;
            
            //status pt GeneralScript ; seteaz pe interfaa  precedent
            generalScript.pausePress = true;
            //seteaz interfaa deschis curent
            generalScript.currentInterface = "CarSelect(Clone)";
           
        }
    }

    /// <summary>
    /// Same loading sequence as goToSelectLevel, but targets TitleScreen(Clone) and leaves
    /// timeScale unchanged.
    /// </summary>
    private void goToTitleScreen()
    {
        if (playLoading)
        {
            //status neutru
            playLoading = false;

            //blocheaz interfaa la interfaa curent
            interfataDeschisa = true;

            //se instantiaz noul prefab de Loading
            GameObject loading = Instantiate(Resources.Load("Loading"))
                as GameObject;

            //parintele este camera principal
            loading.transform.parent = GameObject.Find("Main Camera").transform;

            //amplasament si scalare relativ la prntele instantiat
            loading.transform.localPosition = new Vector3(0, 0, 0.35f);
            loading.transform.localScale = new Vector3(0.06f, 0.055f, 0.055f);
            loading.transform.localEulerAngles = Vector3.zero;

            //status pt GeneralScript ; seteaz pe interfaa  precedent
            generalScript.pausePress = true;
            //seteaz interfaa deschis curent
            generalScript.currentInterface =  "TitleScreen(Clone)";
        }
    }

    /// <summary>
    /// Shows the win screen in front of the camera and fills the object named MesajFinal, found by
    /// name after the prefab is created, with mesajWin.
    /// </summary>
    private void levelWin()
    {

        // The "Mission Completed!" text is hidden so it does not overlap the result screen.
        textFinish.SetActive(false);
        interfataDeschisa = true;
        GameObject win = Instantiate(Resources.Load("WinScreen"))
            as GameObject;

        win.transform.parent = GameObject.Find("Main Camera").transform;
        TextManager.GetTextToMatchCollider(mesajWin, GameObject.Find("MesajFinal").GetComponent<TextMesh>());

        win.transform.localPosition = new Vector3(0, 0, 0.4f);
        win.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
        win.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Same placement as levelWin, but uses the lost screen and mesajLost.
    /// </summary>
    private void levelLost()
    {

        textFinish.SetActive(false);
        interfataDeschisa = true;
        GameObject lost = Instantiate(Resources.Load("LostScreen"))
            as GameObject;

        lost.transform.parent = GameObject.Find("Main Camera").transform;
        TextManager.GetTextToMatchCollider(mesajLost, GameObject.Find("MesajFinal").GetComponent<TextMesh>());
        lost.transform.localPosition = new Vector3(0, 0, 0.4f);
        lost.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
        lost.transform.localEulerAngles = Vector3.zero;
    }

    /// <summary>
    /// Same placement, used only after the last level, with the congratulation message.
    /// </summary>
    private void gameWin()
    {

        textFinish.SetActive(false);
        interfataDeschisa = true;
        GameObject congratulation = Instantiate(Resources.Load("CongratulationsScreen"))
            as GameObject;

        congratulation.transform.parent = GameObject.Find("Main Camera").transform;
        TextManager.GetTextToMatchCollider(mesajCongratulation, GameObject.Find("MesajFinal").GetComponent<TextMesh>());
        congratulation.transform.localPosition = new Vector3(0, 0, 0.4f);
        congratulation.transform.localScale = new Vector3(0.05f, 0.05f, 0.05f);
        congratulation.transform.localEulerAngles = Vector3.zero;
    }
    /// <summary>
    /// Returns the new paused state for the caller to store. From timeScale 0 it closes the menu
    /// and requests the countdown. From any other value it hides the controls, pause button and
    /// minimap, opens the menu and sets timeScale to 0.
    /// </summary>
    private bool togglePause()
    {
        if (Time.timeScale == 0)
        {
            //se inchide meniul pauza
            pauseMenu.SetActive(false);
            //se lanseaz verificarea pentru reintrare in joc
            continueGame = true;
            //se muta timeScale, pentru a invoca countdown-ul la reinceperea jocului
            Time.timeScale = 0.0001f;
            // timeScale goes to 0.0001 rather than 1 because, at 0, the countdown's WaitForSeconds
            // would never finish.
            return false;
        }
        else
        {
            controlsLeft.SetActive(false);
            controlsRight.SetActive(false);
            pauseButton.SetActive(false);
            miniMap.SetActive(false);

            pauseMenu.SetActive(true);
            //meniul este activ; gameplay-ul sta pe pauz
            Time.timeScale = 0;

            return true;
        }
    }

    /// <summary>
    /// Each wait of 0.0001 scaled seconds, at the timeScale of 0.0001 set by togglePause, lasts
    /// about one real second, so 3, 2, 1 and GO! each show for about a second. The controls and
    /// minimap come back at "1", and full speed returns only at the end.
    /// </summary>
    IEnumerator CountdownPause()
    {
        CountdownText.GetComponent<TextMesh>().text = "3";
        yield return new WaitForSeconds(0.0001f);
        CountdownText.GetComponent<TextMesh>().text = "2";
        yield return new WaitForSeconds(0.0001f);
        CountdownText.GetComponent<TextMesh>().text = "1";
        controlsLeft.SetActive(true);
        controlsRight.SetActive(true);
        miniMap.SetActive(true);

        yield return new WaitForSeconds(0.0001f);
        CountdownText.GetComponent<TextMesh>().text = "GO!";
        yield return new WaitForSeconds(0.0001f);

        CountdownText.SetActive(false);
        pauseButton.SetActive(true);
        Time.timeScale = 1;

    }

    /// <summary>
    /// Shows an interstitial only when not paused and AdvertisementManager.wifiActive is true, and
    /// then zeroes the restart count that CountdownCheckLost raises.
    /// </summary>
    void showAD()
    {
        if (!paused && AdvertisementManager.wifiActive)
        {
            GeneralScript.adsManager.ShowInterstitialAdd();
            GeneralScript.numberOfLevelRestart = 0;

        }
    }

    /// <summary>
    /// Waits 3 seconds of game time showing "Mission Completed!", then shows the result. On the
    /// last level (currentLevel equal to totalLevels), it shows the congratulations screen.
    /// Otherwise it shows the win screen and moves currentLevel on. selectableLevel rises by one
    /// only when the new level passes it: winning level 4 with selectableLevel 4 gives currentLevel
    /// 5 and selectableLevel 5.
    /// </summary>
    IEnumerator CountdownCheckWin()
    {
        textFinish.SetActive(true);
        mesajFinish.GetComponent<TextMesh>().text = "Mission Completed!";

        yield return new WaitForSeconds(3f);
        if (GeneralScript.currentLevel == GeneralScript.totalLevels)
        {
            gameWin();
            if (GeneralScript.currentLevel > GeneralScript.selectableLevel)
                GeneralScript.selectableLevel++;
        }
        else
        {
            levelWin();
            GeneralScript.currentLevel++;
            if (GeneralScript.currentLevel > GeneralScript.selectableLevel)
                GeneralScript.selectableLevel++;
        }
        
    }
    /// <summary>
    /// After 3 seconds of "Mission Failed!", counts the failure in numberOfLevelRestart, saves it
    /// to PlayerPrefs at once and shows the lost screen.
    /// </summary>
    IEnumerator CountdownCheckLost()
    {
        textFinish.SetActive(true);
        mesajFinish.GetComponent<TextMesh>().text = "Mission Failed!";
        yield return new WaitForSeconds(3f);

        interfataDeschisa = true;
        GeneralScript.numberOfLevelRestart++;
        PlayerPrefs.SetInt("numberOfLevelRestart", GeneralScript.numberOfLevelRestart);
        levelLost();
    }

    /// <summary>
    /// Ends the level: sets gameOver, silences the engine, stops the car, hides the controls and
    /// minimap, and reports the average FPS and any level completion as event strings. It then
    /// starts the win or lost coroutine according to win, which callers set just before.
    /// </summary>
    public void checkGameEnd()
    {
        
        gameOver = true;
        //se opreste sunetul de motor
        GeneralScript.soundManagerRef.engineAudioSource.enabled = false;

        // The FPS buckets are half-open. An average of 15 sends "FPS:10-20", and exactly 30 sends
        // "FPS:30+".
        if (averageFPS <10)
            GA.API.Design.NewEvent("FPS:0-10");
        else if (averageFPS < 20)
            GA.API.Design.NewEvent("FPS:10-20");
        else if (averageFPS < 30)
            GA.API.Design.NewEvent("FPS:20-30");
        else
            GA.API.Design.NewEvent("FPS:30+");

        CarController.stopCar = true;
        pauseButton.SetActive(false);
        controlsLeft.SetActive(false);
        controlsRight.SetActive(false);
        miniMap.SetActive(false);

        if (win)
        {
            // Levels below 10 are zero-padded: level 7 sends "LevelComplete:Level_07" and level 10
            // sends "LevelComplete:Level_10".
            if (GeneralScript.currentLevel < 10)
            {
                GA.API.Design.NewEvent("LevelComplete:Level_0" + GeneralScript.currentLevel);
            }
            else
            {
                GA.API.Design.NewEvent("LevelComplete:Level_" + GeneralScript.currentLevel);
            }
            StartCoroutine(CountdownCheckWin());
        }
        else
            StartCoroutine(CountdownCheckLost());
        
        
    }

    /// <summary>
    /// Writes the sound switches, the first-time flag, the current level and the unlocked level to
    /// PlayerPrefs as integers.
    /// </summary>
    public void SaveValues()
    {
        PlayerPrefs.SetInt("stopFx", buttonsManager.stopFx);
        PlayerPrefs.SetInt("stopMusic", buttonsManager.stopMusic);
        PlayerPrefs.SetInt("FirstTime", generalScript.firstTime);
        PlayerPrefs.SetInt("currentLevel", GeneralScript.currentLevel);
        PlayerPrefs.SetInt("selectableLevel", GeneralScript.selectableLevel);
    }

    /// <summary>
    /// Unity passes true when the app is paused and false when it resumes. Sounds switched off by
    /// the stop flags are stopped on both calls.
    /// </summary>
    void OnApplicationPause(bool stare)
    {
        if (buttonsManager.stopMusic == 1)
            GeneralScript.soundManagerRef.stopLoopSounds();
        if (buttonsManager.stopFx == 1)
        {
            GeneralScript.soundManagerRef.stopFxSounds();
            GeneralScript.soundManagerRef.stopEngineSounds();
        }
        // On resume, the pause menu opens unless the game is already paused or a countdown, hint,
        // audio interface or loading/result screen is showing, so play does not continue
        // unattended.
        if (!stare && !paused && !CountdownText.activeInHierarchy && hint == null
            && buttonsManager.audioInterface == null && !interfataDeschisa && !GeneralScript.hintIsActive)
        {
            paused = togglePause();
        }
    }

}

/*
 * Sets up the game at launch and stays alive across scene loads. It restores saved counters and
 * settings from PlayerPrefs, starts the menu music, places the title screen under the main camera
 * and asks the advertisement manager for a full-screen ad. LoadValues must run before startSound,
 * because startSound reads the restored stopMusic flag. Static fields give other scripts access to
 * level progress, the sound manager and the ad manager. Update switches ButtonsManager off while
 * adsStatus is true.
 */
using UnityEngine;


public class GeneralScript : MonoBehaviour {

    public int firstTime=1;
    public static int currentLevel = 1;
    public static int selectableLevel = 1;
    public static int totalLevels = 10;
    
    public string currentInterface ="TitleScreen";
	
	// Update counters
	public static int numberOfLevelRestart;
	public static int numberOfStartGame;
	
	[HideInInspector]
    public bool pausePress;
	public bool isPc;
    public static AdvertisementManager adsManager;
    private ButtonsManager buttonManager;

    public static bool hintIsActive;
    public static int reclamaRandom;
    public static SoundManager soundManagerRef;

    public static bool adsStatus;
    
    void Start () {
		DontDestroyOnLoad (this);
        soundManagerRef = GameObject.Find("GeneralScript").GetComponent<SoundManager>();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        buttonManager = gameObject.GetComponent<ButtonsManager>();
        
        GameObject.Find("Main Camera").transform.position = new Vector3(-2.268342f, 0.453996f, 1.232891f);
        GameObject.Find("Main Camera").transform.rotation = Quaternion.Euler( 12.93f, 0, 0.4361972f);

		
		LoadValues();
		startSound();
        //Instantiate Title Screen
        GameObject titleScreen = Instantiate(Resources.Load("TitleScreen")) as GameObject;
        titleScreen.transform.parent = GameObject.Find("Main Camera").transform;
        titleScreen.transform.localPosition = Vector3.zero;
        titleScreen.transform.localEulerAngles = Vector3.zero;
		
        adsManager = GameObject.Find("AdvertisementManager").GetComponent<AdvertisementManager>();
        adsManager.ShowFullScreenAdd(AdsSettings.bannerPreloader, 10f);
    }

    void Update()
    {
        // This runs every frame, so button input stays off for as long as adsStatus is true and
        // comes back on the first frame after it turns false.
        if (adsStatus)
        {
            buttonManager.enabled = false;
        }
        else
        {
            buttonManager.enabled = true;
        }
    }

	void startSound(){
        soundManagerRef.AddLoopSound("MenuSound", true, 1, true);
        // When the saved setting is 1, this stops the loop that was just added, so the player's
        // choice to mute music wins.
        if (buttonManager.stopMusic == 1)
        {
            soundManagerRef.stopLoopSounds();
        }
    }

    void LoadValues()
    {

		// Resetting to zero first means a missing key leaves the counter at 0.
		numberOfLevelRestart = 0;
		numberOfStartGame = 0;
		
		
        if (PlayerPrefs.HasKey("numberOfLevelRestart"))
        {
            numberOfLevelRestart = PlayerPrefs.GetInt("numberOfLevelRestart");
        }
        else
        {
            PlayerPrefs.GetInt("numberOfLevelRestart", numberOfLevelRestart);
        }
		
		if (PlayerPrefs.HasKey("numberOfStartGame"))
        {
            numberOfStartGame = PlayerPrefs.GetInt("numberOfStartGame");
        }
        else
        {
            PlayerPrefs.GetInt("numberOfStartGame", numberOfStartGame);
        }
		
		// The launch count goes up and is saved on every start. Counts below 10 get a leading
		// zero, so 7 sends "EnterGame:07" and 12 sends "EnterGame:12".
		numberOfStartGame ++;
		PlayerPrefs.SetInt("numberOfStartGame", numberOfStartGame);
		if (numberOfStartGame < 10){
            GA.API.Design.NewEvent("EnterGame:0" + numberOfStartGame); 
        }else{
			GA.API.Design.NewEvent("EnterGame:" + numberOfStartGame);
		}
		
		// The restart count is only read and reported here; it is never incremented.
		if (numberOfLevelRestart < 10){
            GA.API.Design.NewEvent("LevelRestart:0" + numberOfLevelRestart);
        }else{
			GA.API.Design.NewEvent("LevelRestart:" + numberOfLevelRestart);
		}
		
		
        // Each setting is read if its key exists. Otherwise the field's current default, such as
        // selectableLevel 1, is written so later launches find the key.
        if (PlayerPrefs.HasKey("selectableLevel"))
        {
            selectableLevel = PlayerPrefs.GetInt("selectableLevel");
        }
        else
        {
            PlayerPrefs.SetInt("selectableLevel", selectableLevel);
        }

        if (PlayerPrefs.HasKey("currentLevel"))
        {
            currentLevel = PlayerPrefs.GetInt("currentLevel");
           
        }
        else
        {
            PlayerPrefs.SetInt("currentLevel", currentLevel);
        }

        if (PlayerPrefs.HasKey("stopFx"))
        {
            buttonManager.stopFx = PlayerPrefs.GetInt("stopFx");
        }
        else
        {
            PlayerPrefs.SetInt("stopFx", buttonManager.stopFx);
        }

        if (PlayerPrefs.HasKey("stopMusic"))
        {
            buttonManager.stopMusic = PlayerPrefs.GetInt("stopMusic");
        }
        else
        {
            PlayerPrefs.SetInt("stopMusic", buttonManager.stopMusic);
        }


        if (PlayerPrefs.HasKey("FirstTime"))
        {
            firstTime = PlayerPrefs.GetInt("FirstTime");
        }
        else
        {
            PlayerPrefs.SetInt("FirstTime", firstTime);
        }
    }

    public static void setReclamaRandom()
    {

        // The integer overload of Random.Range excludes its upper bound, so the result is 2, 3 or
        // 4.
        reclamaRandom = Random.Range(2, 5);
        Debug.Log("RECLAMA RANDOM: " + reclamaRandom);
    }

    void OnDestroy()
    {
    }
}

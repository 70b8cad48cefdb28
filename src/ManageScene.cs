/*
 * Runs one level from a loading screen to its win or loss. Awake finds UI panels and scene objects
 * by name, Start hides most of them, and a timed loading screen leads to instruction pages and
 * then gameplay. During play the class switches the player between on foot, driving the car and
 * the sniper by turning objects, cameras and control sets on and off. Pause, resume, win and loss
 * each fade the screen out and in with the Fading component and only then change Time.timeScale.
 * currentScene (the build index) picks messages and behaviour, playerIsInside and sniperIsActive
 * pick which controls to hide or restore, and GameStatus lets only the first win or loss through.
 * Wood, stone and rope counts live in PlayerPrefs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Invector;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.AI;

public class ManageScene : MonoBehaviour
{
    /// <summary>
    /// UI references filled in Awake by searching under the "UIElementsCanvas" object; every later
    /// method assumes these are set.
    /// </summary>
    private GameObject LoadingPanel;                 
    private GameObject InstructionsPanel;      
    private GameObject PauseBtn;
    private GameObject ResumeMenu;
    private GameObject WinPanel;
    private GameObject GameOverPanel;
    private GameObject Fading;

    private GameObject MainPlayerControls;
    private GameObject MainPlayerCamera;
    private GameObject MainCamera;


    private GameObject TempleInside_Front;
    private GameObject UICanvas;
    private GameObject TempleOutside_Front;
    private GameObject Minimap;

    private GameObject PickUpBtn;
    private GameObject KnockOutBtn;

    private GameObject InGameTipsPanel;


    private GameObject ShootBtn;
    private GameObject LookCamera;
    
    public GameObject Map;
    public GameObject MainPlayer;

    Text Hints;
    /// <summary>
    /// Holds exactly 14 hints, filled in Start and picked at random by ShowHints.
    /// </summary>
    string[] HintsText = new string[14];
    GameManager GM;
    /// <summary>
    /// Becomes true only when the pause fade has finished, so Resume does nothing while the pause
    /// is still running.
    /// </summary>
    bool pauseBool;
    /// <summary>
    /// Win/loss latch: set by the first gameWin or gameOver call, which blocks any later one and
    /// stops map-reading progress in FixedUpdate.
    /// </summary>
    bool GameStatus;
    public GameObject SubtitleScreen;
    [HideInInspector]
    public bool missionComplete;

    private GameObject ExitPoint;

    public bool gameplayHasStarted;

    /// <summary>
    /// Index of the instruction page on screen; Play compares it with totalInstruction to decide
    /// whether to turn the page or start the level.
    /// </summary>
    int currentInstruction;
    int totalInstruction;
    int currentScene;
    GameObject PickUps;
    GameObject Enemies;
    GameObject BossCar;
    GameObject Tips;
    /// <summary>
    /// Static, so other scripts can read it without a reference; true only from GrappleKnockOut
    /// until 0.15 s into the KnockOut coroutine.
    /// </summary>
    public static bool GrappleAttack = false;
    /// <summary>
    /// Enemy set by the two-argument ShowKnockOutBtn; GrappleKnockOut needs it set first.
    /// </summary>
    GameObject AIEnemyToKill;

    //Inventory
   
    int Woods;
    /// <summary>
    /// Local copies of the PlayerPrefs counts, reloaded at the start of each crafting call and
    /// written back by UpdateInventoryItem.
    /// </summary>
    int Stones;
    int Ropes;
    
    GameObject Inventorypanel;
   
    GameObject WoodRaft;
    GameObject WoodCamp;
    public GameObject[] inventoryItems;

    Text InventoryWarningPanel;

    GameObject readMapBtn;
    Image mapProgress;
    [HideInInspector]
    public bool readingMap;


    GameObject Car;    
    GameObject Car_Camera;
    GameObject Car_Controls;
    GameObject Car_Manager;
    GameObject Car_Btn;
    GameObject CarEnterSource;
    /// <summary>
    /// Every MonoBehaviour on the car, captured once in Start; the car is locked or unlocked by
    /// enabling all of them or all but CarHandler and MapMarker.
    /// </summary>
    MonoBehaviour[] Car_Components;
    public bool playerIsInside;

    /// <summary>
    /// Only GetInside uses this field; the other fade coroutines declare a local variable of the
    /// same name.
    /// </summary>
    float fadeTime;

    GameObject PanelLock;
    /// <summary>
    /// Object last passed to the two-argument showPanelLock, so the one-argument overload can
    /// toggle it again.
    /// </summary>
    GameObject PanelLockSource;

    //Sniper view
    public GameObject sniperPlayer;
    GameObject sniperControls;
    public GameObject sniperCamera;
    GameObject switchPlayerBtn;
    public bool sniperIsActive;
    [HideInInspector]
    public GameObject zoomSlider;
    [HideInInspector]
    public int SliderValue = 0;
    /// <summary>
    /// Tracks whether the zoom slider is shown; pause and end-of-game call ShowZoomSlider and Zoom
    /// to turn it off when it is on.
    /// </summary>
    bool canZoom = false;


    Collider[] PedestriansAround;

    /// <summary>
    /// Car collider size saved on entering the car, because the collider is shrunk to zero while
    /// driving and restored on leaving.
    /// </summary>
    Vector3 BoxColliderSize = Vector3.zero;

    void Awake()
    {
        // Resets the time scale because pause and end-of-game leave it at 0, and Restart reloads
        // the scene without setting it back.
        Time.timeScale = 1;
        UICanvas = GameObject.Find("UIElementsCanvas");
        // FindChild returns null when a name is missing, so each lookup here throws on .gameObject
        // or GetComponent if the canvas lacks that child.
        LoadingPanel = UICanvas.transform.FindChild("LoadingPanel").gameObject;
        InstructionsPanel = UICanvas.transform.FindChild("InstructionsPanel").gameObject;
        PauseBtn = UICanvas.transform.FindChild("PauseBtn").gameObject;
        ResumeMenu = UICanvas.transform.FindChild("ResumeMenu").gameObject;
        WinPanel = UICanvas.transform.FindChild("WinPanel").gameObject;
        GameOverPanel = UICanvas.transform.FindChild("GameOverPanel").gameObject;
        Fading = GameObject.Find("Fade");
        MainPlayerControls = UICanvas.transform.FindChild("PlayerControls").gameObject;
        Minimap = UICanvas.transform.FindChild("MiniMap").gameObject;
        Inventorypanel = UICanvas.transform.FindChild("InventoryPanel").gameObject;
        Hints = LoadingPanel.transform.FindChild("Hints").GetComponent<Text>();
        PickUpBtn = UICanvas.transform.FindChild("PickUpBtn").gameObject;
        InventoryWarningPanel = Inventorypanel.transform.FindChild("InventoryWarningPanel").GetComponent<Text>();
        GM = UICanvas.transform.FindChild("GameManager").GetComponent<GameManager>();
        // Build index of the loaded scene; every per-level switch in this class compares against
        // it.
        currentScene = SceneManager.GetActiveScene().buildIndex;
        KnockOutBtn = MainPlayerControls.transform.FindChild("KnockOut").gameObject;
        InGameTipsPanel = UICanvas.transform.FindChild("InGameTipsPanel").gameObject;
        PanelLock = UICanvas.transform.FindChild("PanelLock").gameObject;
        WoodRaft = GameObject.Find("WoodRaft");
        WoodCamp = GameObject.Find("WoodCamp");
        readMapBtn = UICanvas.transform.FindChild("ReadMapBtn").gameObject;
        mapProgress = UICanvas.transform.FindChild("MapProgress").GetComponent<Image>();
        MainPlayerCamera = GameObject.Find("3rdPersonCamera");
        ExitPoint = GameObject.Find("ExitPoint");
        ShootBtn = MainPlayerControls.transform.FindChild("ShootBtn").gameObject;
        Enemies = GameObject.Find("Enemies");
        LookCamera = UICanvas.transform.FindChild("CameraMove").gameObject;
        // Hides the banner ad through the ad SDK's singleton.
        ConsoliAds.Instance.HideBanner();

        //for Sniper
        sniperControls = UICanvas.transform.FindChild("SniperControls").gameObject;
        sniperCamera = GameObject.Find("AS_ActionCamera");
        switchPlayerBtn = UICanvas.transform.FindChild("SwitchPlayerBtn").gameObject;
        zoomSlider = sniperControls.transform.FindChild("zoomSlider").gameObject;

        //if in car
        Car = GameObject.Find("ToonCar");
        Car_Manager = GameObject.Find("Car Manager");
        Car_Controls = UICanvas.transform.FindChild("CarControls").gameObject;
        Car_Camera = GameObject.Find("Car Camera");
        Car_Btn = UICanvas.transform.FindChild("Car Btn").gameObject;


     
        PickUps = GameObject.Find("PickUps");
        // These six scenes are also the only ones where StartLevelMission calls StartMission on
        // the boss car, so the two lists must match or BossCar is null there.
        if (currentScene == 2 || currentScene == 6 || currentScene == 7 || currentScene == 11 || currentScene == 14 || currentScene == 19)
        {
            BossCar = GameObject.Find("BossCar");
        }


    }

    private void Start()
    {
        // GameObject.Find only returns active objects, so this must run while the subtitle object
        // is still active; later code keeps the reference and reactivates it through SubtitleOn.
        SubtitleScreen = GameObject.Find("Subtitle");
        // A camp built earlier does not carry over into scenes 0 to 2, and a raft does not carry
        // over into scenes up to 7.
        if(currentScene <=2)
        {
            //For tutorial Scene and only level where we need to build hut
            PlayerPrefs.SetString("Camp", "0");
        }
        if(currentScene <=7)
        {
            PlayerPrefs.SetString("Raft", "0");
        }

        //Reset Instruction Value
        currentInstruction = 0;

        //FadeScreen
        Fading = GameObject.Find("Fade");

        //Pause Btn Deactivate
        PauseBtn.SetActive(false);


        //Loading Panel
        LoadingPanel.SetActive(true);

        //Instructions
        totalInstruction = InstructionsPanel.transform.FindChild("Text").GetComponent<InstructionText>().currentLevelTotalInstruction();
        InstructionsPanel.SetActive(false);

        //Inventory Items
        inventoryItems[0].transform.parent.gameObject.SetActive(false);

        //Resume panel
        ResumeMenu.SetActive(false);

        //WaitForSeconds
        StartCoroutine(WaitForLoading());

        //Pickup Btn
        PickUpBtn.SetActive(false);

        //Reading Map Button
        readMapBtn.SetActive(false);

        //Map Progress
        mapProgress.fillAmount = 0;
        mapProgress.enabled = false;

        //Set Exit Point inactive
        ExitPoint.SetActive(false);

        //Set Game Over Pane;
        GameOverPanel.SetActive(false);
        WinPanel.SetActive(false);

        //Pickups
        PickUps.SetActive(false);

        //Main player User Controls visibility
        MainPlayerControls.SetActive(false);

        //Enemy Release Control
        Enemies.SetActive(false);

        //Camera move btn raycast on/off
        LookCamera.GetComponent<Image>().raycastTarget = false;

        //For sniper funtions
        sniperPlayer.SetActive(false);
        sniperControls.SetActive(false);
        sniperCamera.SetActive(false);
        switchPlayerBtn.SetActive(false);
        zoomSlider.SetActive(false);


        //Inventory Text
        Inventorypanel.transform.FindChild("Items").FindChild("Wood").FindChild("Number").GetComponent<Text>().text = PlayerPrefs.GetInt("Wood").ToString();
        Inventorypanel.transform.FindChild("Items").FindChild("Stone").FindChild("Number").GetComponent<Text>().text = PlayerPrefs.GetInt("Stone").ToString();
        Inventorypanel.transform.FindChild("Items").FindChild("Rope").FindChild("Number").GetComponent<Text>().text = PlayerPrefs.GetInt("Rope").ToString();
        // Seeds the cached counts, though CreateInventoryItem reads them again before using them.
        Woods = PlayerPrefs.GetInt("Wood");
        Stones = PlayerPrefs.GetInt("Stone");
        Ropes = PlayerPrefs.GetInt("Rope");

        // Ten of these fourteen texts repeat or overlap; ShowHints can pick any of them.
        HintsText[0] = "Dont kill any pedestrian, It will cost you the level!";
            HintsText[1] = "You will have to park the car outside the farm area to.";
            HintsText[2] = "You'll need to find a Ladder to go to the top of the building.";
            HintsText[3] = "Find the ladder in the back of the building";
            HintsText[4] = "Target the head, it will give you perfect shot!";
            HintsText[5] = "If you miss your shot the enemy might detect you!";
            HintsText[6] = "Stay close attention to the instructions in the start!";
            HintsText[7] = "Instructions gives you the information about the target.";
            HintsText[8] = "Alan Has been an Elite Sniper but was on a vacation when the commissioner called him.";
            HintsText[9] = "Some areas are locked in the start!";
            HintsText[10] = "You'll have to park your car on the blob marked on the map to get out from the car";
            HintsText[11] = "Dont kill any pedestrians.";
            HintsText[12] = "Drivers on the road are careless, they will not stop for you if you come in front of them";
            HintsText[13] = "Alan's car have heating problem if you drive it for a long run.";
        
        


        //Set random Hint
        InvokeRepeating("ShowHints", 0.1f, 4.5f);

        //Unlock level
        PlayerPrefs.SetInt("UnlockLevel" + currentScene, 1);



        //Car controller
        Car_Components = Car.GetComponents<MonoBehaviour>();
        foreach (MonoBehaviour script in Car_Components)
        {
            if(script.GetType() != typeof(CarHandler) && script.GetType() != typeof(MapMarker))
            {
                script.enabled = false;
            }
        }
        Car.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
        Car_Camera.SetActive(false);
        Car_Manager.SetActive(false);
        Car_Controls.SetActive(false);
        Car_Btn.SetActive(false);


        // Set in Awake only in the boss-car levels.
        if (BossCar)
        {
            // BossCar is only found in the boss-car scenes, so the null check skips this
            // everywhere else.
            BossCar.SetActive(false);
        }
        // Refreshes the inventory numbers once per second instead of every frame.
        InvokeRepeating("CustomUpdate", 0.1f, 1f);
    }
    public void ReleaseEnemies(bool val)
    {
        // Once enabled, the enemies are detached from this parent, so a later
        // ReleaseEnemies(false) hides only the now-empty parent and not the enemies.
        Enemies.SetActive(val);
        if(val)
        {
            Enemies.transform.DetachChildren();
        }
    }
    public void EnterInTemple()
    {
        // Caches the player, temple target and main camera; GetOffTemple reuses this MainCamera,
        // so it assumes EnterInTemple ran first.
        MainPlayer = GameObject.FindGameObjectWithTag("Player");
        TempleInside_Front = GameObject.Find("Temple_Front");
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        StartCoroutine(FadeForTempleIn());
    }

    IEnumerator FadeForTempleIn()
    {
        // BeginFade returns the fade duration; the move happens half a second after the screen is
        // fully faded out, so the jump is hidden.
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime+.5f);
        // Player and camera are both placed at the same fixed point inside the temple, then the
        // player is turned to face the temple front.
        MainPlayer.transform.position = new Vector3(991.06f, 997.84f, 982.43f);
        MainCamera.transform.position = new Vector3(991.06f, 997.84f, 982.43f);
        MainPlayer.transform.LookAt(TempleInside_Front.transform.position);
        yield return new WaitForSeconds(1.5f);
       fadeTime =  Fading.GetComponent<Fading>().BeginFade(-1);
    }

    public void GetOffTemple()
    {
        MainPlayer = GameObject.FindGameObjectWithTag("Player");
        TempleOutside_Front = GameObject.Find("TempleOutside_Front");       
        StartCoroutine(FadeForTempleOut());
    }

    IEnumerator FadeForTempleOut()
    {
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime+.5f);
        // Same sequence as the entry fade but with the outside position and the outside temple
        // target.
        MainPlayer.transform.position = new Vector3(-123.48f, -0.36f, 50.23f);
        MainCamera.transform.position = new Vector3(-123.48f, -0.36f, 50.23f);
        MainPlayer.transform.LookAt(TempleOutside_Front.transform.position);
        yield return new WaitForSeconds(1.5f);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
    }

    IEnumerator WaitForLoading()
    {
        // The loading panel stays up for a fixed 24 s of scaled time before it fades to the first
        // instruction page.
        yield return new WaitForSeconds(24f);
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        LoadingPanel.SetActive(false);
        InstructionsPanel.SetActive(true);
        fadeTime=Fading.GetComponent<Fading>().BeginFade(-1);
        // Hides the subtitle object that Start found while it was still active.
        SubtitleScreen.SetActive(false);

    }

    public void Play()
    {
        // Also clears a pause state and restores time, so Play works as the button on any
        // instruction page.
        pauseBool = false;
        Time.timeScale = 1;
        // Example with totalInstruction = 3: at 0 and 1 the page advances; at 2, 2 + 1 >= 3 so the
        // level starts.
        if (currentInstruction+1>=totalInstruction) //for the last instruction we must play the game
        {
            StartCoroutine(instructionPlay());
        }
        else //call next instructions
        {
            StartCoroutine(nextInstruction());
        }
     
    }

    IEnumerator nextInstruction()
    {
        // The index is raised before the text component is disabled and re-enabled half a second
        // later.
        currentInstruction++;
        InstructionsPanel.transform.FindChild("Text").GetComponent<InstructionText>().enabled = false;
        yield return new WaitForSeconds(.5f);
        InstructionsPanel.transform.FindChild("Text").GetComponent<InstructionText>().enabled = true;
    }


    IEnumerator instructionPlay()
    {
        //get actual scene
        
       float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        // StartLevel runs while the screen is black, so the switch from instructions to gameplay
        // UI is never seen.
        yield return new WaitForSeconds(fadeTime);   
        StartLevel(currentScene);
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
    }

    public void ShowSniperBtn(bool val)
    {
        switchPlayerBtn.SetActive(val);
    }

    void StartLevel(int levelNum)
    {
        // The message switch reads currentScene; the argument is only passed along.
        ConstantInstructionMessage(levelNum);
        // From here on the level counts as in play; the knock-out and sniper buttons start hidden
        // until triggers show them.
        gameplayHasStarted = true;
        InstructionsPanel.SetActive(false);
        PauseBtn.SetActive(true);
        KnockOutBtn.SetActive(false);
        MainPlayerControls.SetActive(true);
        ShowSniperBtn(false);
        // The camera-look pad only receives touches during play; Start, SubtitleOn and entering
        // the car turn this off.
        LookCamera.GetComponent<Image>().raycastTarget = true;
    }

    public void StartLevelMission(int num)
    {
        // The argument is replaced by currentScene, so callers cannot choose the level.
        num = currentScene;
        switch (num)
        {
            case 1:
                Debug.Log("Started Level: " + num);
                break;

            case 2:
                BossCar.GetComponent<LevelItem_BossCar>().StartMission();
                break;

            case 3:
                Debug.Log("Started Level: " + num);
                break;
            case 6:
                BossCar.GetComponent<LevelItem_BossCar>().StartMission();
                break;

            case 7:
                BossCar.GetComponent<LevelItem_BossCar>().StartMission();
                break;

            case 11:
                BossCar.GetComponent<LevelItem_BossCar>().StartMission();
                break;

            case 14:
                BossCar.GetComponent<LevelItem_BossCar>().StartMission();
                break;

            case 19:
                BossCar.GetComponent<LevelItem_BossCar>().StartMission();
                break;

            default:
                Debug.Log("Default Detected");
                break;
        }
     }

    void ConstantInstructionMessage(int L_num)
    {
        string startMessage;
        // Scenes with no case here, or beyond 20, get the resources message.
        switch (currentScene)
        {
            case 1:
                 startMessage = "Get inside your car Parked in front of the door.!";
                break;
            case 2:
                startMessage = "Get to the sniping position and take out the sniper!";
                break;
            case 3:
                startMessage = "Get inside your car Parked on the road!";
                break;
            case 4:
                startMessage = "Take out the sniper at the position! ";
                break;
            case 5:
                startMessage = "Get inside the car to update the mission.";
                break;
            case 6:
                startMessage = "Get to the Sniper position and take out the Sniper!";
                break;
            case 7:
                startMessage = "Get to the position and wait for the second boss!! ";
                break;
            case 8:
                startMessage = "Get inside the car to update the mission!";
                break;
            case 9:
                startMessage = "Get back to the car to drive your way home!";
                break;
            case 10:
                startMessage = "Get inside your car Parked in front of the door.!";
                break;
            case 11:
                startMessage = "Get to the sniping position and take out the sniper!";
                break;
            case 12:
                startMessage = "Get to the car and Get mission updates!";
                break;
            case 13:
                startMessage = "Get to the car and Get the sniping location!";
                break;
            case 14:
                startMessage = "Get to the Sniper position and take out the Sniper!";
                break;
            case 15:
                startMessage = "Get inside the car!";
                break;
            case 16:
                startMessage = "Get back to the car to update the map!";
                break;
            case 17:
                startMessage = "Get to the car and Get mission updates!";
                break;
            case 18:
                startMessage = "Get to the sniping position and take out the sniper!";
                break;

            case 19:
                startMessage = "Get to the sniping position and take out the sniper!";
                break;

            case 20:
                startMessage = "Get to the car and Get mission updates!";
                break;
            default:
                startMessage = "Collect the resources";
                break;

        }

        // Every branch assigns startMessage, so it is always set before this call.
        GM.Instruction_2(startMessage);
    }

    /////////////////////////////attach To PAUSE BUTTON

    public void pause()
    {
        // Starts the pause sequence; nothing stops it from starting again if pressed during the
        // fade.
        StartCoroutine(PauseGame());
    }

    IEnumerator PauseGame()
    {
        // Shows an interstitial ad before the pause screen.
        ConsoliAds.Instance.ShowInterstitial(3);
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);

        PauseBtn.SetActive(false);
        ResumeMenu.SetActive(true);
        if (currentScene == 2)
        {
            readMapBtn.SetActive(false);
        }

        // Only one control set is hidden: car, then sniper, then on-foot, matching the same order
        // in resumeGame.
        if (playerIsInside)
        {
            Car_Controls.SetActive(false);
            Car_Btn.SetActive(false);
        }
        else if (sniperIsActive)
        {
            sniperControls.SetActive(false);
            sniperCamera.GetComponent<AS_ActionCamera>().PauseResumeTimeScale();
            // ShowZoomSlider flips canZoom back to false and hides the slider, and the gun's Zoom
            // is called with it.
            if(canZoom)
            {
                ShowZoomSlider();
                sniperPlayer.GetComponentInChildren<GunHanddle>().Zoom();
            }
        }
        else
        {
            MainPlayerControls.SetActive(false);
        }


        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
        pauseBool = true;
        // Time is stopped only after the last wait, because WaitForSeconds uses scaled time and
        // would never finish at a time scale of 0.
        Time.timeScale = 0;
       

    }

   
    ////////////////////Pause Control Buttons

    // Attach to Exit Btn in Pause
    public void MainMenu()
    {
        // Restores time before leaving, since the pause screen left it at 0.
        Time.timeScale = 1;
        SceneManager.LoadScene("Menu");
    }
    // Attach to Restart Btn in Pause
    public void Restart()
    {
        // Reloads the active scene by name; Awake in the new instance resets the time scale.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    // Attach to Continue Btn in Pause
    public void Resume()
    {
        // Time is restored before the coroutine starts so its scaled waits can finish.
        if (pauseBool==true)
        {
           
            Time.timeScale = 1;
            StartCoroutine(resumeGame());
        
        }
    }

    IEnumerator resumeGame()
    {
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        PauseBtn.SetActive(true);
        ResumeMenu.SetActive(false);
        if(playerIsInside)
        {
            // Restores the same control set that PauseGame hid, picked by the same mode flags.
            Car_Controls.SetActive(true);
            Car_Btn.SetActive(true);
        }
        else if(sniperIsActive)
        {
            sniperControls.SetActive(true);
            sniperCamera.GetComponent<AS_ActionCamera>().PauseResumeTimeScale();
        }
        else
        {
            MainPlayerControls.SetActive(true);
            // The on-foot controller's own time scale is set back to 1 when play resumes.
            MainPlayer.GetComponent<vTopDownController>().timeScale = 1f;
        }
        
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
        // Cleared only after the fade-in, so a second Resume press during the fade is ignored.
        pauseBool = false;
        
    }

    //Attach Skip
    public void SubtitleOn()
    {
        SubtitleScreen.SetActive(true);
        // The walk joystick is reset before its parent is hidden.
        MainPlayerControls.transform.FindChild("Joystick_Walk").GetComponent<TouchController>().ResetController();
        MainPlayerControls.SetActive(false);
        PauseBtn.SetActive(false);
        LookCamera.GetComponent<Image>().raycastTarget = false;
        Minimap.SetActive(false);


    }

    public void SubtitleOff()
    {
        // Brings back everything SubtitleOn hid, including the camera-look pad.
        SubtitleScreen.SetActive(false);
        MainPlayerControls.SetActive(true);
        PauseBtn.SetActive(true);
        LookCamera.GetComponent<Image>().raycastTarget = true;
        Minimap.SetActive(true);
    }



    void CustomUpdate()
    {
        // Runs once per second from Start; updates only while the inventory items' parent is
        // shown, and needs at least two entries in inventoryItems.
        if(inventoryItems[0].transform.parent.gameObject.activeInHierarchy == true)
        {

            inventoryItems[0].GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Wood").ToString();
            inventoryItems[1].GetComponentInChildren<Text>().text = PlayerPrefs.GetInt("Stone").ToString();
        }
    }

        /////////////////////////////////end pause menu////////////////////


        ////////////////////////////connect with win panel btn

        //Attach Next
        public void NextLevel()
    {
        // Loads the next scene by build index, so levels must be in build order; gameWin hides the
        // Next button from scene 20 on.
        Time.timeScale = 1;
        SceneManager.LoadScene(currentScene+1);


    }

    public void ShowExitPoint(bool val)
    {
        // Hiding the exit point shows no message; only enabling it sends an instruction.
        ExitPoint.SetActive(val);
        

        if(val)
        {
            if(currentScene == 1)
            {
                GM.Instruction_2("Go and Meet Antonio, Location is marked on the map!");
            }
            else if (currentScene == 2)
            {
                GM.Instruction_2("Get these packages back to Antonio!");
            }
            else if (currentScene == 3)
            {
                GM.Instruction_2("Take the ladder to the top of the building.!");
            }
            else if (currentScene == 4)
            {
                GM.Instruction_2("Run away from the dead body! ");
            }
            else if (currentScene == 5)
            {
                GM.Instruction_2("Use the Ladder to get to the sniping position.! ");
            }
            else if (currentScene == 7)
            {
                GM.Instruction_2("Find Antonio's car at the downtown construction site! ");
            }
            else if (currentScene == 9)
            {
                GM.Instruction_2("Get Inside the house and take some rest! ");
            }

            else if (currentScene == 12)
            {
                GM.Instruction_2("Use the ladder to get to the roof top! ");
            }

            else if (currentScene == 13)
            {
                GM.Instruction_2("Use the ladder to get to the sniping location! ");
            }

            else if (currentScene == 16)
            {
                GM.Instruction_2("Get inside the house and wait for the call! ");
            }


            else
            {
                // Any scene not listed above gets this generic message.
                GM.Instruction_2("Go to the Point Marked on the Map!");
            }
            

        }
    }

    public void gameWin()
    {

        // The first call of gameWin or gameOver sets GameStatus, and every later call of either is
        // ignored.
        if (!GameStatus)
        {
            // At scene 20 or above the panel shows Complete instead of Next, since NextLevel would
            // load the following build index.
            if(currentScene >= 20)
            {
                Debug.Log("Current Scene is " + currentScene);
                WinPanel.transform.FindChild("Next").gameObject.SetActive(false);
                WinPanel.transform.FindChild("Complete").gameObject.SetActive(true);
            }
            else
            {
                Debug.Log("Current Scene is " + currentScene);
                WinPanel.transform.FindChild("Next").gameObject.SetActive(true);
                WinPanel.transform.FindChild("Complete").gameObject.SetActive(false);
            }
            GM.Instruction_2("Objective Completed! ");
            ConsoliAds.Instance.ShowInterstitial(4);
            // GameStatus is set right after the coroutine is started, so the latch is already
            // closed during its 2 s delay.
            StartCoroutine(GameWinOrFail(true));
            GameStatus = true;
            
        }
           
      }


    public void ShowPickUps(bool val)
    {
        PickUps.SetActive(val);
    }

    public void showShootBtn(bool val)
    {
        ShootBtn.SetActive(val);
    }

    public void gameOver()
    {
        Debug.Log("Got in game status!");

        if (!GameStatus)
        {
            ConsoliAds.Instance.ShowInterstitial(5);
            // The loss sequence shares GameWinOrFail with the win, only the panel differs.
            StartCoroutine(GameWinOrFail(false));
            GameStatus = true;
        }
    }


    IEnumerator GameWinOrFail(bool win)
    {
        // Leaves 2 s of live play before the fade to the result panel.
        yield return new WaitForSeconds(2f);
        float fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        if (win)
        {
            WinPanel.SetActive(true);

        }
        else
        {
            GameOverPanel.SetActive(true);

        }

        MainPlayerControls.SetActive(false);
        if(playerIsInside)
        {
            Car_Controls.SetActive(false);
        }
        // Turns off sniper zoom and the sniper camera's own time control so the end screen shows
        // the normal view.
        if(sniperIsActive)
        {
            sniperControls.SetActive(false);
            if(canZoom)
            {
                ShowZoomSlider();
                sniperPlayer.GetComponentInChildren<GunHanddle>().Zoom();
            }
            sniperCamera.GetComponent<AS_ActionCamera>().PauseResumeTimeScale();
        }
        fadeTime = Fading.GetComponent<Fading>().BeginFade(-1);
        yield return new WaitForSeconds(fadeTime);
       
        // Time is frozen only after the final wait, for the same scaled-time reason as in
        // PauseGame.
        Time.timeScale = 0;
    }

    public void ShowPickupBtn(bool show)
    {
        // Unity's overloaded bool check makes this skip the call when this component or the button
        // has been destroyed, for example while a scene unloads.
        if(this && PickUpBtn )
        {
            if (show)
            {
                PickUpBtn.SetActive(true);
            }
            else
            {
                PickUpBtn.SetActive(false);
            }
        }
        

    }

    void ShowHints()
    {
        // Random.Range with int bounds excludes the upper bound, so any of the 14 indexes 0 to 13
        // can be chosen.
        Hints.text = " Hints: "+ HintsText[UnityEngine.Random.Range(0, HintsText.Length)];
    }



    public void ShowTipsPanel(bool show)
    {
        // Opening the tips panel hides the player controls, and closing it shows them again; the
        // walk joystick is reset in both cases.
        InGameTipsPanel.GetComponent<Animator>().SetBool("InventoryPanel",show);
        MainPlayerControls.SetActive(!show);
        MainPlayerControls.transform.FindChild("Joystick_Walk").GetComponent<TouchController>().ResetController();

    }

    public void ShowTipsPanel(bool show,string Tips)
    {
        InGameTipsPanel.GetComponent<Animator>().SetBool("InventoryPanel", show);
        // Same as the one-argument overload but also replaces the panel text first.
        InGameTipsPanel.GetComponentInChildren<Text>().text = Tips;
        MainPlayerControls.SetActive(!show);
        MainPlayerControls.transform.FindChild("Joystick_Walk").GetComponent<TouchController>().ResetController();
    }

    

    public void Sprint()
    {
        // Flips the controller's run-only flag, so each press toggles between running and normal
        // movement.
        MainPlayer.GetComponent<vTopDownController>().isRunOnly = !MainPlayer.GetComponent<vTopDownController>().isRunOnly;
    }

    public void ShowKnockOutBtn(bool show,GameObject EnemyAI)
    {
        // Records the enemy that GrappleKnockOut acts on; passing show = false still overwrites
        // it.
        KnockOutBtn.SetActive(show);
        AIEnemyToKill = EnemyAI;
    }

    public void ShowKnockOutBtn(bool show)
    {
        // Guards against a destroyed or unassigned button.
        if(KnockOutBtn)
        {
            KnockOutBtn.SetActive(show);
        }
        
    }

    public void GrappleKnockOut()
    {
        // Set before the player's grapple animation fires; KnockOut clears it 0.15 s later.
        GrappleAttack = true;
        Debug.Log("GrappleAttack set to" + GrappleAttack);
        AIEnemyToKill.GetComponent<v_AIController>().fieldOfView = 0f; //Freezes Enemy rotation
        MainPlayer.GetComponent<Animator>().SetTrigger("StealthGrapple");
        // Stops the enemy's navigation so it stays in place during the grapple.
        AIEnemyToKill.GetComponent<NavMeshAgent>().Stop();
        if(AIEnemyToKill.GetComponentInChildren<AIAgentView>())
        {
            Destroy(AIEnemyToKill.GetComponentInChildren<AIAgentView>().gameObject); //Unity Animation gets disturbed if this prefab is not destroyed
        }
        // Radius 0 stops the capsule from pushing the player during the animation; KnockOut sets
        // it to 0.25 after 3.65 s.
        AIEnemyToKill.GetComponent<CapsuleCollider>().radius = 0f;
        MainPlayer.transform.LookAt(AIEnemyToKill.transform);
        // Started by name, so the string must match the coroutine's name.
        StartCoroutine("KnockOut");
    }

    IEnumerator KnockOut()
    {
        // The knock-out trigger child and the damage component are removed after 0.15 s, so the
        // enemy can no longer deal damage or be grappled again.
        AIEnemyToKill.GetComponent<Animator>().SetBool("KnockOut", true);
        yield return new WaitForSeconds(.15f);
        if(AIEnemyToKill. transform.FindChild("KnockOutTrigger"))
        {
            Destroy(AIEnemyToKill.transform.FindChild("KnockOutTrigger").gameObject);
        }
        
        Destroy(AIEnemyToKill.GetComponentInChildren<vObjectDamage>());
        AIEnemyToKill.GetComponent<Animator>().SetBool("Grounded",false);
        GrappleAttack = false;
        yield return new WaitForSeconds(3.5f);
        AIEnemyToKill.GetComponent<CapsuleCollider>().radius = 0.25f;
    }



    public void CreateInventoryItem(string Item)
    {
        // Counts are reloaded from PlayerPrefs so pickups saved by other scripts are included
        // before checking costs.
        Woods = PlayerPrefs.GetInt("Wood");
        Stones = PlayerPrefs.GetInt("Stone");
        Ropes = PlayerPrefs.GetInt("Rope");

        switch(Item)
        {
            case "Raft":
                    // A raft costs 10 wood and 10 stone and is allowed only after scene 6 and only
                    // once per saved "Raft" flag; example: 12 wood and 10 stone leave 2 and 0.
                    if (Woods >= 10 && Stones >= 10)
                    {
                    if(currentScene <= 6)
                    {
                        InventoryWarningPanel.text = "Progress further in the story to create the raft!";
                    }
                    else
                    {
                        if (PlayerPrefs.GetString("Raft") == "1")
                        {
                            InventoryWarningPanel.text = "Raft has already been created";
                        }
                        else
                        {
                            InventoryWarningPanel.text = "Raft Created";
                            Woods -= 10;
                            Stones -= 10;
                            WoodRaft.SetActive(true);
                            PlayerPrefs.SetString("Raft", "1");
                            if(currentScene == 7)
                            {
                                // Calls gameWin by name after 10 s, only in scene 7.
                                Invoke("gameWin", 10);
                            }
                           
                            UpdateInventoryItem();
                            UpdateInventoryText();
                      }
                    
                    }
                   
                
                }
                    else
                    {
                        InventoryWarningPanel.text = "Collect some More Woods and stones!";
                    }
               
                break;

            case "Camp":
                // A camp costs 4 wood and 4 stone and has no already-built check, so it can be
                // built again while resources last.
                if (Woods >= 4 && Stones >= 4)
                {

                    InventoryWarningPanel.text = "Camp Created";
                    Woods -= 4;
                    Stones -= 4;
                    WoodCamp.SetActive(true);
                    PlayerPrefs.SetString("Camp", "1");
                    // Building the camp finishes scene 2 through a delayed gameWin.
                    if(currentScene == 2)
                    {
                        Invoke("gameWin", 10);
                    }
                  
                    // Saves the reduced counts first, then redraws the text from PlayerPrefs, so
                    // the order matters.
                    UpdateInventoryItem();
                    UpdateInventoryText();

                }
                else
                {
                    InventoryWarningPanel.text = "Collect some More Woods and stones!";
                }
                break;

            default:
                // Any item name other than "Raft" or "Camp" lands here.
                InventoryWarningPanel.text = "Collect some Missing Resources!";
                break;
        }
    }



    public void ShowInventoryPanel(bool show)
    {
        // Texts are refreshed from PlayerPrefs on both open and close; the warning is cleared only
        // when opening.
        UpdateInventoryText();
        Inventorypanel.GetComponent<Animator>().SetBool("InventoryPanel", show);
        if(show)
        {
            InventoryWarningPanel.text = " ";
        }
    }

    void UpdateInventoryItem()
    {
        PlayerPrefs.SetInt("Wood", Woods);
        PlayerPrefs.SetInt("Stone", Stones);
        // Ropes is written back unchanged, since no recipe here spends rope.
        PlayerPrefs.SetInt("Rope", Ropes);
    }

    void UpdateInventoryText()
    {
        Debug.Log("Woods Remaining: " + PlayerPrefs.GetInt("Wood") + "Stones Remaining" + PlayerPrefs.GetInt("Stone"));
        Inventorypanel.transform.FindChild("Items").FindChild("Wood").FindChild("Number").GetComponent<Text>().text = PlayerPrefs.GetInt("Wood").ToString();
        Inventorypanel.transform.FindChild("Items").FindChild("Stone").FindChild("Number").GetComponent<Text>().text = PlayerPrefs.GetInt("Stone").ToString();
        Inventorypanel.transform.FindChild("Items").FindChild("Rope").FindChild("Number").GetComponent<Text>().text = PlayerPrefs.GetInt("Rope").ToString();
    }

    private void FixedUpdate()
    {
        // FixedUpdate does not run while the time scale is 0, so map progress pauses during pause
        // and end screens.
        if(readingMap && GameStatus==false)
        {
            // In FixedUpdate, Time.deltaTime is the fixed step, so the fill grows 0.05 per second
            // and reaches full after 20 s of reading.
            mapProgress.fillAmount += 0.05f * Time.deltaTime;
            // Image.fillAmount is clamped to 0..1, so the sum stops at exactly 1 and this equality
            // is reached.
            if (mapProgress.fillAmount == 1)
            {
                Debug.Log("Map learned");
                gameWin();
                
            }
        }
    }

    public void ReadMap(bool value)
    {
        // Turns the map prop, the read-map animation, the progress bar and the reading flag on or
        // off together.
        Map.SetActive(value);
        MainPlayer.GetComponent<Animator>().SetBool("ReadMap", value);
        mapProgress.enabled = value;
        readingMap = value;

        if(value)
        {
            // Music follows the reading state through the AudioManager on this object.
            GetComponent<AudioManager>().ReadingMapMusic();
        }
        else
        {
            GetComponent<AudioManager>().NormalMusic();
        }
    }

    public void ShowCarDoor(bool value, GameObject source)
    {

        if(value )
        {
            
            source = CarEnterSource;
        }
        // Only the value argument affects the result: it shows or hides the car button.
        Car_Btn.SetActive(value);
    }

    public void EnterCar()
    {
        // The flag is flipped before the fade, so GetInside and any pause during the fade already
        // see the new state.
        playerIsInside = !playerIsInside;
        StartCoroutine(GetInside());
        

    }


    IEnumerator GetInside()
    {
        fadeTime = Fading.GetComponent<Fading>().BeginFade(1);
        yield return new WaitForSeconds(fadeTime);
        // The car button is hidden in both directions; triggers show it again when needed.
        Car_Btn.SetActive(false);
        if(playerIsInside)
        {
            MainPlayerControls.SetActive(false);
            LookCamera.GetComponent<Image>().raycastTarget = false;
            MainPlayer.SetActive(false);
            MainPlayerCamera.SetActive(false);
            // Entering enables every captured car script, including the two that stay enabled
            // while parked.
            foreach (MonoBehaviour script in Car_Components)
            {
                script.enabled = true;
            }
            Car.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            // The current size is saved before the collider is shrunk to zero; leaving restores
            // it.
            BoxColliderSize = Car.GetComponent<BoxCollider>().size;
            Car.GetComponent<BoxCollider>().size = Vector3.zero;
            Car_Manager.SetActive(true);
            Car_Camera.SetActive(true);
            Car_Controls.SetActive(true);
            Car.GetComponent<MapMarker>().isActive = false;
            // The minimap follows the car while driving and the player again after leaving.
            Minimap.GetComponent<MapCanvasController>().playerTransform = Car.transform;
            if (currentScene == 1 || currentScene == 8 || currentScene == 15 || currentScene == 20)
            {
                GM.Instruction_2("Reach the commissioners location marked on the map");
                // These scenes activate a map marker on an object named "ParkingTrigger", so that
                // object must exist in each of them.
                GameObject.Find("ParkingTrigger").GetComponent<MapMarker>().isActive = true;
            }
            else if (currentScene == 3 || currentScene == 5)
            {
                GM.Instruction_2("Reach the targets location marked on the map");
                GameObject.Find("ParkingTrigger").GetComponent<MapMarker>().isActive = true;
            }
            else if (currentScene == 9 || currentScene == 16)
            {
                GM.Instruction_2("Get back to home, location is marked on the map");
                GameObject.Find("ParkingTrigger").GetComponent<MapMarker>().isActive = true;
            }
            else if (currentScene == 10 || currentScene == 12 || currentScene == 17)
            {
                GM.Instruction_2("Reach the informers location marked on the map");
                GameObject.Find("ParkingTrigger").GetComponent<MapMarker>().isActive = true;
            }
            else if (currentScene == 13)
            {
                GM.Instruction_2("Reach the sniping location marked on the map");
                GameObject.Find("ParkingTrigger").GetComponent<MapMarker>().isActive = true;
            }
        }
        else
        {
            MainPlayerControls.SetActive(true);
            MainPlayer.SetActive(true);
            LookCamera.GetComponent<Image>().raycastTarget = true;
            Minimap.GetComponent<MapCanvasController>().playerTransform = MainPlayer.transform;
            // The player reappears 1 unit to the side of the car and 0.5 above it.
            MainPlayer.transform.position = Car.transform.position + new Vector3(1f, 0.5f, 0f);
            Car.GetComponent<BoxCollider>().size = BoxColliderSize;
            Car.GetComponent<MapMarker>().isActive = true;
            MainPlayerCamera.SetActive(true);
            foreach (MonoBehaviour script in Car_Components)
            {
                // Locks the car again with the same rule used in Start.
                if (script.GetType() != typeof(CarHandler) && script.GetType() != typeof(MapMarker))
                {
                    script.enabled = false;
                }
            }
            Car.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePosition;
            Car_Manager.SetActive(false);
            Car_Camera.SetActive(false);
            Car_Controls.SetActive(false);
            if (currentScene == 1)
            {
                GM.Instruction_2("Use the Ladder to reach to the top of the windmill Marked on the map!");
                GameObject.Find("SubtitleCOL").GetComponent<MapMarker>().isActive = true;
            }
            else if (currentScene == 9 || currentScene == 3 || currentScene == 5 || currentScene == 13 || currentScene == 16)
            {
                // These scenes move straight to the exit-point step after leaving the car.
                ShowExitPoint(true);
            }
            else if (currentScene == 8 || currentScene == 15)
            {
                GM.Instruction_2("The Commissioner is waiting inside the factory!");
                GameObject.Find("SubtitleCOL").GetComponent<MapMarker>().isActive = true;
            }
            else if (currentScene == 20)
            {
                GM.Instruction_2("The Commissioner is waiting in the farm!");
                GameObject.Find("SubtitleCOL").GetComponent<MapMarker>().isActive = true;
            }
            else if(currentScene == 10 || currentScene == 12 || currentScene == 17)
            {
                GameObject.Find("SubtitleCOL").GetComponent<MapMarker>().isActive = true;
                GM.Instruction_2("Use the Ladder to reach to the top of the tower!");
            }
            
        }

        // Fades back in without waiting, since nothing runs after it.
        Fading.GetComponent<Fading>().BeginFade(-1);
      }

    /// <summary>
    /// SHOWS CAR BUTTON
    /// </summary>
    public void showcarbtn(bool val)
    {
        // Shows or hides the car button without the fade or mode change that EnterCar does.
        Car_Btn.SetActive(val);
    }

    /// <summary>
    /// PANEL LOCK
    /// </summary>
    public void showPanelLock(bool value,GameObject source)
    {
        // Remembers the source so the one-argument overload can toggle it later; source must not
        // be null here.
        PanelLockSource = source;
        source.SetActive(value);
        if(PanelLock)
        {
            PanelLock.SetActive(value);
        }

        MainPlayerControls.SetActive(!value);
    }
    public void showPanelLock(bool value)
    {
        // Unlike the two-argument overload, this one does not check PanelLock for null.
        PanelLock.SetActive(value);
        MainPlayerControls.SetActive(!value);
        if(PanelLockSource)
        {
            PanelLockSource.SetActive(value);
        }
    }

    /// <summary>
    /// SWITCH TO SNIPER
    /// </summary>
    public void SwitchPlayer()
    {
        // Toggles between the main player and the sniper; each branch swaps player, camera and
        // control set as a group.
        sniperIsActive = !sniperIsActive;
        if (sniperIsActive)
        {
            // The sniper is placed 1 unit above the main player, and leaving puts the main player
            // back at the sniper's position.
            sniperPlayer.transform.position = MainPlayer.transform.position + new Vector3(0, 1,0);
            // The camera-look pad uses a sensitivity of 1 for the sniper and 3 on foot.
            LookCamera.GetComponent<TouchPad>().Xsensitivity = 1;
            
            MainPlayer.SetActive(false);
            MainPlayerCamera.SetActive(false);
            MainPlayerControls.SetActive(false);
            
            sniperPlayer.SetActive(true);
            sniperCamera.SetActive(true);
            sniperControls.SetActive(true);
            Minimap.GetComponent<MapCanvasController>().playerTransform = sniperPlayer.transform.FindChild("FPSmain");
            ShowSniperBtn(false);
            // Started by name; RELOAD reloads the sniper gun after 1 s.
            StartCoroutine("RELOAD");

            

            if (currentScene == 2)
            {
                GM.Instruction_2("Wait for the Thug to arrive.");
                // Checks the current clip name so the ambience is not restarted if it is already
                // playing.
                if (GetComponent<AudioSource>().clip.name != "Farm Ambience")
                {
                    GetComponent<AudioManager>().FarmMusic();
                }
            }
            else if (currentScene == 4)
            {
                GM.Instruction_2("Boss can be seen from the front window, Take him out.");
            }
            else if (currentScene == 6 || currentScene == 19)
            {
                GM.Instruction_2("Wait for the Boss!");
            }
            else if (currentScene == 11 || currentScene == 14)
            {
                GM.Instruction_2("Wait for the terrorist");
                if (GetComponent<AudioSource>().clip.name != "Action Ambience")
                {
                    GetComponent<AudioManager>().ActionMusic();
                }
            }
            else if(currentScene == 18)
            {
                GM.Instruction_2("Boss is sitting on the street bench, Take him out! ");
                if (GetComponent<AudioSource>().clip.name != "Action Ambience")
                {
                    GetComponent<AudioManager>().ActionMusic();
                }
            }


           
        }
        else
        {
            MainPlayer.transform.position= sniperPlayer.transform.position;
            LookCamera.GetComponent<TouchPad>().Xsensitivity = 3;
            Minimap.GetComponent<MapCanvasController>().playerTransform = MainPlayer.transform;
            MainPlayer.SetActive(true);
            MainPlayerCamera.SetActive(true);
            MainPlayerControls.SetActive(true);
            sniperPlayer.SetActive(false);
            sniperCamera.SetActive(false);
            sniperControls.SetActive(false);
            
        }
        
    }

    IEnumerator RELOAD()
    {
        yield return new WaitForSeconds(1);
        // Reload is called on the GunHanddle on the sniper player itself; the pause and
        // end-of-game code uses GetComponentInChildren instead.
        sniperPlayer.GetComponent<GunHanddle>().Reload();
    }

   public void ShowZoomSlider()
    {
       
        // Each call flips the zoom state and shows the slider to match, so calls must come in
        // pairs to return to the start.
        canZoom = !canZoom;
        zoomSlider.SetActive(canZoom);
    }

    /// <summary>
    /// FOR SNIPER ZOOM
    /// </summary>
    public void zoomValueChange(int Value)
    {
        // The argument is replaced by the slider's current value, truncated to an int.
        Value = (int)zoomSlider.GetComponent<Slider>().value;
        // Applies the difference as single steps; example: from 2 to 5 sends three +1 steps, and
        // from 5 back to 3 sends two -1 steps.
        if (Value > SliderValue)
        {
            for(int i = 0; i< Value - SliderValue; i++)
            {
                 sniperPlayer.GetComponent<FPSController>().zoomSlider(1);
            }
        }
        else
        {
            for (int i = 0; i < SliderValue - Value; i++)
            {
                 sniperPlayer.GetComponent<FPSController>().zoomSlider(-1);
            }
        }
        // Stores the applied value so the next change is measured from here.
        SliderValue = Value;
    }
    public void ShowSniperControls(bool val)
    {
        sniperControls.SetActive(val);
    }

    public void PanicFromGunFire()
    {

        // Collects every collider within 10 units of the main player, not only pedestrians.
        PedestriansAround = Physics.OverlapSphere(MainPlayer.transform.position, 10);
        foreach (Collider hit in PedestriansAround)
        {

            // PanicMode is called once for each collider that has an NPCPedestrian, so a
            // pedestrian with several colliders gets several calls.
            if (hit.gameObject.GetComponent<NPCPedestrian>())
            {
                hit.GetComponent<NPCPedestrian>().PanicMode();
            }



        }
    }
}

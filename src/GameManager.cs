/*
 * Runs the menus and gameplay of a five-wave shooter. GlobalSettingInfo holds static state that
 * outlives scene reloads: the chosen wave, the playing flag, mute, the sensor and the current menu
 * state. It also keeps the highest unlocked level in PlayerPrefs. GameManager reads that state in
 * Start and either shows the main menu or starts the selected wave at once. Update counts the
 * enemies left in the active wave, starts OneWaveClear when none remain and OnFailed when health
 * or ammo runs out. OnDisable and OnEnable are also called directly to switch gameplay input and
 * the radar, touch and camera scripts off and on around every menu.
 */
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;

/// <summary>
/// Static fields are not reset when Application.LoadLevel reloads the scene, so these values carry
/// the menu's choices into the freshly loaded game.
/// </summary>
public static class GlobalSettingInfo
{
    public enum SensorType
    {
        Swipe,
        Tilt,
        Both
    }


    /// <summary>
    /// GameManager.Update reads this state to decide what the Escape key does; the trailing numbers
    /// follow declaration order.
    /// </summary>
    public enum GameState
    {
        mainmenu,  //0
        levelselect, //1
        missionbriefing, //2
        quit, //3
        playing, //4
        pause  //5
    }




    public static bool pause;
    public static bool Pause
    {
        get { return pause; }
        set { pause = value; }
    }

    public static int level;
    public static int Level
    {
        get
        {
            // Highest unlocked level, saved in PlayerPrefs and defaulting to 1 on a fresh install.
            // Every read refreshes level from storage.
            level = PlayerPrefs.GetInt("SubmarineDefender", 1);
            return level;
        }
        set
        {
            // The setter updates the cached field and the saved value together; OneWaveClear is
            // the only caller in GameManager and only ever raises it.
            level = value;
            PlayerPrefs.SetInt("SubmarineDefender", value);
        }
    }
    /// <summary>
    /// Wave to start when the scene reloads with IsPlaying true; set by the level buttons and
    /// On_Replay, and 1 until one of them runs.
    /// </summary>
    public static int userWave = 1;
    public static int UserSelected
    {
        get {
            return userWave;
        }
        set {
            userWave = value;
        }
    }


    public static float points;
    public static float Points
    {
        get
        {
            return points;
        }
        set
        {
            points = value;
        }
    }
    public static float bonusPoints;
    public static bool muteMusic;
    public static bool muteSounds;

    public static float duration;

    public static bool replay;

    /// <summary>
    /// On_Start sets this to true before reloading and OnPressed_BackToMainMenuFromShop sets it to
    /// false; GameManager.Start branches on it to show the menu or go straight into a wave.
    /// </summary>
    public static bool isPlaying;
    public static bool IsPlaying
    {
        get { return isPlaying; }
        set { isPlaying = value; }
    }



    public static bool mute;
    public static bool Mute
    {
        get
        {
            return mute;
        }
        set
        {
            mute = value;
        }
    }

    /// <summary>
    /// Starts as Both; On_SelectTilt and On_SelectSwipe overwrite it.
    /// </summary>
    static SensorType sensorType = SensorType.Both;
    public static SensorType Sensor
    {
        get { return sensorType; }
        set { sensorType = value;  }
    }

    public static bool leadboltFlag;

    public static GameState gameState;

}


public class GameManager : MonoBehaviour {


    ///////// Game Play
    public GameObject[] Wave;
    public GameObject Player;
    /// <summary>
    /// Set by WaveCome; OneWaveClear and OnFailed subtract it from Time.time to get the wave's
    /// duration.
    /// </summary>
    float currentWaveStartTime;
    float waveClearedTime;
    float bonusPoints;

    public Texture healthbarHat;
    public Texture healthbarBG;

    bool waveCleared = false;

    /// <summary>
    /// Assigned in Awake, so with more than one GameManager the last one to wake wins.
    /// </summary>
    public static GameManager instance;

    /////////UI panels
    public GameObject m_MainMenuPanel;
    public GameObject m_ShopPanel;
    public GameObject m_ShopRect;
    public GameObject m_OnGamePanel;
    public GameObject m_ConfirmQuitPanel;
    public GameObject m_PausePanel;
    public GameObject[] m_QuitPanelObjects;
    public UILabel m_LabelAmmo;
    public UITexture m_ScreenImage;
    public GameObject m_LogoMark;
    public GameObject m_CompleteWavePanel;
    public GameObject m_FailedPanel;
    public GameObject m_NextPanel;
    public GameObject m_NextPanel2;
    public GameObject m_ReplayPanel;
    public GameObject m_StoryPanel;
    public GameObject m_Typist;
    public string m_MainMenuImageName = "mainmenuscreen";
    public string m_ShopPanelImagName = "shopscreen";
    bool m_TimePassed = false;



    //The first person controller from the VP FPS Engine package.
    private vp_FPPlayerEventHandler m_Player = null;

    //some flags for avoiding that a user presses other button.
    bool doingPlayButton = false;

    vp_SimpleInventory inventory;

    [HideInInspector]
    public bool mute;

    [HideInInspector]
    public bool pause;

    public string urlMore = "https://store.example/artist/sample-studio";

    public string urlRate = "";


    //The game is over?
    bool dead = false;


    public string InventroyName;


    /// <summary>
    /// Wave numbers are 1-based and index Wave[currentWave - 1]; once this passes 5, Update skips
    /// all enemy counting and win/lose checks.
    /// </summary>
    int currentWave = 1;


    /// <summary>
    /// True while no wave is running or its clear has already been handled. It starts true so that
    /// the zero enemy count on the menu is not read as a cleared wave.
    /// </summary>
    bool OnGoingCleard = true;



    public RadarSystem m_radar;
    public TouchController tc;
    public vp_FPCamera m_Camera;
    public vp_FPInput m_Inputer;
    public vp_SimpleCrosshair m_crosshair;

    bool m_removedTAScript = false;



    /// <summary>
    /// Records whether OnDisable or OnEnable ran last, so callers can skip a second OnDisable.
    /// </summary>
    bool m_PlayerIsDisabled = false;

    [HideInInspector]
    public bool m_PlayerIsDead;


    public UIButton m_SoundButton;
    public UIButton m_SoundButton2;


    public UIButton[] levels;

    public UILabel healthLabel;

    public UISprite briefTitle;
    public UISprite briefTitle2;

    public UILabel briefLabel2;

    /// <summary>
    /// Arms the out-of-ammo failure only after ammo has exceeded 500 once, so a player who starts
    /// with no ammo does not fail at once; for example, a 1000-round refill sets it.
    /// </summary>
    bool ammo;
    public int AmmoIncluded = 999;

    /// <summary>
    /// Scale of the screen against an 800x480 reference, computed in Start; for example, a 1600x960
    /// screen gives 2 and 2.
    /// </summary>
    [HideInInspector]
    public float fxscale = 1;
    [HideInInspector]
    public float fyscale = 1;


    public UILabel[] scoreLabels;
    public UILabel[] killLabels;
    public UILabel[] ammoLabels;
    public UILabel[] timeLabels;
    public UILabel[] levelLabels;

    /// <summary>
    /// totalEnemyCount is the peak number of enemies seen in the wave and enemiesCount the number
    /// left; the results show their difference as kills, so a peak of 4 with 1 left shows 3.
    /// </summary>
    int totalEnemyCount;
    int enemiesCount;

    float elapsedTime;


    public GameObject TipLabel;
    public UnityEngine.UI.Text canvasText;


    /// <summary>
    /// Besides Unity's own call when the component is disabled, this is called by hand to freeze
    /// gameplay behind menus. A direct call leaves this component running but turns off the radar,
    /// touch, camera and player input scripts.
    /// </summary>
    void OnDisable()
    {
        if (m_radar != null)
            m_radar.enabled = false;
        if (tc != null)
            tc.enabled = false;
        if (m_Camera != null)
            m_Camera.enabled = false;
        if (m_Inputer != null)
        {
            m_Inputer.AllowGameplayInput = false;
        }
        m_PlayerIsDisabled = true;
        // While this is true, Escape no longer pauses; it falls through to the state-based
        // branches in Update.
        otherStateFlag = true;
 
    }

    /// <summary>
    /// Reverse of OnDisable; WaitOnGame calls it once the menus have closed.
    /// </summary>
    void OnEnable()
    {
        if (m_radar != null)
            m_radar.enabled = true;
        if (tc != null)
            tc.enabled = true;
        if (m_Camera != null)
            m_Camera.enabled = true;
        if (m_Inputer != null)
        {
            m_Inputer.AllowGameplayInput = true;
        }
        m_PlayerIsDisabled = false;
        otherStateFlag = false;
 
    }



    /// <summary>
    /// Precondition: currentWave must lie between 1 and Wave.Length, or the array index throws.
    /// Activates that wave, restarts its timer and gives every hoMove enemy under it an enabled
    /// enemyHealthBar, adding one where missing.
    /// </summary>
    public void WaveCome(int currentWave)
    {
        Wave[currentWave-1].SetActive(true);
        currentWaveStartTime = Time.time;
        waveCleared = false;

        hoMove[] enemies = Wave[currentWave-1].GetComponentsInChildren<hoMove>();

        foreach (hoMove enemy in enemies)
        {
            GameObject go = enemy.gameObject;
            enemyHealthBar targetScript = go.GetComponent<enemyHealthBar>();
            if (targetScript == null)
            {
                go.AddComponent<enemyHealthBar>();
            }
            else
            {
                targetScript.enabled = true;
            }
        }

    }


    /// <summary>
    /// Runs once per cleared wave. It waits 1 s, freezes gameplay, shows the complete panel for 2
    /// s, waits 2 s more, then shows the next panel and fills both sets of result labels.
    /// </summary>
    IEnumerator OneWaveClear()
    {
        waveClearedTime = Time.time;

        elapsedTime = waveClearedTime - currentWaveStartTime;
        // The elapsed time is already computed, so only elapsedTime is used afterwards.
        waveClearedTime = 0;

        yield return new WaitForSeconds(1f);

        OnDisable();


        if (m_CompleteWavePanel != null)
        {        
            Open(m_CompleteWavePanel);            
            yield return new WaitForSeconds(2f);
            Close(m_CompleteWavePanel);
        }

        yield return new WaitForSeconds(2f);


        Open(m_LogoMark);

        Open(m_NextPanel);
        Close(m_OnGamePanel);

        int kills = totalEnemyCount - enemiesCount;


        for(int i=0;i<2;i++)
        {
            ammoLabels[i].text = "Ammo: " + m_Player.CurrentWeaponAmmoCount.Get();
            scoreLabels[i].text = "Score: " + ScoreManager.instance.currentPoints;
            killLabels[i].text = "Kills: " + kills;
            timeLabels[i].text = "Time: " + (int)elapsedTime + " s";
            levelLabels[i].text = "Level "+currentWave;
        }


               
        


        // For example, clearing wave 3 with Level 3 saves 4, but replaying wave 2 with Level 4
        // leaves the saved value unchanged.
        if (currentWave >= GlobalSettingInfo.Level)
        {
            GlobalSettingInfo.Level = currentWave + 1;
        }
    }


    public void OnAllWavesClear()
    {

    }


    /// <summary>
    /// Failure sequence: it waits, freezes input, shows the failed panel for 2 s, restores normal
    /// time scale, clears the damage flash and pauses the player. Then it shows the replay panel
    /// with results. The score is reset only after the labels read it, so they show the final
    /// score.
    /// </summary>
    public IEnumerator OnFailed()
    {
        m_PlayerIsDead = true; 

        elapsedTime = Time.time - currentWaveStartTime; 

        yield return new WaitForSeconds(1f);

        OnDisable();

        if (m_FailedPanel != null)
        {
            Open(m_FailedPanel);          
            yield return new WaitForSeconds(2f);
            Close(m_FailedPanel);            
        }

        yield return new WaitForSeconds(2f);

        vp_TimeUtility.TimeScale = 1;

        m_Player.HUDDamageFlash.Send(0f);
        m_Player.Pause.Set.Invoke(true);

        Open(m_ReplayPanel);
        Close(m_OnGamePanel);

        int kills = totalEnemyCount - enemiesCount;

        for (int i = 0; i < 2; i++)
        {
            ammoLabels[i].text = "Ammo: " + m_Player.CurrentWeaponAmmoCount.Get();
            scoreLabels[i].text = "Score: " + ScoreManager.instance.currentPoints;
            killLabels[i].text = "Kills: " + kills;
            timeLabels[i].text = "Time: " + (int)elapsedTime + " s";
            levelLabels[i].text = "Level " + currentWave;
        }

        Open(m_LogoMark);

        ScoreManager.instance.currentPoints = 0;
    }


    /// <summary>
    /// Player must already be assigned in the Inspector here, because the tag lookup in Start runs
    /// later than this.
    /// </summary>
    void Awake()
    {
        instance = this;

        m_Player = instance.Player.GetComponent<vp_FPPlayerEventHandler>();

       
    }


    void Start()
    {
        fxscale = Screen.width / 800f;
        fyscale = Screen.height / 480f;

        if (Player == null)
            Player = GameObject.FindGameObjectWithTag("Player");

        // Gameplay starts frozen; only the playing branch below, through WaitOnGame, turns it back
        // on.
        OnDisable();

        if (m_MainMenuPanel == null || m_OnGamePanel == null || m_ConfirmQuitPanel == null || m_ShopPanel == null || m_ShopRect == null)
            Debug.LogError("Do not assigned the UI panels in Inspector!");
    
        if(!GlobalSettingInfo.IsPlaying)
        {
            if (!m_MainMenuPanel.activeInHierarchy)
                m_MainMenuPanel.SetActive(true);
            m_ScreenImage.mainTexture = Resources.Load(m_MainMenuImageName, typeof(Texture)) as Texture;
            Open(m_LogoMark);
             m_Player.Pause.Set.Invoke(true);
            GlobalSettingInfo.gameState = GlobalSettingInfo.GameState.mainmenu;
        }
        else
        {
            // The assignment stores the chosen wave in the field and passes the same number to
            // WaveCome.
            WaveCome(currentWave = GlobalSettingInfo.UserSelected);
            OnGoingCleard = false;
            m_Player.AllowGameplayInput.Set.Invoke(true);
            m_Player.Pause.Set.Invoke(false);
            StartCoroutine(WaitOnGame(0.1f));

            Open(TipLabel);
            // Fades the tip from fully visible to invisible over 12 s. The finish callback is
            // bound to Eliminate by name, so renaming that method breaks the link without a
            // compile error.
            TipLabel.AddComponent<TweenAlpha>();
            TweenAlpha c = TipLabel.GetComponent<TweenAlpha>();            
            c.from = 1.0f;
            c.to = 0.0f;
            c.duration = 12.0f;
           
            EventDelegate del = new EventDelegate(this, "Eliminate");

            c.SetOnFinished(del);

        }

    }

    /// <summary>
    /// Each frame this syncs the ammo label, mute state and pause flag, handles keys, counts the
    /// enemies left and checks for a cleared or failed wave.
    /// </summary>
    void Update()
    {
        if (m_LabelAmmo)
            m_LabelAmmo.text = m_Player.CurrentWeaponAmmoCount.Get().ToString();

        if (m_Player.CurrentWeaponAmmoCount.Get() > 500)
            ammo = true;

        //The user click on SFX box to control the sound play or stop.
        mute = GlobalSettingInfo.Mute;
        // Applied every frame from the static flag, so both sound buttons and the volume follow it
        // whichever button changed it.
        if (mute)
        {
            m_SoundButton.SetState(UIButtonColor.State.Pressed, true);
            m_SoundButton2.SetState(UIButtonColor.State.Pressed, true);
            AudioListener.volume = 0;
        }
        else
        {
            m_SoundButton.SetState(UIButtonColor.State.Normal, true);
            m_SoundButton2.SetState(UIButtonColor.State.Normal, true);
            AudioListener.volume = 1;
        }



        pause = m_Player.Pause.Get();


        if (Input.GetKeyDown(KeyCode.K))
        {
            OnPressed_Pause();
        }

        Debug.Log(GlobalSettingInfo.gameState.ToString());

        // In play with gameplay enabled, Escape pauses. Pausing runs OnDisable, which sets
        // otherStateFlag, so a second Escape reaches the pause branch and resumes.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(GlobalSettingInfo.isPlaying && !otherStateFlag)
            {
                OnPressed_Pause();
            }
            else if(GlobalSettingInfo.gameState== GlobalSettingInfo.GameState.pause)
            {
                On_Resume();
            }
            else if(GlobalSettingInfo.gameState == GlobalSettingInfo.GameState.quit)
            {
                OnPressed_ConfirmNo();
            }
            else if(GlobalSettingInfo.gameState == GlobalSettingInfo.GameState.mainmenu)
            {
                OnPressed_Quit();
            }
            else if(GlobalSettingInfo.gameState == GlobalSettingInfo.GameState.levelselect)
            {
                OnPressed_BackToMainMenuFromShop();
            }
            else if(GlobalSettingInfo.gameState == GlobalSettingInfo.GameState.missionbriefing)
            {
                On_PlayToStory();
            }
        }
    


        if (pause || currentWave > 5)
            return;

        if (currentWave > 0)
        {
            int index = currentWave - 1;
            // By default GetComponentsInChildren skips inactive objects, so both destroyed and
            // deactivated enemies drop out of the count.
            enemiesCount = Wave[index].GetComponentsInChildren<hoMove>().Length;
            if (totalEnemyCount < enemiesCount)
                totalEnemyCount = enemiesCount;
        }

        //if the current wave is cleared.
        if (enemiesCount == 0 && currentWave > 0 && !OnGoingCleard)
        {
            waveCleared = true;

            print("Wave clear");
                        
            float health = Player.GetComponent<vp_FPPlayerEventHandler>().Health.Get();
            ScoreManager.instance.SendMessage("AddBonusPoints", health);

            StartCoroutine(OneWaveClear());

            OnGoingCleard = true;
        }



        //The player's health == 0 or the ammo == 0.
        //The game would be over.
        if ((m_Player.Health.Get() <= 0 && !dead )|| (m_Player.CurrentWeaponAmmoCount.Get() <= 0 && !dead && ammo))
        {
            // Nothing in this class clears dead; instance fields start fresh when On_Replay
            // reloads the scene.
            dead = true;
            ammo = false;
         
            StartCoroutine(OnFailed());
        }
    }

    

    /// <summary>
    /// Adds AmmoIncluded rounds to each of the two weapons, reusing the InventroyName field for
    /// both names.
    /// </summary>
    public void SupplyAmmo()
    {
        InventroyName = "3Machinegun";
        m_Player.AddAmmo.Try.Invoke(InventroyName, AmmoIncluded);

        InventroyName = "4Gatlinggun";
        m_Player.AddAmmo.Try.Invoke(InventroyName, AmmoIncluded);
    }

    public void replenishHealth()
    {
        m_Player.Health.Set.Invoke(100);
    }

    /// <summary>
    /// IsPlaying is still true here, so after the reload Start goes straight into the stored wave.
    /// </summary>
    public void On_Replay()
    {
        GlobalSettingInfo.UserSelected = currentWave;
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Each level button sets the local wave and the static choice, then shows that wave's
    /// briefing.
    /// </summary>
    public void On_Level1()
    {
        currentWave = 1;
        GlobalSettingInfo.UserSelected = 1;
        On_StoryToShop();
    }

    public void On_Level2()
    {
        currentWave = 2;
        GlobalSettingInfo.UserSelected = 2;
        On_StoryToShop();
    }

    public void On_Level3()
    {
        currentWave = 3;
        GlobalSettingInfo.UserSelected = 3;
        On_StoryToShop();
    }

    public void On_Level4()
    {
        currentWave = 4;
        GlobalSettingInfo.UserSelected = 4;
        On_StoryToShop();
    }

    public void On_Level5()
    {
        currentWave = 5;
        GlobalSettingInfo.UserSelected = 5;
        On_StoryToShop();
    }

    /// <summary>
    /// The reload makes Start see IsPlaying and begin the wave stored in UserSelected.
    /// </summary>
    public void On_Start()
    {
        GlobalSettingInfo.gameState = GlobalSettingInfo.GameState.playing;
        GlobalSettingInfo.IsPlaying = true;
        Application.LoadLevel(0);
    }

    public void On_Resume()
    {
        GlobalSettingInfo.gameState = GlobalSettingInfo.GameState.playing;
        m_Player.Pause.Set.Invoke(false);
        StartCoroutine(WaitOnGame(0.1f));
    }

    public void On_SelectTilt()
    {
        GlobalSettingInfo.Sensor = GlobalSettingInfo.SensorType.Tilt;
    }

    public void On_SelectSwipe()
    {
        GlobalSettingInfo.Sensor = GlobalSettingInfo.SensorType.Swipe;
    }
    
    /// <summary>
    /// Restores full health and 1000 Gatling rounds before starting currentWave, which On_Next has
    /// already moved on. Writing AmmoIncluded here also changes what later SupplyAmmo calls give.
    /// </summary>
    public void OnPressed_Next()
    {
        m_Player.Health.Set.Invoke(100);
        healthLabel.text = "100";

        string InventroyName = "4Gatlinggun";
        AmmoIncluded = 1000;
        m_Player.AddAmmo.Try.Invoke(InventroyName, AmmoIncluded);

        WaveCome(currentWave);
        OnGoingCleard = false;
        StartCoroutine(WaitOnGame(0.3f));

        if (m_Player.Pause.Get())
        {
            m_Player.Pause.Set.Invoke(false);            
        }
    }

    public void Eliminate()
    {
        Close(TipLabel);
    }

    public void OnPressed_GameStart()
    {
        WaveCome(currentWave);        
        OnGoingCleard = false;
        StartCoroutine(WaitOnGame(0.5f));
        
        m_Player.Pause.Set.Invoke(false);

    }
    bool otherStateFlag=false;

    /// <summary>
    /// The delay lets the pressed button finish before the menus close. Every panel field must be
    /// assigned, since Close calls SetActive without a null check.
    /// </summary>
    IEnumerator WaitOnGame(float t)
    {
        yield return new WaitForSeconds(t);
        m_ScreenImage.mainTexture = null;
        Close(m_LogoMark);
        Close(m_ShopPanel);
        Close(m_ShopRect);
        Close(m_PausePanel);        
        Close(m_NextPanel);
        Close(m_MainMenuPanel);
        Close(m_NextPanel2);       
        Close(m_Typist);
        Open(m_OnGamePanel);
        OnEnable();
       
    }

    public void OnPressed_Pause()
    {
        GlobalSettingInfo.gameState = GlobalSettingInfo.GameState.pause;

        m_Player.Pause.Set.Invoke(true);

        // The guard avoids running OnDisable twice when gameplay is already frozen.
        if (!m_PlayerIsDisabled)
            OnDisable();

        Close(m_OnGamePanel);
        Open(m_LogoMark);
        Open(m_PausePanel);
    }

    public void OnPressed_BackTo()
    {
    }



    /// <summary>
    /// Clearing IsPlaying means any later scene reload shows the main menu rather than a wave.
    /// </summary>
    public void OnPressed_BackToMainMenuFromShop()
    {
        GlobalSettingInfo.IsPlaying = false;
        GlobalSettingInfo.gameState = GlobalSettingInfo.GameState.mainmenu;
        Close(m_ShopPanel);
        Close(m_ShopRect);
        Close(m_PausePanel);
        Close(m_ReplayPanel);
        Close(m_Typist);
        OnDisable();
        Close(m_StoryPanel);
        Close(m_NextPanel);
        Close(m_NextPanel2);
        Close(m_OnGamePanel);

        m_Player.HUDDamageFlash.Send.Invoke(0f);

        Open(m_LogoMark);
        m_ScreenImage.mainTexture = Resources.Load(m_MainMenuImageName, typeof(Texture)) as Texture;
        m_MainMenuPanel.SetActive(true);

        if (!m_PlayerIsDisabled)
            OnDisable();
        
    }

    public void OnPressed_Buy()
    {
    }

    public void OnPressed_Replenish()
    {
    }

    /// <summary>
    /// Shows the shop screen and gives full health and 1000 Gatling rounds; the local ammoIncluded
    /// leaves the AmmoIncluded field as it was.
    /// </summary>
    public void OnPressed_Play()
    {
        Close(m_MainMenuPanel);

        Open(m_LogoMark);

        if (!m_PlayerIsDisabled)
            OnDisable();

        m_ScreenImage.mainTexture = Resources.Load(m_ShopPanelImagName, typeof(Texture)) as Texture;
        Open(m_ShopPanel);
        Open(m_ShopRect);

        m_Player.Health.Set.Invoke(100);
        healthLabel.text = "100";

        string InventroyName = "4Gatlinggun";

        int ammoIncluded = 1000;

        m_Player.AddAmmo.Try.Invoke(InventroyName, ammoIncluded);
    }

    public void OnPressed_Shop()
    {
    }

    /// <summary>
    /// Only flips and stores the static flag here; Update sets both sound buttons and the volume
    /// from it on the next frame.
    /// </summary>
    public void OnPressed_Sound()
    {
        //The user click on SFX box to control the sound play or stop.
        mute = GlobalSettingInfo.Mute;
        if (mute)
            mute = false;
        else
            mute = true;
        GlobalSettingInfo.Mute = mute;

        if (mute)
        {
            m_SoundButton.SetState(UIButtonColor.State.Pressed, true);
            AudioListener.volume = 0;
        }
        else
        {
            m_SoundButton.SetState(UIButtonColor.State.Normal, true);
            AudioListener.volume = 1;
        }
            
    }

    public void OnPressed_More()
    {
        Application.OpenURL(urlMore);
    }


    public void OnPressed_Rate()
    {
        Application.OpenURL(urlRate);
    }

    public void OnPressed_Quit()
    {
        GlobalSettingInfo.gameState = GlobalSettingInfo.GameState.quit;
        Close(m_MainMenuPanel);
        Open(m_ConfirmQuitPanel);
    }

    public void OnPressed_ConfirmYes()
    {
        Application.Quit();      
    }

    public void OnPressed_ConfirmNo()
    {
        GlobalSettingInfo.gameState = GlobalSettingInfo.GameState.mainmenu;
        Close(m_ConfirmQuitPanel);
        Open(m_MainMenuPanel);
    }

    /// <summary>
    /// Open and Close only toggle the object's active state; a null argument throws.
    /// </summary>
    void Open(GameObject windowPanel)
    {
        windowPanel.SetActive(true);
    }

    void Close(GameObject window)
    {
        window.SetActive(false);
    }

    /// <summary>
    /// After the delay this clears doingPlayButton and hides the given panel when one is passed.
    /// </summary>
    IEnumerator WaitAndInactive(float waitTime, GameObject windowPanel)
    {
        m_TimePassed = false;
        yield return new WaitForSeconds(waitTime);
        m_TimePassed = true;
        doingPlayButton = false;
        if (windowPanel != null)
            windowPanel.SetActive(false);
    }

    IEnumerator WaitAndInactive(float waitTime)
    {
        m_TimePassed = false;
        yield return new WaitForSeconds(waitTime);
        m_TimePassed = true;
    }

    IEnumerator Wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);  
    }

    XmlDocument root;

    public string resourcesFile;


    /// <summary>
    /// Sets up level select and disables the buttons above the highest unlocked level. Counting
    /// down from 5, it stops at the first unlocked one; for example, Level 3 disables buttons 5 and
    /// 4.
    /// </summary>
    public void On_PlayToStory()
    {
        GlobalSettingInfo.gameState = GlobalSettingInfo.GameState.levelselect;
        Close(m_MainMenuPanel);
        Close(m_ShopPanel);
        Close(m_NextPanel);
        Close(m_NextPanel2);
        
        Close(m_Typist);
        Open(m_StoryPanel);
          
        int availLevels = GlobalSettingInfo.Level;
        for(int i=5;i>0;i--)
        {
            if(availLevels<i)
            {
                levels[i-1].state = UIButtonColor.State.Disabled;
                levels[i-1].GetComponent<Collider>().enabled = false;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Entry i is the briefing for wave i + 1.
    /// </summary>
    string[] texts = {
        "Briefing\n\n One of our spotters has discovered the outline of an enemy fighter plane in the horizon.  Time to station your gun and get that plane in your crosshairs before it takes you out!..",

        "Briefing\n\n Mission control has confirmed that there are another 2 aircraft on their way here.  I hope you are getting the hang of this because you are the only gun on board, steady your hand. Good luck.",

        "Briefing\n\n This is not over yet private, the Nazi savages are well prepared, there is another four on the way.  Make sure you take them all out, we can not withstand much more incoming fire.",

        "Briefing\n\n There is a whole team of fighter aircraft on their way here now.  Indications show that there could be up to 6 of them in total.  Do not let your heartbeat effect your aim, we are all scared here.  You need to be the calm one!!",

        "Briefing\n\n It looks like this is the end soldier, we have walked right in to the lion ’s den. 10 enemy aircraft incoming!!  Just kill as much of them as you can son, see you in the next life."


    };

    /// <summary>
    /// Shows the briefing for currentWave; any wave outside 1 to 5 gets the first briefing.
    /// </summary>
    public void On_StoryToShop()
    {
        GlobalSettingInfo.gameState = GlobalSettingInfo.GameState.missionbriefing;
        Close(m_StoryPanel);
        Open(m_ShopPanel);
        Open(m_Typist);

        switch (currentWave)
        {
            case 1:
                m_Typist.GetComponent<UILabel>().text = texts[0];
                briefTitle.spriteName = "Level1";
                break;
            case 2:
                m_Typist.GetComponent<UILabel>().text = texts[1];
                briefTitle.spriteName = "Level2";
                break;
            case 3:
                m_Typist.GetComponent<UILabel>().text = texts[2];
                briefTitle.spriteName = "Level3";
                break;
            case 4:
                m_Typist.GetComponent<UILabel>().text = texts[3];
                briefTitle.spriteName = "Level4";
                break;
            case 5:
                m_Typist.GetComponent<UILabel>().text = texts[4];
                briefTitle.spriteName = "Level5";
                break;
            default: 
                m_Typist.GetComponent<UILabel>().text = texts[0];
                briefTitle.spriteName = "Level1";
                break;
        }
    }


    /// <summary>
    /// Past the fifth wave this returns with the panels unchanged; currentWave is then above 5, so
    /// Update stops checking for win or loss.
    /// </summary>
    public void On_Next()
    {
        currentWave++;

        if (currentWave > 5)
        {
            return;            
        }
        else
        {
            Close(m_NextPanel);
            Open(m_NextPanel2);
            Open(m_Typist);

            switch (currentWave)
            {
                case 1:
                    briefLabel2.text = texts[0];
                    briefTitle2.spriteName = "Level1";
                    break;
                case 2:
                    briefLabel2.text = texts[1];
                    briefTitle2.spriteName = "Level2";
                    break;
                case 3:
                    briefLabel2.text = texts[2];
                    briefTitle2.spriteName = "Level3";
                    break;
                case 4:
                    briefLabel2.text = texts[3];
                    briefTitle2.spriteName = "Level4";
                    break;
                case 5:
                    briefLabel2.text = texts[4];
                    briefTitle2.spriteName = "Level5";
                    break;
                default:
                    briefLabel2.text = texts[0];
                    briefTitle2.spriteName = "Level1";
                    break;
            }
        }
    }




    /// <summary>
    /// Opens a fixed privacy policy page in the system browser.
    /// </summary>
    public void PrivacyPolicy()
    {
        Application.OpenURL("http://www.sample-studio.example/privacy-policy.php");
    }
}

/*
 * Runs one level scene: it fires ragdolls from a cannon, tracks the score, handles pause and level
 * buttons, and applies the saved sound, music and graphics settings. Awake collects every SFX
 * audio source and the menu music, and Start then pushes the stored PlayerPrefs values into the
 * sliders, audio and renderer. Each frame, Update finds the active cannon script by whoisplayer,
 * mirrors its angle and force into the explosion and force bar, spawns a ragdoll on a click, and
 * computes the end-of-level bonus once targettouchflag becomes true. FixedUpdate pushes the newest
 * ragdoll, and the button handlers add BonusScore and save it under a per-level PlayerPrefs key.
 */
using UnityEngine;

public class MainScript : MonoBehaviour
{
    /// <summary>
    /// Camera component of MainCamera, cached in Awake; GraphicQualityInitialise sets its rendering
    /// path.
    /// </summary>
    Camera MC;

    /// <summary>
    /// Background tint used with the glow effect on; the Fastest preset uses the lighter GlowOff
    /// colour, because that preset turns the glow off.
    /// </summary>
    private Color BackGroundImageColorGlowOn = new Color(0.403F, 0.403F, 0.403F);
    private Color BackGroundImageColorGlowOff = new Color(0.588F, 0.588F, 0.588F);
    /// <summary>
    /// Replaced in Update by the cannon component found for the current whoisplayer; every aim,
    /// force and spawn-position read goes through it.
    /// </summary>
    public Pushka_script PushkaScript;
    public bool shootflag;
    public int ragdollcount = 0;
    public GameObject ragdollprefab;
    public GameObject instanceRagdoll;
    /// <summary>
    /// Holds the spawned ragdolls in firing order; Update and Sdvig keep the newest 14 alive and
    /// destroy the oldest.
    /// </summary>
    public GameObject[] RagdollArray = new GameObject[15];
    /// <summary>
    /// Chooses which of the four cannon objects Update searches for (1 to 4); any other value
    /// leaves PushkaScript as assigned.
    /// </summary>
    public int whoisplayer = 1;
    /// <summary>
    /// Each findscrN flag makes its FindPushkaScriptN run only once, so GameObject.Find is not
    /// repeated every frame.
    /// </summary>
    public bool findscr1;
    public bool findscr2;
    public bool findscr3;
    public bool findscr4;
    private Quaternion Ragdoll_rotation;
    /// <summary>
    /// This class only reads it; once true, Escape no longer pauses and the bonus summary in Update
    /// is built.
    /// </summary>
    public bool targettouchflag = false;
    public Transform shoot_explosion;
    public Transform DollCountText;
    public Transform StraightBar;
    public Transform ScoreText;
    public Transform RepeatButton;
    public Transform NextLevelButton;
    public Transform MainMenuFromLeveltoLevelButton;
    public Transform DummyLaunched;
    public Transform RestartButtonPressed;
    public Transform YouTime;
    public Transform Bonus;
    public Transform ResumeButton;

    /// <summary>
    /// Starts at 10000; Update adjusts it once at level end, and the level buttons add it to
    /// Global.TotalScore.
    /// </summary>
    private int BonusScore = 10000;
    private float pushkarotation;
    /// <summary>
    /// Counts shots fired before the target is touched; each one costs 500 bonus points.
    /// </summary>
    private int alldollsinlevel;
    /// <summary>
    /// Scene index set by OnLevelWasLoaded; it selects the PlayerPrefs score key, the par time and
    /// the scene to load next.
    /// </summary>
    private int levelis;
    /// <summary>
    /// Cleared after the bonus summary is written, so the summary is computed on one frame only.
    /// </summary>
    private bool printflag = true;
    /// <summary>
    /// While true, clicks fire nothing and the force bar stops updating; it is set by pause and
    /// button presses and cleared by resume, restart and next level.
    /// </summary>
    public bool shootoff;

    private int YouTimePlaySeconds;
    private int YouTimePlayMinutes;
    private float CompareTimeYou;
    private float CompareTimeAce;

    public Transform MainCamera;
    public Light Sun;
    public Light PointLight;
    public Material BackGroundImage;
    public UIPanelManager UI_Panel_Manager;

    public AudioSource Gun_001;
    public AudioSource Gun_002;
    public AudioSource Gun_003;

    private GameObject Menu_MUsic;
    private AudioSource Menu_MusicAS;
    public Transform MusicSlider;
    public Transform SoundSlider;

    private float RandomSound;
    private GameObject[] soundGO;
    /// <summary>
    /// Every AudioSource on objects tagged SFX; the sound slider sets all of their volumes at once.
    /// </summary>
    private AudioSource[] aSources;
    private int valueComponents;

    public bool FirstShoot;

    /// <summary>
    /// Must run before Start, because the slider setup in Start reads aSources and Menu_MusicAS.
    /// </summary>
    void Awake()
    {
        valueComponents = 0;
        // First pass only counts the sources, so the array can be allocated at its exact size.
        soundGO = GameObject.FindGameObjectsWithTag("SFX");

        foreach (GameObject go in soundGO)
        {
            var Components = go.GetComponents<AudioSource>();
            valueComponents += Components.Length;
        }

        aSources = new AudioSource[valueComponents];

        // Counter reused as the write index for the second pass, which fills the array in the same
        // object order.
        valueComponents = 0;

        foreach (GameObject go in soundGO)
        {
            var Components = go.GetComponents<AudioSource>();

            for (int SFXvalue = 0; SFXvalue < Components.Length; SFXvalue++)
            {
                aSources[valueComponents] = Components[SFXvalue];

                valueComponents++;
            }
        }
        Menu_MUsic = GameObject.Find("Menu_Music");
        Menu_MusicAS = GameObject.Find("Menu_Music").GetComponent<AudioSource>();
        MC = MainCamera.GetComponent<Camera>();
    }

    /// <summary>
    /// Applies the preset name stored under the Player key; a name that matches none of the six
    /// leaves quality, lights and glow unchanged.
    /// </summary>
    void GraphicQualityInitialise()
    {
        // Fastest is the only preset that turns the glow off; it raises both light intensities and
        // uses the lighter background to make up for it.
        if (PlayerPrefs.GetString("Player") == "Fastest")
        {
            QualitySettings.currentLevel = QualityLevel.Fastest;
            MC.camera.renderingPath = RenderingPath.VertexLit;
            MainCamera.GetComponent<GlowEffect>().enabled = false;
            BackGroundImage.color = BackGroundImageColorGlowOff;
            print("Fastest");

            PointLight.intensity = 2F;
            Sun.intensity = 0.9009589F;

            // A stored Vsync of 0 turns vertical sync on (one vSync per frame); any other value
            // turns it off. Every preset repeats this rule.
            if (PlayerPrefs.GetInt("Vsync") == 0)
                QualitySettings.vSyncCount = 1;
            else QualitySettings.vSyncCount = 0;
        }

        if (PlayerPrefs.GetString("Player") == "Fast")
        {
            QualitySettings.currentLevel = QualityLevel.Fast;
            MC.camera.renderingPath = RenderingPath.VertexLit;
            MainCamera.GetComponent<GlowEffect>().enabled = true;
            BackGroundImage.color = BackGroundImageColorGlowOn;

            PointLight.intensity = 1.713048F;
            Sun.intensity = 0.5744292F;

            if (PlayerPrefs.GetInt("Vsync") == 0)
                QualitySettings.vSyncCount = 1;
            else QualitySettings.vSyncCount = 0;
        }

        // Simple uses forward rendering, the two faster presets use vertex-lit, and the higher
        // three use deferred lighting.
        if (PlayerPrefs.GetString("Player") == "Simple")
        {
            QualitySettings.currentLevel = QualityLevel.Simple;
            MC.camera.renderingPath = RenderingPath.Forward;

            if (PlayerPrefs.GetInt("Vsync") == 0)
                QualitySettings.vSyncCount = 1;
            else QualitySettings.vSyncCount = 0;

            MainCamera.GetComponent<GlowEffect>().enabled = true;
            BackGroundImage.color = BackGroundImageColorGlowOn;

            PointLight.intensity = 1.713048F;
            Sun.intensity = 0.5744292F;
        }

        if (PlayerPrefs.GetString("Player") == "Good")
        {
            QualitySettings.currentLevel = QualityLevel.Good;
            MC.camera.renderingPath = RenderingPath.DeferredLighting;

            if (PlayerPrefs.GetInt("Vsync") == 0)
                QualitySettings.vSyncCount = 1;
            else QualitySettings.vSyncCount = 0;

            MainCamera.GetComponent<GlowEffect>().enabled = true;
            BackGroundImage.color = BackGroundImageColorGlowOn;

            PointLight.intensity = 1.713048F;
            Sun.intensity = 0.5744292F;
        }

        if (PlayerPrefs.GetString("Player") == "Beautiful")
        {
            QualitySettings.currentLevel = QualityLevel.Beautiful;
            MC.camera.renderingPath = RenderingPath.DeferredLighting;

            if (PlayerPrefs.GetInt("Vsync") == 0)
                QualitySettings.vSyncCount = 1;
            else QualitySettings.vSyncCount = 0;

            MainCamera.GetComponent<GlowEffect>().enabled = true;
            BackGroundImage.color = BackGroundImageColorGlowOn;

            PointLight.intensity = 1.713048F;
            Sun.intensity = 0.5744292F;
        }

        if (PlayerPrefs.GetString("Player") == "Fantastic")
        {
            QualitySettings.currentLevel = QualityLevel.Fantastic;
            MC.camera.renderingPath = RenderingPath.DeferredLighting;

            if (PlayerPrefs.GetInt("Vsync") == 0)
                QualitySettings.vSyncCount = 1;
            else QualitySettings.vSyncCount = 0;

            MainCamera.GetComponent<GlowEffect>().enabled = true;
            BackGroundImage.color = BackGroundImageColorGlowOn;

            PointLight.intensity = 1.713048F;
            Sun.intensity = 0.5744292F;
        }
    }

    /// <summary>
    /// PlayerPrefs.GetFloat returns 0 for a key never saved, so on first run the slider and every
    /// SFX source start at 0.
    /// </summary>
    void SoundSliderInitialise()
    {
        SoundSlider.GetComponent<UISlider>().Value = PlayerPrefs.GetFloat("SoundVolume");

        for (int i = 0; i < aSources.Length; i++)
            aSources[i].volume = SoundSlider.GetComponent<UISlider>().Value;
    }

    /// <summary>
    /// Applies the current slider value to all SFX sources and stores it so the next
    /// SoundSliderInitialise restores it.
    /// </summary>
    void SoundSliderMethod()
    {
        for (int i = 0; i < aSources.Length; i++)
            aSources[i].volume = SoundSlider.GetComponent<UISlider>().Value;

        PlayerPrefs.SetFloat("SoundVolume", SoundSlider.GetComponent<UISlider>().Value);
    }

    void MusicSliderInitialise()
    {
        MusicSlider.GetComponent<UISlider>().Value = PlayerPrefs.GetFloat("MusicVolume");

        Menu_MusicAS.volume = MusicSlider.GetComponent<UISlider>().Value;
    }

    /// <summary>
    /// Same pattern for the single menu music source under the MusicVolume key.
    /// </summary>
    void MusicSliderMethod()
    {
        Menu_MusicAS.volume = MusicSlider.GetComponent<UISlider>().Value;
        PlayerPrefs.SetFloat("MusicVolume", MusicSlider.GetComponent<UISlider>().Value);
    }

    /// <summary>
    /// Installed on the level buttons each frame; pressing any of them sets shootoff, so the click
    /// is not taken as a shot while it stays set.
    /// </summary>
    void MyDelegate(ref POINTER_INFO ptr)
    {
        if (ptr.evt == POINTER_INFO.INPUT_EVENT.PRESS) shootoff = true;
    }

    void Start()
    {
        SoundSliderInitialise();
        MusicSliderInitialise();
        GraphicQualityInitialise();
    }

    /// <summary>
    /// Scene N from 2 to 30 loads the total saved when scene N-1 was finished, e.g. scene 5 reads
    /// ScoreInLevel_004; scene 1 leaves Global.TotalScore as it is.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        levelis = level;

        if (levelis == 2)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_001");

        if (levelis == 3)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_002");

        if (levelis == 4)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_003");

        if (levelis == 5)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_004");

        if (levelis == 6)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_005");

        if (levelis == 7)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_006");

        if (levelis == 8)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_007");

        if (levelis == 9)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_008");

        if (levelis == 10)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_009");

        if (levelis == 11)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_010");

        if (levelis == 12)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_011");

        if (levelis == 13)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_012");

        if (levelis == 14)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_013");

        if (levelis == 15)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_014");

        if (levelis == 16)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_015");

        if (levelis == 17)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_016");

        if (levelis == 18)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_017");

        if (levelis == 19)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_018");

        if (levelis == 20)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_019");

        if (levelis == 21)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_020");

        if (levelis == 22)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_021");

        if (levelis == 23)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_022");

        if (levelis == 24)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_023");

        if (levelis == 25)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_024");

        if (levelis == 26)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_025");

        if (levelis == 27)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_026");

        if (levelis == 28)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_027");

        if (levelis == 29)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_028");

        if (levelis == 30)
            Global.TotalScore = PlayerPrefs.GetInt("ScoreInLevel_029");

        // Raises the unlocked-level mark to this scene if it is higher; the mark never decreases
        // here.
        if (PlayerPrefs.GetInt("Levelavalable") < levelis)
            PlayerPrefs.SetInt("Levelavalable", levelis);
    }

    /// <summary>
    /// Finishes the level and returns to scene 0: it adds the bonus, saves the total under this
    /// level's key and unlocks the next level. E.g. total 20000 plus bonus 11000 on level 3 saves
    /// 31000 under ScoreInLevel_003, which scene 4 then reads.
    /// </summary>
    void MainMenuFromLevelToLevel()
    {
        Global.TotalScore += BonusScore;

        if (levelis == 1)
            PlayerPrefs.SetInt("ScoreInLevel_001", Global.TotalScore);

        if (levelis == 2)
            PlayerPrefs.SetInt("ScoreInLevel_002", Global.TotalScore);

        if (levelis == 3)
            PlayerPrefs.SetInt("ScoreInLevel_003", Global.TotalScore);

        if (levelis == 4)
            PlayerPrefs.SetInt("ScoreInLevel_004", Global.TotalScore);

        if (levelis == 5)
            PlayerPrefs.SetInt("ScoreInLevel_005", Global.TotalScore);

        if (levelis == 6)
            PlayerPrefs.SetInt("ScoreInLevel_006", Global.TotalScore);

        if (levelis == 7)
            PlayerPrefs.SetInt("ScoreInLevel_007", Global.TotalScore);

        if (levelis == 8)
            PlayerPrefs.SetInt("ScoreInLevel_008", Global.TotalScore);

        if (levelis == 9)
            PlayerPrefs.SetInt("ScoreInLevel_009", Global.TotalScore);

        if (levelis == 10)
            PlayerPrefs.SetInt("ScoreInLevel_010", Global.TotalScore);

        if (levelis == 11)
            PlayerPrefs.SetInt("ScoreInLevel_011", Global.TotalScore);

        if (levelis == 12)
            PlayerPrefs.SetInt("ScoreInLevel_012", Global.TotalScore);

        if (levelis == 13)
            PlayerPrefs.SetInt("ScoreInLevel_013", Global.TotalScore);

        if (levelis == 14)
            PlayerPrefs.SetInt("ScoreInLevel_014", Global.TotalScore);

        if (levelis == 15)
            PlayerPrefs.SetInt("ScoreInLevel_015", Global.TotalScore);

        if (levelis == 16)
            PlayerPrefs.SetInt("ScoreInLevel_016", Global.TotalScore);

        if (levelis == 17)
            PlayerPrefs.SetInt("ScoreInLevel_017", Global.TotalScore);

        if (levelis == 18)
            PlayerPrefs.SetInt("ScoreInLevel_018", Global.TotalScore);

        if (levelis == 19)
            PlayerPrefs.SetInt("ScoreInLevel_019", Global.TotalScore);

        if (levelis == 20)
            PlayerPrefs.SetInt("ScoreInLevel_020", Global.TotalScore);

        if (levelis == 21)
            PlayerPrefs.SetInt("ScoreInLevel_021", Global.TotalScore);

        if (levelis == 22)
            PlayerPrefs.SetInt("ScoreInLevel_022", Global.TotalScore);

        if (levelis == 23)
            PlayerPrefs.SetInt("ScoreInLevel_023", Global.TotalScore);

        if (levelis == 24)
            PlayerPrefs.SetInt("ScoreInLevel_024", Global.TotalScore);

        if (levelis == 25)
            PlayerPrefs.SetInt("ScoreInLevel_025", Global.TotalScore);

        if (levelis == 26)
            PlayerPrefs.SetInt("ScoreInLevel_026", Global.TotalScore);

        if (levelis == 27)
            PlayerPrefs.SetInt("ScoreInLevel_027", Global.TotalScore);

        if (levelis == 28)
            PlayerPrefs.SetInt("ScoreInLevel_028", Global.TotalScore);

        if (levelis == 29)
            PlayerPrefs.SetInt("ScoreInLevel_029", Global.TotalScore);

        // A new level starts with no restarts, so the next bonus gets the no-restart 5000.
        Global.RestartButtonPressedTimes = 0;

        // Level 30 has no successor, so it unlocks nothing further.
        if (levelis != 30 && PlayerPrefs.GetInt("Levelavalable") < levelis + 1)
            PlayerPrefs.SetInt("Levelavalable", levelis + 1);

        // The music object is destroyed before the menu scene loads.
        Destroy(Menu_MUsic);

        Application.LoadLevel(0);
    }

    /// <summary>
    /// Adds the bonus to the running total without saving it under any level key.
    /// </summary>
    void StatsInLevel30()
    {
        shootoff = false;
        Global.TotalScore += BonusScore;
    }

    /// <summary>
    /// Each restart raises the counter that costs 1000 bonus points per restart at level end; the
    /// score is left as it is.
    /// </summary>
    void RestartLevel()
    {
        Global.RestartButtonPressedTimes++;
        Application.LoadLevel(levelis);
        shootoff = false;
    }

    /// <summary>
    /// Saves the same way as MainMenuFromLevelToLevel but keeps the music object and loads scene
    /// levelis + 1; the unlock mark is raised by OnLevelWasLoaded in that scene.
    /// </summary>
    void NextLevel()
    {
        Global.TotalScore += BonusScore;

        if (levelis == 1)
            PlayerPrefs.SetInt("ScoreInLevel_001", Global.TotalScore);

        if (levelis == 2)
            PlayerPrefs.SetInt("ScoreInLevel_002", Global.TotalScore);

        if (levelis == 3)
            PlayerPrefs.SetInt("ScoreInLevel_003", Global.TotalScore);

        if (levelis == 4)
            PlayerPrefs.SetInt("ScoreInLevel_004", Global.TotalScore);

        if (levelis == 5)
            PlayerPrefs.SetInt("ScoreInLevel_005", Global.TotalScore);

        if (levelis == 6)
            PlayerPrefs.SetInt("ScoreInLevel_006", Global.TotalScore);

        if (levelis == 7)
            PlayerPrefs.SetInt("ScoreInLevel_007", Global.TotalScore);

        if (levelis == 8)
            PlayerPrefs.SetInt("ScoreInLevel_008", Global.TotalScore);

        if (levelis == 9)
            PlayerPrefs.SetInt("ScoreInLevel_009", Global.TotalScore);

        if (levelis == 10)
            PlayerPrefs.SetInt("ScoreInLevel_010", Global.TotalScore);

        if (levelis == 11)
            PlayerPrefs.SetInt("ScoreInLevel_011", Global.TotalScore);

        if (levelis == 12)
            PlayerPrefs.SetInt("ScoreInLevel_012", Global.TotalScore);

        if (levelis == 13)
            PlayerPrefs.SetInt("ScoreInLevel_013", Global.TotalScore);

        if (levelis == 14)
            PlayerPrefs.SetInt("ScoreInLevel_014", Global.TotalScore);

        if (levelis == 15)
            PlayerPrefs.SetInt("ScoreInLevel_015", Global.TotalScore);

        if (levelis == 16)
            PlayerPrefs.SetInt("ScoreInLevel_016", Global.TotalScore);

        if (levelis == 17)
            PlayerPrefs.SetInt("ScoreInLevel_017", Global.TotalScore);

        if (levelis == 18)
            PlayerPrefs.SetInt("ScoreInLevel_018", Global.TotalScore);

        if (levelis == 19)
            PlayerPrefs.SetInt("ScoreInLevel_019", Global.TotalScore);

        if (levelis == 20)
            PlayerPrefs.SetInt("ScoreInLevel_020", Global.TotalScore);

        if (levelis == 21)
            PlayerPrefs.SetInt("ScoreInLevel_021", Global.TotalScore);

        if (levelis == 22)
            PlayerPrefs.SetInt("ScoreInLevel_022", Global.TotalScore);

        if (levelis == 23)
            PlayerPrefs.SetInt("ScoreInLevel_023", Global.TotalScore);

        if (levelis == 24)
            PlayerPrefs.SetInt("ScoreInLevel_024", Global.TotalScore);

        if (levelis == 25)
            PlayerPrefs.SetInt("ScoreInLevel_025", Global.TotalScore);

        if (levelis == 26)
            PlayerPrefs.SetInt("ScoreInLevel_026", Global.TotalScore);

        if (levelis == 27)
            PlayerPrefs.SetInt("ScoreInLevel_027", Global.TotalScore);

        if (levelis == 28)
            PlayerPrefs.SetInt("ScoreInLevel_028", Global.TotalScore);

        if (levelis == 29)
            PlayerPrefs.SetInt("ScoreInLevel_029", Global.TotalScore);

        Global.RestartButtonPressedTimes = 0;

        Application.LoadLevel(levelis + 1);
        shootoff = false;
    }

    void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Only on the first cannon are the emitter and sound flags set, and only when FirstShoot is
    /// true; cannons 3 and 4 set neither.
    /// </summary>
    private void FindPushkaScript1()
    {
        PushkaScript = GameObject.Find("pushka/stvol").GetComponent<Pushka_script>();
        findscr1 = true;

        if (FirstShoot == true)
        {
            PushkaScript.EmmiterFlag = true;
            PushkaScript.SoundPlayFlag = false;
        }
    }

    private void FindPushkaScript2()
    {
        PushkaScript = GameObject.Find("secondpushka/stvol").GetComponent<secondpuskascript>();
        findscr2 = true;
        PushkaScript.EmmiterFlag = true;
        PushkaScript.SoundPlayFlag = false;
    }

    private void FindPushkaScript3()
    {
        PushkaScript = GameObject.Find("thirdpushka/stvol").GetComponent<thirdpuskascript>();
        findscr3 = true;
    }

    private void FindPushkaScript4()
    {
        PushkaScript = GameObject.Find("fourthpushka/stvol").GetComponent<fourthpushkascript>();
        findscr4 = true;
    }

    /// <summary>
    /// Resets the time scale that the Escape pause set to 0, and removes the music object.
    /// </summary>
    void MainMenu()
    {
        Destroy(Menu_MUsic);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Hides the pause panel, restarts time and lets clicks fire again.
    /// </summary>
    void ResumeGame()
    {
        UI_Panel_Manager.Dismiss();
        Time.timeScale = 1;
        shootoff = false;
    }

    /// <summary>
    /// Order matters: the cannon script must be found before its rotation, force and shooting
    /// vector are read below.
    /// </summary>
    void Update()
    {
        if (whoisplayer == 1)
            if (findscr1 == false)
                FindPushkaScript1();

        if (whoisplayer == 2)
            if (findscr2 == false)
                FindPushkaScript2();

        if (whoisplayer == 3)
            if (findscr3 == false)
                FindPushkaScript3();

        if (whoisplayer == 4)
            if (findscr4 == false)
                FindPushkaScript4();

        pushkarotation = PushkaScript.transform.rotation.eulerAngles.z;

        // The ragdoll is spawned turned 90 degrees past the barrel's z angle, so it faces along
        // the barrel.
        Ragdoll_rotation.eulerAngles = new Vector3(PushkaScript.transform.rotation.eulerAngles.z + 90, 90, 0);

        // The explosion's bias follows the shot direction; both components are scaled by 100.
        shoot_explosion.GetComponent<Detonator>().upwardsBias = PushkaScript.ShootingVector.y * 100;
        shoot_explosion.GetComponent<Detonator>().forwardBias = PushkaScript.ShootingVector.x * 100;

        if (!shootoff)
            StraightBar.GetComponent<UIProgressBar>().Value = PushkaScript.finalforce / 15.38485f;

        ScoreText.GetComponent<SpriteText>().Text = "" + Global.TotalScore;

        // Runs on the first frame after the target is touched and never again in this scene,
        // because printflag is cleared at its end.
        if (targettouchflag == true & printflag == true)
        {
            // Time is rounded up to whole seconds. E.g. 125.3 s gives 126, so 6 seconds and 2
            // minutes, shown as 02:06; the modulo by 3600 drops whole hours.
            YouTimePlaySeconds = Mathf.CeilToInt(Time.timeSinceLevelLoad) % 60;
            YouTimePlayMinutes = Mathf.CeilToInt(Time.timeSinceLevelLoad) % 3600 / 60;

            DummyLaunched.GetComponent<SpriteText>().Text = "launched on " + alldollsinlevel + " dummies";
            RestartButtonPressed.GetComponent<SpriteText>().Text = "restart button has been pressed " + Global.RestartButtonPressedTimes + " times";
            YouTime.GetComponent<SpriteText>().Text = ("You time = " + YouTimePlayMinutes.ToString("00") + ":" + YouTimePlaySeconds.ToString("00"));
           
            // Bonus example: 4 shots and 2 restarts on level 3 finished in 2.5 s give 10000 - 2000
            // - 2000 + 5000 = 11000; with no restarts the restart term is +5000.
            BonusScore += alldollsinlevel * -500;
           
            if (Global.RestartButtonPressedTimes == 0)
                BonusScore += 5000;
            else BonusScore += Global.RestartButtonPressedTimes * -1000;

            CompareTimeYou = Time.timeSinceLevelLoad;

            // Par time in seconds for each level; finishing below it earns 5000 more. The value
            // from the previous frame's level stays if levelis is outside 1 to 30.
            if (levelis == 1) CompareTimeAce = 2F;

            if (levelis == 2) CompareTimeAce = 4F;

            if (levelis == 3) CompareTimeAce = 3F;

            if (levelis == 4) CompareTimeAce = 5F;

            if (levelis == 5) CompareTimeAce = 8F;

            if (levelis == 6) CompareTimeAce = 6F;

            if (levelis == 7) CompareTimeAce = 7F;

            if (levelis == 8) CompareTimeAce = 11F;

            if (levelis == 9) CompareTimeAce = 8F;

            if (levelis == 10) CompareTimeAce = 19F;

            if (levelis == 11) CompareTimeAce = 19F;

            if (levelis == 12) CompareTimeAce = 9F;

            if (levelis == 13) CompareTimeAce = 7F;

            if (levelis == 14) CompareTimeAce = 8F;

            if (levelis == 15) CompareTimeAce = 17F;

            if (levelis == 16) CompareTimeAce = 6F;

            if (levelis == 17) CompareTimeAce = 5F;

            if (levelis == 18) CompareTimeAce = 10F;

            if (levelis == 19) CompareTimeAce = 12F;

            if (levelis == 20) CompareTimeAce = 7F;

            if (levelis == 21) CompareTimeAce = 8F;

            if (levelis == 22) CompareTimeAce = 5F;

            if (levelis == 23) CompareTimeAce = 15F;

            if (levelis == 24) CompareTimeAce = 14F;

            if (levelis == 25) CompareTimeAce = 15F;

            if (levelis == 26) CompareTimeAce = 12F;

            if (levelis == 27) CompareTimeAce = 14F;

            if (levelis == 28) CompareTimeAce = 29F;

            if (levelis == 29) CompareTimeAce = 27F;

            if (levelis == 30) CompareTimeAce = 22F;

            if(CompareTimeYou < CompareTimeAce)
                BonusScore += 5000;

            Bonus.GetComponent<SpriteText>().Text = ("Score Bonus = " + BonusScore);

            printflag = false;
        }

        // The delegate is set again every frame; the four buttons are those whose presses must not
        // also fire a shot.
        RepeatButton.GetComponent<UIActionBtn>().SetInputDelegate(MyDelegate);
        NextLevelButton.GetComponent<UIButton>().SetInputDelegate(MyDelegate);
        ResumeButton.GetComponent<UIButton>().SetInputDelegate(MyDelegate);
        MainMenuFromLeveltoLevelButton.GetComponent<UIButton>().SetInputDelegate(MyDelegate);

        // Pause works only before the target is touched; it shows panel 1, stops time and blocks
        // shooting until ResumeGame.
        if ((Input.GetKeyUp(KeyCode.Escape)) & (targettouchflag == false))
        {
            UI_Panel_Manager.BringIn(1);
            Time.timeScale = 0;
            shootoff = true;
        }

        // eulerAngles.z lies in 0 to 360, so the allowed arc wraps through 0. E.g. with limits R =
        // 60 and L = 300, angles below 60 or above 300 can fire.
        if ((pushkarotation < PushkaScript.pushkarotationR) || (pushkarotation > PushkaScript.pushkarotationL))
        {
            if ((Input.GetKeyDown(KeyCode.Mouse0)) && (shootoff == false))
            {
                SoundPlay();

                // Only flags the push: the force is applied in FixedUpdate, in step with physics.
                shootflag = true;

                // Shots after the target is touched still spawn ragdolls but no longer lower the
                // bonus.
                if (targettouchflag == false)
                   alldollsinlevel += 1;

                DollCountText.GetComponent<SpriteText>().Text = "" + alldollsinlevel;

                Instantiate(shoot_explosion, PushkaScript.ExplosionStartPosition, Quaternion.identity);

                instanceRagdoll = Instantiate(ragdollprefab, PushkaScript.RagdollStartPosition, Ragdoll_rotation) as GameObject;

                // ragdollcount marks the newest slot: if it still holds a ragdoll the next slot is
                // used, otherwise the index restarts at 0 and slot 0 is overwritten. From an empty
                // array the shots fill slots 0, 1, 2 in turn.
                if (RagdollArray[ragdollcount] == null)
                    ragdollcount = 0;
                else ragdollcount += 1;

                RagdollArray[ragdollcount] = instanceRagdoll;
            }
        }


        // After the ragdoll in slot 14 is stored, the oldest is destroyed and the rest shift down,
        // so 14 stay alive and the next shot lands in slot 14 again.
        if (ragdollcount == 14)
        {
            ragdollcount = 13;
            Destroy(RagdollArray[0]);
            RagdollArray[0] = null;
            Sdvig();
        }
    }

    /// <summary>
    /// Copies slot i+1 into slot i for 0 to 13; slot 14 keeps its reference, so it matches slot 13
    /// until the next shot overwrites it.
    /// </summary>
    void Sdvig()
    {
        for (int i = 0; i <= 13; i++)
        {
            RagdollArray[i] = RagdollArray[i + 1];
        }
    }

    /// <summary>
    /// Random.Range with integer bounds excludes the upper one, so the result is 1, 2 or 3, each
    /// equally likely, and exactly one gun sound plays.
    /// </summary>
    void SoundPlay()
    {
        RandomSound = Random.Range(1, 4);

        if (RandomSound == 1F)
            Gun_001.Play();

        if (RandomSound == 2F)
            Gun_002.Play();

        if (RandomSound == 3F)
            Gun_003.Play();
    }

    /// <summary>
    /// Pushes only the ragdoll from the latest shot, once; if two shots come before one physics
    /// step, only the later ragdoll is pushed.
    /// </summary>
    void FixedUpdate()
    {
        if (shootflag == true)
        {
            // Force is the shooting direction times the charged finalforce times the cannon's
            // shootForce factor.
            instanceRagdoll.rigidbody.AddForce(PushkaScript.ShootingVector * PushkaScript.finalforce * PushkaScript.shootForce);
            shootflag = false;
        }
    }
}

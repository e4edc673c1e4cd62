/*
 * Runs the main menu: it loads saved options from PlayerPrefs, applies them to the screen,
 * quality, lights and audio, and keeps them in step with the menu's toggles, sliders and text.
 * Awake collects every AudioSource on objects tagged SFX and caches the camera before Start uses
 * them. The button handlers then change one setting at a time and write it back to the same
 * PlayerPrefs keys the initialisers read. The level buttons are enabled from a saved unlock count.
 * Each frame the actual full-screen state is mirrored into the windowed toggle, and a switch
 * between windowed and full screen restarts the dancing ragdolls and the music together.
 */
using UnityEngine;
using System.Collections;

public class Main_Menu_Main_Script : MonoBehaviour {
	/// <summary>
	/// Stays false until the first Update has brought the menu panel in.
	/// </summary>
	bool show_menu_flag;
	public UIPanelManager mainMenu;
	public Transform VsyncONText;
	public Transform VsyncOnButton;
	public Transform WindowedText;
	public Transform WindowedButton;
	public Transform MainCamera;
	public Light Sun;
	public Light PointLight;
	public Material BackGroundImage;
	public Transform Dancing_Ragdoll_001;
	public Transform Dancing_Ragdoll_002;
	public Transform Dancing_Ragdoll_003;
	public Transform Dancing_Ragdoll_004;
	public AudioSource Menu_MUsic;
	public Transform SoundSlider;
	public Transform MusicSlider;
	public Transform ResolutionText;
	public Transform QualityText;
	
	/// <summary>
	/// Camera on MainCamera, cached in Awake because Start's quality setup reads it.
	/// </summary>
	private Camera MC;
	/// <summary>
	/// Every object tagged SFX when Awake ran; sources on objects created later are not collected
	/// and are not reached by the sound slider.
	/// </summary>
	private GameObject[] soundGO;
	private AudioSource[] aSources;
	/// <summary>
	/// Used twice in Awake: first as the total count of sources, then as the write position while
	/// the array is filled.
	/// </summary>
	private int valueComponents;
	/// <summary>
	/// Index into Screen.resolutions of the chosen resolution; the left and right buttons move it
	/// by one and save its width and height.
	/// </summary>
	private int ScrResElement;
	
	/// <summary>
	/// Level buttons in unlock order; the enable and disable loops expect all 30 slots to be filled
	/// and to carry a UIButton.
	/// </summary>
	public GameObject[] ButtonArray = new GameObject[30];
	
	/// <summary>
	/// Darker tint for the background material, used whenever glow is on.
	/// </summary>
	private Color BackGroundImageColorGlowOn = new Color(0.403f, 0.403f, 0.403f, 1f);
	/// <summary>
	/// Lighter tint, used only at the Fastest level where glow is off.
	/// </summary>
	private Color BackGroundImageColorGlowOff = new Color(0.588f, 0.588f, 0.588f, 1f);
	/// <summary>
	/// Name of the quality level as it was before a left or right click.
	/// </summary>
	string QS = string.Empty;
	
	void Awake(){
		// Runs before anything reads PlayerPrefs, so the initialisers in Start find defaults on a
		// first run.
		FirstLaunch();
		// Keeps the music source's object alive through scene loads such as StartGame's
		// LoadLevel(1).
		DontDestroyOnLoad(Menu_MUsic);
		valueComponents = 0;
		soundGO = GameObject.FindGameObjectsWithTag("SFX");
		// First pass only counts sources so that the array can be sized exactly; the second pass
		// fills it in the same order.
		foreach(GameObject go in soundGO)
			{
				AudioSource[] aSource = go.GetComponents<AudioSource>();
				valueComponents += aSource.Length;
			}
		aSources = new AudioSource[valueComponents];
		valueComponents = 0;
		foreach(GameObject go in soundGO)
			{
				AudioSource[] aSource = go.GetComponents<AudioSource>();
				for(int i=0;i<aSource.Length;i++)
				{	
					aSources[valueComponents] = aSource[i];
					valueComponents++;
				}
			}
		MC = MainCamera.GetComponent<Camera>();
	}
	
	void Start () {
		VSyncInitialise();
		GraphicQualityInitialise();
		ResolutionInitialise();
		SoundSliderInitialise();
		MusicSliderInitialise();
		ButtonDisable();
		ButtonSwitch();	
		StartCoroutine(SyncAudio());
	}
	
	/// <summary>
	/// GetInt returns 0 for a key that was never saved, so this block runs only on the first
	/// launch. It writes full volume, 1024x768 and the Good quality level. Vsync and Windowed are
	/// not written and read as 0, meaning V-Sync on and full screen.
	/// </summary>
	void FirstLaunch(){
		if(PlayerPrefs.GetInt("FirstLaunch") == 0){
			PlayerPrefs.SetInt("FirstLaunch", 1);
			PlayerPrefs.SetFloat("MusicVolume", 1);
			PlayerPrefs.SetFloat("SoundVolume", 1);
			PlayerPrefs.SetInt("ScrResX",1024);
			PlayerPrefs.SetInt("ScrResY",768);
			PlayerPrefs.SetString("Player", "Good");
		}
	}
	
	void ResolutionInitialise(){
		// Keeps the last entry that matches the saved size. If none matches, ScrResElement keeps
		// its value, 0 on a fresh instance, and the first listed resolution is used.
		for(int i = 0;i<Screen.resolutions.Length;i++){
		if ((Screen.resolutions[i].width == PlayerPrefs.GetInt("ScrResX")) & (Screen.resolutions[i].height == PlayerPrefs.GetInt("ScrResY"))){
		ScrResElement = i;
		}
	}
		// Windowed 0 means full screen and 1 means windowed; any other value only updates the
		// resolution text.
		if(PlayerPrefs.GetInt("Windowed")==0){ //without window
			WindowedText.GetComponent<SpriteText>().Text = "Windowed off";
			WindowedButton.GetComponent<UIStateToggleBtn>().SetToggleState("On");
			Screen.SetResolution(Screen.resolutions[ScrResElement].width,Screen.resolutions[ScrResElement].height,true);
		}
		if(PlayerPrefs.GetInt("Windowed")==1){ //with window
			WindowedText.GetComponent<SpriteText>().Text = "Windowed on";
			WindowedButton.GetComponent<UIStateToggleBtn>().SetToggleState("Off");
			Screen.SetResolution(Screen.resolutions[ScrResElement].width,Screen.resolutions[ScrResElement].height,false);
		}
		ResolutionText.GetComponent<SpriteText>().Text = Screen.resolutions[ScrResElement].width + "X" + Screen.resolutions[ScrResElement].height;
	}
	
	/// <summary>
	/// Full screen can advance to the last listed entry; otherwise the index stops one short of it.
	/// For example, with 5 entries the windowed branch stops at index 3 while the full-screen
	/// branch reaches 4. At the limit nothing is changed or saved.
	/// </summary>
	void ResolutionSwitchRightButton(){
		if(Screen.fullScreen && ScrResElement < Screen.resolutions.Length - 1){
			Screen.SetResolution(Screen.resolutions[ScrResElement + 1].width,Screen.resolutions[ScrResElement + 1].height,true);
			ResolutionText.GetComponent<SpriteText>().Text = Screen.resolutions[ScrResElement + 1].width + "X" + Screen.resolutions[ScrResElement + 1].height;
			PlayerPrefs.SetInt("ScrResX",Screen.resolutions[ScrResElement + 1].width);
			PlayerPrefs.SetInt("ScrResY",Screen.resolutions[ScrResElement + 1].height);
			ScrResElement++;
		}
		else if (ScrResElement < Screen.resolutions.Length - 2){
			Screen.SetResolution(Screen.resolutions[ScrResElement + 1].width,Screen.resolutions[ScrResElement + 1].height,false);
			ResolutionText.GetComponent<SpriteText>().Text = Screen.resolutions[ScrResElement + 1].width + "X" + Screen.resolutions[ScrResElement + 1].height;
			PlayerPrefs.SetInt("ScrResX",Screen.resolutions[ScrResElement + 1].width);
			PlayerPrefs.SetInt("ScrResY",Screen.resolutions[ScrResElement + 1].height);
			ScrResElement++;		
		}
	}
	
	void ResolutionSwitchLeftButton(){
		// Already at the first entry, so there is nothing lower to switch to.
		if(ScrResElement == 0){
			return;
		}
		// Steps down one entry while keeping the current full-screen state.
		if(Screen.fullScreen){
			Screen.SetResolution(Screen.resolutions[ScrResElement - 1].width,Screen.resolutions[ScrResElement - 1].height,true);
		}else{
			Screen.SetResolution(Screen.resolutions[ScrResElement - 1].width,Screen.resolutions[ScrResElement - 1].height,false);
		}
		ResolutionText.GetComponent<SpriteText>().Text = Screen.resolutions[ScrResElement - 1].width + "X" + Screen.resolutions[ScrResElement - 1].height;
		PlayerPrefs.SetInt("ScrResX",Screen.resolutions[ScrResElement - 1].width);
		PlayerPrefs.SetInt("ScrResY",Screen.resolutions[ScrResElement - 1].height);
		ScrResElement--;
	}
	
	/// <summary>
	/// Applies the level named in the Player preference; a name that matches none of the six
	/// changes nothing. Only Fastest turns glow off, uses the lighter tint and raises the point
	/// light to 2 and the sun to 0.9009589. The other levels turn glow on with the darker tint and
	/// the lower intensities.
	/// </summary>
	void GraphicQualityInitialise(){
		if(PlayerPrefs.GetString("Player") == "Fastest"){
			QualityText.GetComponent<SpriteText>().Text = "Fastest";
			QualitySettings.currentLevel = QualityLevel.Fastest;
			MC.camera.renderingPath = RenderingPath.VertexLit;
			MainCamera.GetComponent<GlowEffect>().enabled = false;
			BackGroundImage.color = BackGroundImageColorGlowOff;
			PointLight.intensity = 2;
			Sun.intensity = 0.9009589f;
			// vSyncCount is set after the level because a Unity quality level carries its own
			// V-Sync value; the saved preference wins (0 gives 1, 1 gives 0).
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
		if(PlayerPrefs.GetString("Player") == "Fast"){
			QualityText.GetComponent<SpriteText>().Text = "Fast";
			QualitySettings.currentLevel = QualityLevel.Fast;
			MC.camera.renderingPath = RenderingPath.VertexLit;
			MainCamera.GetComponent<GlowEffect>().enabled = true;
			BackGroundImage.color = BackGroundImageColorGlowOn;
			PointLight.intensity = 1.713048f;
			Sun.intensity = 0.5744292f;
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
		if(PlayerPrefs.GetString("Player") == "Simple"){
			QualityText.GetComponent<SpriteText>().Text = "Simple";
			QualitySettings.currentLevel = QualityLevel.Simple;
			MC.camera.renderingPath = RenderingPath.Forward;
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
			MainCamera.GetComponent<GlowEffect>().enabled = true;
			BackGroundImage.color = BackGroundImageColorGlowOn;
			PointLight.intensity = 1.713048f;
			Sun.intensity = 0.5744292f;
		}
		if(PlayerPrefs.GetString("Player") == "Good"){
			QualityText.GetComponent<SpriteText>().Text = "Good";
			QualitySettings.currentLevel = QualityLevel.Good;
			MC.camera.renderingPath = RenderingPath.DeferredLighting;
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
			MainCamera.GetComponent<GlowEffect>().enabled = true;
			BackGroundImage.color = BackGroundImageColorGlowOn;
			PointLight.intensity = 1.713048f;
			Sun.intensity = 0.5744292f;
		}
		if(PlayerPrefs.GetString("Player") == "Beautiful"){
			QualityText.GetComponent<SpriteText>().Text = "Beautiful";
			QualitySettings.currentLevel = QualityLevel.Beautiful;
			MC.camera.renderingPath = RenderingPath.DeferredLighting;
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
			MainCamera.GetComponent<GlowEffect>().enabled = true;
			BackGroundImage.color = BackGroundImageColorGlowOn;
			PointLight.intensity = 1.713048f;
			Sun.intensity = 0.5744292f;
		}
		if(PlayerPrefs.GetString("Player") == "Fantastic"){
			QualityText.GetComponent<SpriteText>().Text = "Fantastic";
			QualitySettings.currentLevel = QualityLevel.Fantastic;
			MC.camera.renderingPath = RenderingPath.DeferredLighting;
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
			MainCamera.GetComponent<GlowEffect>().enabled = true;
			BackGroundImage.color = BackGroundImageColorGlowOn;
			PointLight.intensity = 1.713048f;
			Sun.intensity = 0.5744292f;
		}
	}
	
	/// <summary>
	/// QS is read once, before any change, so only one block matches a click even though the blocks
	/// are plain ifs. Reading the level again in each block would let one click step through every
	/// level up to Fantastic. At Fantastic nothing matches and nothing changes.
	/// </summary>
	void GraphicQualityRightButton(){
		QS = string.Empty + QualitySettings.currentLevel;
		if(QS == "Fastest"){
			// Leaving Fastest is the only step that turns glow back on and restores the darker
			// tint and lower lights; the other steps change only the level, the render path and
			// the saved name.
			QualityText.GetComponent<SpriteText>().Text = "Fast";
			QualitySettings.IncreaseLevel();
			MC.camera.renderingPath = RenderingPath.VertexLit;
			MainCamera.GetComponent<GlowEffect>().enabled = true;
			BackGroundImage.color = BackGroundImageColorGlowOn;
			PointLight.intensity = 1.713048f;
			Sun.intensity = 0.5744292f;
			PlayerPrefs.SetString("Player", "Fast");
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
		if(QS == "Fast"){
			QualityText.GetComponent<SpriteText>().Text = "Simple";
			QualitySettings.IncreaseLevel();
			MC.camera.renderingPath = RenderingPath.Forward;
			PlayerPrefs.SetString("Player", "Simple");
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
		if(QS == "Simple"){
			QualityText.GetComponent<SpriteText>().Text = "Good";
			QualitySettings.IncreaseLevel();
			MC.camera.renderingPath = RenderingPath.DeferredLighting;
			PlayerPrefs.SetString("Player", "Good");
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
		if(QS == "Good"){
			QualityText.GetComponent<SpriteText>().Text = "Beautiful";
			QualitySettings.IncreaseLevel();
			MC.camera.renderingPath = RenderingPath.DeferredLighting;
			PlayerPrefs.SetString("Player", "Beautiful");
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
		if(QS == "Beautiful"){
			QualityText.GetComponent<SpriteText>().Text = "Fantastic";
			QualitySettings.IncreaseLevel();
			MC.camera.renderingPath = RenderingPath.DeferredLighting;
			PlayerPrefs.SetString("Player", "Fantastic");
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
	}
	
	/// <summary>
	/// Mirror of the right button: QS is captured once, so one click lowers the level one step, and
	/// at Fastest nothing matches.
	/// </summary>
	void GraphicQualityLeftButton(){
		QS = string.Empty + QualitySettings.currentLevel;
		// Only the step into Fastest turns glow off and sets the lighter tint and brighter lights.
		if(QS == "Fast"){
			QualityText.GetComponent<SpriteText>().Text = "Fastest";
			QualitySettings.DecreaseLevel();
			MC.camera.renderingPath = RenderingPath.VertexLit;
			MainCamera.GetComponent<GlowEffect>().enabled = false;
			BackGroundImage.color = BackGroundImageColorGlowOff;
			PointLight.intensity = 2;
			Sun.intensity = 0.9009589f;
			PlayerPrefs.SetString("Player", "Fastest");
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
		if(QS == "Simple"){
			QualityText.GetComponent<SpriteText>().Text = "Fast";
			QualitySettings.DecreaseLevel();
			MC.camera.renderingPath = RenderingPath.VertexLit;
			PlayerPrefs.SetString("Player", "Fast");
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
		if(QS == "Good"){
			QualityText.GetComponent<SpriteText>().Text = "Simple";
			QualitySettings.DecreaseLevel();
			MC.camera.renderingPath = RenderingPath.Forward;
			PlayerPrefs.SetString("Player", "Simple");
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
		if(QS == "Beautiful"){
			QualityText.GetComponent<SpriteText>().Text = "Good";
			QualitySettings.DecreaseLevel();
			MC.camera.renderingPath = RenderingPath.DeferredLighting;
			PlayerPrefs.SetString("Player", "Good");
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
		if(QS == "Fantastic"){
			QualityText.GetComponent<SpriteText>().Text = "Beautiful";
			QualitySettings.DecreaseLevel();
			MC.camera.renderingPath = RenderingPath.DeferredLighting;
			PlayerPrefs.SetString("Player", "Beautiful");
			if(PlayerPrefs.GetInt("Vsync") == 0){
				QualitySettings.vSyncCount = 1;
			}else{
				QualitySettings.vSyncCount = 0;
			}
		}
	}
	
	/// <summary>
	/// Sets the text, the toggle and vSyncCount from the saved Vsync value, where 0 means on; other
	/// values leave all three unchanged.
	/// </summary>
	void VSyncInitialise(){
		if(PlayerPrefs.GetInt("Vsync") == 0){
			VsyncONText.GetComponent<SpriteText>().Text = "V-Sync on";
			VsyncOnButton.GetComponent<UIStateToggleBtn>().SetToggleState("On");
			QualitySettings.vSyncCount = 1;
		}
		if(PlayerPrefs.GetInt("Vsync") == 1){
			VsyncONText.GetComponent<SpriteText>().Text = "V-Sync off";
			VsyncOnButton.GetComponent<UIStateToggleBtn>().SetToggleState("Off");
			QualitySettings.vSyncCount = 0;
		}
	}
	
	/// <summary>
	/// Reads the toggle's state as it is at call time and saves the inverted flag: state On saves 0
	/// and sets vSyncCount to 1.
	/// </summary>
	void VsyncSwitch(){
		if(VsyncOnButton.GetComponent<UIStateToggleBtn>().StateName == "On"){
			VsyncONText.GetComponent<SpriteText>().Text = "V-Sync on";
			PlayerPrefs.SetInt("Vsync", 0);
			QualitySettings.vSyncCount = 1;
		}
		if(VsyncOnButton.GetComponent<UIStateToggleBtn>().StateName == "Off"){
			VsyncONText.GetComponent<SpriteText>().Text = "V-Sync off";
			PlayerPrefs.SetInt("Vsync", 1);
			QualitySettings.vSyncCount = 0;
		}
	}
	
	/// <summary>
	/// Keeps the current width and height and changes only full screen; LateUpdate also writes the
	/// same state on every frame.
	/// </summary>
	void WindowedSwitch(){
		if(WindowedButton.GetComponent<UIStateToggleBtn>().StateName == "On"){
			WindowedText.GetComponent<SpriteText>().Text = "Windowed off";
			PlayerPrefs.SetInt("Windowed",0);
			Screen.SetResolution(Screen.width,Screen.height,true);
		}
		if(WindowedButton.GetComponent<UIStateToggleBtn>().StateName == "Off"){
			WindowedText.GetComponent<SpriteText>().Text = "Windowed on";
			PlayerPrefs.SetInt("Windowed",1);
			Screen.SetResolution(Screen.width,Screen.height,false);
		}
	}
	
	void SoundSliderInitialise(){
		// The slider is set from the saved volume first, and then every collected SFX source takes
		// the slider's value.
		SoundSlider.GetComponent<UISlider>().Value = PlayerPrefs.GetFloat("SoundVolume");
		for(int i=0;i<aSources.Length;i++)
			{	
				aSources[i].volume = SoundSlider.GetComponent<UISlider>().Value;
			}
	}
	
	void SoundSliderMethod(){
		for(int i=0;i<aSources.Length;i++)
			{	
				aSources[i].volume = SoundSlider.GetComponent<UISlider>().Value;
			}
			// The slider value is saved on each call, so the last position is used on the next
			// launch.
			PlayerPrefs.SetFloat("SoundVolume", SoundSlider.GetComponent<UISlider>().Value);
	}
	
	void MusicSliderInitialise(){
		MusicSlider.GetComponent<UISlider>().Value = PlayerPrefs.GetFloat("MusicVolume");
		Menu_MUsic.volume = MusicSlider.GetComponent<UISlider>().Value;
	}
	
	void MusicSliderMethod(){
		Menu_MUsic.volume = MusicSlider.GetComponent<UISlider>().Value;
			PlayerPrefs.SetFloat("MusicVolume", MusicSlider.GetComponent<UISlider>().Value);
	}
	
	void ButtonDisable(){
		// Disables all 30 level buttons; ButtonSwitch, which runs next in Start, re-enables the
		// unlocked ones.
		for (int i = 0; i<= 29; i++){
			ButtonArray[i].GetComponent<UIButton>().controlIsEnabled = false;
		}
	}
	
	IEnumerator SyncAudio(){
		// Waits a frame so the four ragdoll animations and the looping music start together after
		// Start.
		yield return(3);
		Dancing_Ragdoll_001.animation.Play();
		Dancing_Ragdoll_002.animation.Play();
		Dancing_Ragdoll_003.animation.Play();
		Dancing_Ragdoll_004.animation.Play();
		Menu_MUsic.loop = true;
		Menu_MUsic.Play();	
	}
	
	/// <summary>
	/// Started by LateUpdate while windowed; if full screen is on one frame later, the mode has
	/// switched and the dance and music restart.
	/// </summary>
	IEnumerator SyncAudioUpdateFalse(){
		yield return(0);
		if(Screen.fullScreen)
		{
		StartCoroutine(SyncAudioUpdateFinal());
		}
	}
	
	/// <summary>
	/// Same check for the opposite switch, from full screen to windowed.
	/// </summary>
	IEnumerator SyncAudioUpdateTrue(){
		yield return(0);
		if(!Screen.fullScreen)
		{
		StartCoroutine(SyncAudioUpdateFinal());
		}
	}

	IEnumerator SyncAudioUpdateFinal(){
		// Waits a frame, then stops everything and restarts it. Ragdolls 1 and 3 resume "Take 001"
		// at 8.218 and ragdolls 2 and 4 at 16.701, and the music restarts from its beginning after
		// Stop.
		yield return(60);
		Dancing_Ragdoll_001.animation.Stop();
		Dancing_Ragdoll_002.animation.Stop();
		Dancing_Ragdoll_003.animation.Stop();
		Dancing_Ragdoll_004.animation.Stop();
		Menu_MUsic.Stop();
		Dancing_Ragdoll_001.animation["Take 001"].time = 8.218f;
		Dancing_Ragdoll_001.animation.Play();
		Dancing_Ragdoll_002.animation["Take 001"].time = 16.701f;
		Dancing_Ragdoll_002.animation.Play();
		Dancing_Ragdoll_003.animation["Take 001"].time = 8.218f;
		Dancing_Ragdoll_003.animation.Play();
		Dancing_Ragdoll_004.animation["Take 001"].time = 16.701f;
		Dancing_Ragdoll_004.animation.Play();
		Menu_MUsic.Play();
		
	}
	/// <summary>
	/// Levelavalable holds how many levels are unlocked: a value of n enables buttons n-1 down to
	/// 0. For example, 3 matches at i = 2 and enables buttons 2, 1 and 0. A value of 0, or one no
	/// index matches, leaves every button disabled.
	/// </summary>
	void ButtonSwitch(){
		for (int i = 0; i<=30; i++){
			if(PlayerPrefs.GetInt("Levelavalable") == i+1){
				for(;i>=0;i--){
					ButtonArray[i].GetComponent<UIButton>().controlIsEnabled = true;
				}
				return;
			}
		}	
	}
	
	public void Begin()
	{
		mainMenu.BringIn(0);
	}
	
	/// <summary>
	/// Loads scene 1; the music source kept in Awake carries on into it.
	/// </summary>
	void StartGame(){
		Application.LoadLevel(1);
	}
	
	void QuitGame(){
		Application.Quit();
	}
	
	void Update(){
		// Brings the menu in on the first frame only.
		if (!show_menu_flag) {
		Begin();
		show_menu_flag = true;
		}
	}
	/// <summary>
	/// On every frame, the toggle, text and Windowed preference follow the real full-screen state,
	/// so changes made outside the menu are shown and saved too. It starts one check coroutine per
	/// frame, and that coroutine restarts the dance only when the mode has changed by the next
	/// frame.
	/// </summary>
	void LateUpdate() {
		if(!Screen.fullScreen){
			WindowedButton.GetComponent<UIStateToggleBtn>().SetToggleState("Off");
			WindowedText.GetComponent<SpriteText>().Text = "Windowed on";
			PlayerPrefs.SetInt("Windowed",1);
			StartCoroutine(SyncAudioUpdateFalse());
		}
		if(Screen.fullScreen){
			WindowedButton.GetComponent<UIStateToggleBtn>().SetToggleState("On");
			WindowedText.GetComponent<SpriteText>().Text = "Windowed off";
			PlayerPrefs.SetInt("Windowed",0);
			StartCoroutine(SyncAudioUpdateTrue());
		}
	}
}

// The scenes that the engine's scene files would hold: the main menu (0) and the thirty levels,
// plain objects named and wired as the scripts look them up.
using System.Collections.Generic;
using UnityEngine;

/// <summary>A load-scene button: calls Method on Receiver first, if set, then loads Level.</summary>
public class LoadLevelOnClick : MonoBehaviour
{
	public int Level;
	public MonoBehaviour Receiver;
	public string Method;

	void Load()
	{
		if (Receiver != null) Receiver.SendMessage(Method);
		Application.LoadLevel(Level);
	}
}

public static class Scenes
{
	public const float Z = -13.89363f;

	public static void Build(int level)
	{
		if (level == 0) Menu();
		else Level(level);
	}

	public static GameObject Make(string name, Transform parent, float x, float y, string tag)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = new Vector3(x, y, Z);
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject Make(string name, Transform parent) { return Make(name, parent, 0, 0, null); }

	static AudioSource[] Sounds(string name, int count)
	{
		GameObject go = Make(name, null, 0, 0, "SFX");
		AudioSource[] sources = new AudioSource[count];
		for (int i = 0; i < count; i++) sources[i] = go.AddComponent<AudioSource>();
		return sources;
	}

	static Transform Text(string name, Transform parent) { return Make(name, parent).AddComponent<SpriteText>().transform; }

	static T Control<T>(string name, Transform parent, MonoBehaviour receiver, string method) where T : UIControl, new()
	{
		T control = Make(name, parent).AddComponent<T>();
		control.Receiver = receiver;
		control.Method = method;
		return control;
	}

	static UIButton Loader(string name, Transform parent, int level, MonoBehaviour receiver, string method)
	{
		LoadLevelOnClick loader = Make(name, parent).AddComponent<LoadLevelOnClick>();
		loader.Level = level;
		loader.Receiver = receiver;
		loader.Method = method;
		UIButton button = loader.gameObject.AddComponent<UIButton>();
		button.Receiver = loader;
		button.Method = "Load";
		return button;
	}

	static Transform Camera(string name, string tag, float x, float y)
	{
		GameObject go = Make(name, null, x, y, tag);
		go.transform.position = new Vector3(x, y, -40);
		go.AddComponent<Camera>();
		go.AddComponent<GlowEffect>();
		return go.transform;
	}

	static GameObject Panel(string name, Transform parent)
	{
		GameObject panel = Make(name, parent);
		panel.active = false;
		return panel;
	}

	static void Menu()
	{
		GameObject script = Make("MainMenuScript", null);
		Main_Menu_Main_Script menu = script.AddComponent<Main_Menu_Main_Script>();
		menu.MainCamera = Camera("Main Camera", "MainCamera", 0, 1);
		menu.Sun = Make("Sun", null).AddComponent<Light>();
		menu.PointLight = Make("Point light", null).AddComponent<Light>();
		menu.BackGroundImage = new Material();
		menu.Menu_MUsic = Make("Menu_Music", null).AddComponent<AudioSource>();
		menu.Menu_MUsic.length = 120;
		Sounds("SFX_Button", 3);
		Transform[] dancers = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject dancer = Make("Dancing_Ragdoll_00" + (i + 1), null, -3 + 2 * i, 0, null);
			dancer.AddComponent<Animation>()["Take 001"].length = 30;
			if (i % 2 == 0) dancer.AddComponent<AnimationSetup>();
			else dancer.AddComponent<AnimationSetupNP>();
			dancers[i] = dancer.transform;
		}
		menu.Dancing_Ragdoll_001 = dancers[0];
		menu.Dancing_Ragdoll_002 = dancers[1];
		menu.Dancing_Ragdoll_003 = dancers[2];
		menu.Dancing_Ragdoll_004 = dancers[3];
		menu.mainMenu = Make("MenuPanelManager", null).AddComponent<UIPanelManager>();
		Transform panel = Panel("MainMenuPanel", null).transform;
		menu.mainMenu.Panels.Add(panel.gameObject);
		Control<UIButton>("StartButton", panel, menu, "StartGame");
		Control<UIButton>("QuitButton", panel, menu, "QuitGame");
		Control<UIButton>("QualityLeft", panel, menu, "GraphicQualityLeftButton");
		Control<UIButton>("QualityRight", panel, menu, "GraphicQualityRightButton");
		Control<UIButton>("ResolutionLeft", panel, menu, "ResolutionSwitchLeftButton");
		Control<UIButton>("ResolutionRight", panel, menu, "ResolutionSwitchRightButton");
		menu.VsyncOnButton = Control<UIStateToggleBtn>("VsyncButton", panel, menu, "VsyncSwitch").transform;
		menu.WindowedButton = Control<UIStateToggleBtn>("WindowedButton", panel, menu, "WindowedSwitch").transform;
		menu.SoundSlider = Control<UISlider>("SoundSlider", panel, menu, "SoundSliderMethod").transform;
		menu.MusicSlider = Control<UISlider>("MusicSlider", panel, menu, "MusicSliderMethod").transform;
		menu.VsyncONText = Text("VsyncText", panel);
		menu.WindowedText = Text("WindowedText", panel);
		menu.ResolutionText = Text("ResolutionText", panel);
		menu.QualityText = Text("QualityText", panel);
		for (int i = 0; i < 30; i++)
			menu.ButtonArray[i] = Loader("Level" + (i + 1).ToString("00"), panel, i + 1, null, null).gameObject;
	}

	static void Level(int level)
	{
		MainScript main = Make("MainScriptObject", null).AddComponent<MainScript>();
		main.gameObject.AddComponent<Global>();
		main.MainCamera = Camera("Main Camera", "MainCamera", 12, 10);
		main.MainCamera.gameObject.AddComponent<mCamera>().scrollspeed = 10;
		Camera("RagdollCamera", null, 0, 0).gameObject.AddComponent<RagdollCamera>();
		main.Sun = Make("Sun", null).AddComponent<Light>();
		main.PointLight = Make("Point light", null).AddComponent<Light>();
		main.BackGroundImage = new Material();

		main.UI_Panel_Manager = Make("G_Panel_Manager", null).AddComponent<UIPanelManager>();
		List<GameObject> panels = main.UI_Panel_Manager.Panels;
		for (int i = 0; i < 6; i++) panels.Add(Panel("Panel" + i, null));
		Transform result = panels[0].transform, pause = panels[1].transform, last = panels[5].transform;
		main.NextLevelButton = Control<UIButton>("NextLevelButton", result, main, "NextLevel").transform;
		main.RepeatButton = Control<UIActionBtn>("RepeatButton", result, main, "RestartLevel").transform;
		main.MainMenuFromLeveltoLevelButton = Control<UIButton>("MainMenuButton", result, main, "MainMenuFromLevelToLevel").transform;
		main.DummyLaunched = Text("DummyLaunched", result);
		main.RestartButtonPressed = Text("RestartButtonPressed", result);
		main.YouTime = Text("YouTime", result);
		main.Bonus = Text("Bonus", result);
		main.ResumeButton = Control<UIButton>("ResumeButton", pause, main, "ResumeGame").transform;
		Loader("PauseMainMenuButton", pause, 0, main, "MainMenu");
		Control<UIButton>("PauseQuitButton", pause, main, "QuitGame");
		main.SoundSlider = Control<UISlider>("SoundSlider", pause, main, "SoundSliderMethod").transform;
		main.MusicSlider = Control<UISlider>("MusicSlider", pause, main, "MusicSliderMethod").transform;
		// On the last level its panel's buttons stand in for Next level and Main menu.
		Transform stats = Control<UIButton>("StatsButton", last, main, "StatsInLevel30").transform;
		Transform lastMenu = Control<UIButton>("LastMainMenuButton", last, main, "MainMenuFromLevelToLevel").transform;
		if (level == 30)
		{
			main.NextLevelButton = stats;
			main.MainMenuFromLeveltoLevelButton = lastMenu;
		}
		main.ScoreText = Text("ScoreText", null);
		main.DollCountText = Text("DollCountText", null);
		main.StraightBar = Make("StraightBar", null).AddComponent<UIProgressBar>().transform;

		AudioSource[] gun = Sounds("SFX_Gun", 3);
		main.Gun_001 = gun[0];
		main.Gun_002 = gun[1];
		main.Gun_003 = gun[2];
		AudioSource[] change = Sounds("SFX_GunChange", 3);
		// The level starts with player 1, so its cannon is MainScript's first PushkaScript.
		main.PushkaScript = Cannon<Pushka_script, shesternya_02>("pushka", "Pushka", 2, 4, change);
		Cannon<secondpuskascript, shesternya_02sp>("secondpushka", "SecondPushka", 14, 4, change);
		Cannon<thirdpuskascript, shesternya_03sp>("thirdpushka", "SecondPushka", 22, 10, change);
		Cannon<fourthpushkascript, shesternya_04sp>("fourthpushka", "SecondPushka", 30, 6, change);

		GameObject target = Make("target", null, 26, 3, null);
		target.AddComponent<BoxCollider>();
		AudioSource[] hit = Sounds("SFX_Target", 3);
		if (level == 30)
		{
			target.AddComponent<Rigidbody>();
			Targetrbscript_level_30 t = target.AddComponent<Targetrbscript_level_30>();
			t.Target_001 = hit[0]; t.Target_002 = hit[1]; t.Target_003 = hit[2];
		}
		else
		{
			Target t = target.AddComponent<Target>();
			t.Target_001 = hit[0]; t.Target_002 = hit[1]; t.Target_003 = hit[2];
		}

		GameObject dummy = Make("dummy", null, 0, 0, "Doll");
		dummy.AddComponent<Rigidbody>();
		dummy.AddComponent<BoxCollider>();
		dummy.AddComponent<RagdollScript>();
		// Each ragdoll part carries its own body, as the zones push the part that enters them.
		Make("head", dummy.transform).AddComponent<HeadScore>().gameObject.AddComponent<BoxCollider>().gameObject.AddComponent<Rigidbody>();
		Make("arm", dummy.transform).AddComponent<ArmScore>().gameObject.AddComponent<BoxCollider>().gameObject.AddComponent<Rigidbody>();
		Make("elbow", dummy.transform).AddComponent<ElbowScore>().gameObject.AddComponent<BoxCollider>().gameObject.AddComponent<Rigidbody>();
		main.ragdollprefab = EngineHost.MakePrefab(dummy);
		main.shoot_explosion = EngineHost.MakePrefab(Make("explosion", null).AddComponent<Detonator>()).transform;
	}

	static TScript Cannon<TScript, TGear>(string name, string tag, float x, float y, AudioSource[] change)
		where TScript : Pushka_script, new() where TGear : MonoBehaviour, new()
	{
		GameObject root = Make(name, null, x, y, tag);
		GameObject barrel = Make("stvol", root.transform, x, y, null);
		barrel.transform.rotation = Quaternion.Euler(0, 180, 0);
		barrel.AddComponent<BoxCollider>();
		TScript gun = barrel.AddComponent<TScript>();
		gun.speed = 10;
		gun.shootForce = 100;
		gun.pushkarotationR = 122;
		gun.pushkarotationL = 243;
		gun.GunEffect_001 = Make("GunEffect_001", root.transform).AddComponent<ParticleEmitter>();
		gun.GunEffect_002 = Make("GunEffect_002", root.transform).AddComponent<ParticleEmitter>();
		gun.Gun_Change_001 = change[0];
		gun.Gun_Change_002 = change[1];
		gun.Gun_Change_003 = change[2];
		Make(typeof(TGear).Name, root.transform, x, y, null).AddComponent<TGear>();
		return gun;
	}
}

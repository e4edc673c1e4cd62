/*
 * Tests for the main menu scene: first-launch defaults, level unlocking, start and quit, and the
 * quality, resolution, V-Sync, windowed and volume controls. Each test loads scene 0 through
 * Menu(), presses UI controls by name, and then checks the shown text together with PlayerPrefs
 * and the engine settings. The last test goes on into level 1 to show that the stored volumes
 * carry over and that the pause menu's sliders work too.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	static Main_Menu_Main_Script Menu()
	{
		// One frame is run after loading so that the scene's start-up code has applied the stored
		// or default settings before the test reads them.
		EngineHost.LoadScene(0);
		EngineHost.RunFrames(1);
		return Find("MainMenuScript").GetComponent<Main_Menu_Main_Script>();
	}

	/// <summary>
	/// The button is looked up by a two-digit name, so level 3 maps to "Level03".
	/// </summary>
	static bool Enabled(int level) { return Find("Level" + level.ToString("00")).GetComponent<UIButton>().controlIsEnabled; }

	[Fact]
	public void FirstLaunchStoresAndAppliesTheDefaults()
	{
		Main_Menu_Main_Script menu = Menu();
		Assert.Equal(1, PlayerPrefs.GetInt("FirstLaunch"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal("Good", PlayerPrefs.GetString("Player"));
		Assert.Equal(0, menu.mainMenu.Shown);
		Assert.Equal("V-Sync on", Text("VsyncText"));
		Assert.Equal("Windowed off", Text("WindowedText"));
		Assert.Equal("1024X768", Text("ResolutionText"));
		Assert.Equal("Good", Text("QualityText"));
		Assert.Equal("On", Find("WindowedButton").GetComponent<UIStateToggleBtn>().StateName);
		Assert.Equal(1, QualitySettings.vSyncCount);
		Assert.Equal(QualityLevel.Good, QualitySettings.currentLevel);
		Assert.Equal(RenderingPath.DeferredLighting, Camera.main.renderingPath);
		Assert.True(Camera.main.GetComponent<GlowEffect>().enabled);
		Assert.Equal(0.403f, menu.BackGroundImage.color.r);
		Assert.Equal(1.713048f, menu.PointLight.intensity);
		Assert.True(Screen.fullScreen && Screen.width == 1024 && Screen.height == 768);
		Assert.Equal(1f, Find("SoundSlider").GetComponent<UISlider>().Value);
		Assert.All(GameObject.FindGameObjectsWithTag("SFX").SelectMany(g => g.GetComponents<AudioSource>()), a => Assert.Equal(1f, a.volume));
		// With no stored available level, none of the level buttons 1 to 30 is enabled.
		Assert.DoesNotContain(Enumerable.Range(1, 30), Enabled);
		Assert.False(menu.Dancing_Ragdoll_001.animation.isPlaying);

		// The dance animations and looping menu music start only after one more frame.
		Frames(1);
		Assert.True(menu.Dancing_Ragdoll_004.animation.isPlaying && menu.Menu_MUsic.isPlaying && menu.Menu_MUsic.loop);
		Click("Level01");
		// Level01 is disabled, so clicking it loads nothing and LoadedLevel stays 0.
		Assert.Equal(0, EngineHost.LoadedLevel);
	}

	[Fact]
	public void LevelButtonsOpenUpToTheAvailableLevel()
	{
		// The stored value must be set before Menu() loads the scene for the buttons to read it.
		PlayerPrefs.SetInt("Levelavalable", 3);
		Menu();
		Assert.True(Enabled(1) && Enabled(3));
		Assert.False(Enabled(4));
		Click("Level04");
		Assert.Equal(0, EngineHost.LoadedLevel);
		Click("Level03");
		Assert.Equal(3, EngineHost.LoadedLevel);
	}

	[Fact]
	public void StartLoadsLevelOneAndQuitEnds()
	{
		Menu();
		Click("StartButton");
		Assert.Equal(1, EngineHost.LoadedLevel);
		Menu();
		Click("QuitButton");
		Assert.True(EngineHost.Ended);
	}

	[Fact]
	public void QualityStepsOneLevelAndStopsAtEitherEnd()
	{
		Main_Menu_Main_Script menu = Menu();
		// QualityLevel runs Fastest, Fast, Simple, Good, Beautiful, Fantastic, and each click
		// moves one step from the default Good. Three Rights end on Fantastic, four Lefts from
		// there reach Fast, and two more reach Fastest.
		Click("QualityRight");
		Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
		Click("QualityRight");
		Click("QualityRight");
		Assert.Equal("Fantastic", Text("QualityText"));
		Assert.Equal("Fantastic", PlayerPrefs.GetString("Player"));
		for (int i = 0; i < 4; i++) Click("QualityLeft");
		Assert.Equal(QualityLevel.Fast, QualitySettings.currentLevel);
		Assert.Equal(RenderingPath.VertexLit, Camera.main.renderingPath);
		Click("QualityLeft");
		Click("QualityLeft");
		Assert.Equal("Fastest", Text("QualityText"));
		Assert.Equal("Fastest", PlayerPrefs.GetString("Player"));
		// Fastest turns the glow off and sets other background and light values; one Right back to
		// Fast turns the glow on again.
		Assert.False(Camera.main.GetComponent<GlowEffect>().enabled);
		Assert.Equal(0.588f, menu.BackGroundImage.color.r);
		Assert.Equal(2f, menu.PointLight.intensity);
		Assert.Equal(0.9009589f, menu.Sun.intensity);
		Click("QualityRight");
		Assert.True(Camera.main.GetComponent<GlowEffect>().enabled);
		Assert.Equal("Fast", PlayerPrefs.GetString("Player"));
	}

	[Fact]
	public void ResolutionStepsThroughTheList()
	{
		Menu();
		// Right from the default 1024X768 gives 1280X720, and two Lefts from there give 800X600.
		Click("ResolutionRight");
		Assert.Equal("1280X720", Text("ResolutionText"));
		Assert.True(Screen.width == 1280 && Screen.height == 720);
		Assert.Equal(1280, PlayerPrefs.GetInt("ScrResX"));
		Click("ResolutionLeft");
		Click("ResolutionLeft");
		Assert.Equal("800X600", Text("ResolutionText"));
		Assert.Equal(600, PlayerPrefs.GetInt("ScrResY"));

		// Standard error is captured while the list is pushed against both ends, so the test can
		// require that nothing was written there. It is restored before the assert so that a
		// failure still reports normally.
		TextWriter stderr = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		for (int i = 0; i < 2; i++) Click("ResolutionLeft");
		Assert.Equal("640X480", Text("ResolutionText"));
		for (int i = 0; i < 7; i++) Click("ResolutionRight");
		Assert.Equal("1920X1080", Text("ResolutionText"));
		Console.SetError(stderr);
		Assert.Equal("", errors.ToString());
	}

	[Fact]
	public void VsyncToggleSwitchesAndStores()
	{
		Menu();
		Click("VsyncButton");
		Assert.Equal("V-Sync off", Text("VsyncText"));
		// The stored value is inverted against the setting: 1 means V-Sync off, with vSyncCount at
		// 0.
		Assert.Equal(1, PlayerPrefs.GetInt("Vsync"));
		Assert.Equal(0, QualitySettings.vSyncCount);
		Click("VsyncButton");
		Assert.Equal("V-Sync on", Text("VsyncText"));
		Assert.Equal(0, PlayerPrefs.GetInt("Vsync"));
		Assert.Equal(1, QualitySettings.vSyncCount);
	}

	[Fact]
	public void WindowedToggleFollowsTheScreenAndRestartsTheDances()
	{
		Main_Menu_Main_Script menu = Menu();
		// Fifty frames pass first so that the dance clip times checked after the toggle are not
		// still at their start.
		Frames(50);
		Click("WindowedButton");
		Assert.Equal("Windowed on", Text("WindowedText"));
		Assert.Equal(1, PlayerPrefs.GetInt("Windowed"));
		Assert.False(Screen.fullScreen);
		Frames(2);
		Assert.InRange(menu.Dancing_Ragdoll_001.animation["Take 001"].time, 8.218f, 8.4f);
		Assert.InRange(menu.Dancing_Ragdoll_002.animation["Take 001"].time, 16.701f, 16.9f);
		Assert.True(menu.Menu_MUsic.isPlaying);

		// Switching back to full screen outside the menu is picked up within one frame, which
		// resets the button, its text and the stored value.
		Screen.SetResolution(1024, 768, true);
		Frames(1);
		Assert.Equal("On", Find("WindowedButton").GetComponent<UIStateToggleBtn>().StateName);
		Assert.Equal("Windowed off", Text("WindowedText"));
		Assert.Equal(0, PlayerPrefs.GetInt("Windowed"));
	}

	[Fact]
	public void SlidersSetAndStoreTheVolumesInTheMenuAndThePause()
	{
		Main_Menu_Main_Script menu = Menu();
		Find("SoundSlider").GetComponent<UISlider>().Slide(0.25f);
		Find("MusicSlider").GetComponent<UISlider>().Slide(0.5f);
		Assert.Equal(0.25f, Find("SFX_Button").GetComponent<AudioSource>().volume);
		Assert.Equal(0.5f, menu.Menu_MUsic.volume);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundVolume"));

		// Starting level 1 shows the stored 0.25 being applied to the level's SFX_Gun. Escape then
		// opens the pause, whose sliders change the level's SFX and Menu_Music volumes and store
		// the music volume.
		Click("StartButton");
		Frames(1);
		Assert.Equal(0.25f, Find("SFX_Gun").GetComponent<AudioSource>().volume);
		Key(KeyCode.Escape);
		Find("SoundSlider").GetComponent<UISlider>().Slide(0.75f);
		Find("MusicSlider").GetComponent<UISlider>().Slide(0.125f);
		Assert.All(Find("SFX_Target").GetComponents<AudioSource>(), a => Assert.Equal(0.75f, a.volume));
		Assert.Equal(0.125f, Find("Menu_Music").GetComponent<AudioSource>().volume);
		Assert.Equal(0.125f, PlayerPrefs.GetFloat("MusicVolume"));
	}
}

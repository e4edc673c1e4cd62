// The program's start: loads the main menu, then plays the game from typed commands, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Program
{
	static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

	public static void Main()
	{
		Start();
		string line;
		while (!EngineHost.Ended && (line = Console.ReadLine()) != null)
			Run(line, Console.Out);
	}

	/// <summary>Gives the engine the scenes and loads the main menu.</summary>
	public static void Start()
	{
		EngineHost.SceneBuilder = Scenes.Build;
		EngineHost.LoadScene(0);
		Console.WriteLine("Main menu loaded");
		Frames(2, Console.Out);
	}

	/// <summary>The newest active object of that name; a name with a slash is a path, as GameObject.Find takes it.</summary>
	public static GameObject Find(string name)
	{
		if (name.Contains("/")) return GameObject.Find(name);
		return EngineHost.Objects.LastOrDefault(go => go.name == name);
	}

	/// <summary>The key held for the frames, then released and one frame more.</summary>
	public static void Key(KeyCode key, int frames, TextWriter output)
	{
		EngineHost.Press(key);
		Frames(frames, output);
		EngineHost.Release(key);
		Frames(1, output);
	}

	/// <summary>A left click on a UI control: pressed for a frame, then released.</summary>
	public static void Click(UIButton button, TextWriter output)
	{
		EngineHost.Press(KeyCode.Mouse0);
		button.Press();
		Frames(1, output);
		EngineHost.Release(KeyCode.Mouse0);
		button.Release();
		Frames(1, output);
	}

	public static void Frames(int count, TextWriter output)
	{
		for (int i = 0; i < count && !EngineHost.Ended; i++)
		{
			int loads = EngineHost.Loads;
			EngineHost.RunFrames(1);
			if (EngineHost.Loads != loads)
				output.WriteLine(EngineHost.LoadedLevel == 0 ? "Main menu loaded" : "Level " + EngineHost.LoadedLevel + " loaded");
		}
		if (EngineHost.Ended) output.WriteLine("The game has ended");
	}

	public static void Run(string line, TextWriter output)
	{
		string[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		try
		{
			if (!Command(w, output)) output.WriteLine("No such command: " + line);
		}
		catch (ArgumentException e)
		{
			output.WriteLine(e.Message);
		}
	}

	static GameObject Named(string name)
	{
		GameObject go = Find(name);
		if (go == null) throw new ArgumentException("No active object named " + name);
		return go;
	}

	static float Number(string[] w, int i, float unset)
	{
		float f;
		if (i >= w.Length) return unset;
		if (!float.TryParse(w[i], NumberStyles.Float, Inv, out f)) throw new ArgumentException("Not a number: " + w[i]);
		return f;
	}

	static bool Command(string[] w, TextWriter output)
	{
		switch (w[0])
		{
			case "mouse":
				EngineHost.SetMouse(Number(w, 1, 0), Number(w, 2, 0));
				return true;
			case "key":
				KeyCode key;
				if (w.Length < 2 || !Enum.TryParse(w[1], out key)) throw new ArgumentException("No such key: " + (w.Length < 2 ? "" : w[1]));
				Key(key, (int)Number(w, 2, 1), output);
				return true;
			case "click":
				UIButton button = Named(w.Length > 1 ? w[1] : "").GetComponent<UIButton>();
				if (button == null) throw new ArgumentException(w[1] + " is not a button");
				Click(button, output);
				return true;
			case "slide":
				UISlider slider = Named(w.Length > 1 ? w[1] : "").GetComponent<UISlider>();
				if (slider == null) throw new ArgumentException(w[1] + " is not a slider");
				slider.Slide(Number(w, 2, 0));
				return true;
			case "touch":
			case "part":
				if (w.Length < 3) throw new ArgumentException("Name two objects");
				GameObject a = Named(w[1]), b = Named(w[2]);
				if (w[0] == "part") EngineHost.Part(a, b);
				else EngineHost.Touch(a, b, new Vector3(Number(w, 3, 0), Number(w, 4, 1), Number(w, 5, 0)));
				return true;
			case "wait":
				Frames((int)Number(w, 1, 1), output);
				return true;
			case "show":
				Show(output);
				return true;
		}
		return false;
	}

	static void Show(TextWriter o)
	{
		GameObject[] all = EngineHost.Objects;
		UIPanelManager panels = all.Select(go => go.GetComponent<UIPanelManager>()).FirstOrDefault(p => p != null);
		o.WriteLine("level {0}  score {1}  panel {2}", EngineHost.LoadedLevel, Global.TotalScore, panels == null || panels.Shown < 0 ? "none" : panels.Shown.ToString());
		foreach (GameObject go in all)
		{
			SpriteText text = go.GetComponent<SpriteText>();
			UIStateToggleBtn toggle = go.GetComponent<UIStateToggleBtn>();
			UIButton button = go.GetComponent<UIButton>();
			UISlider slider = go.GetComponent<UISlider>();
			UIProgressBar bar = go.GetComponent<UIProgressBar>();
			if (text != null) o.WriteLine("  {0}: \"{1}\"", go.name, text.Text);
			else if (toggle != null) o.WriteLine("  {0}: {1}", go.name, toggle.StateName);
			else if (button != null) o.WriteLine("  {0}: {1}", go.name, button.controlIsEnabled ? "enabled" : "disabled");
			else if (slider != null) o.WriteLine("  {0}: {1}", go.name, slider.Value.ToString("0.00", Inv));
			else if (bar != null) o.WriteLine("  {0}: {1}", go.name, bar.Value.ToString("0.00", Inv));
		}
		string playing = string.Join(", ", all.Where(go => go.GetComponents<AudioSource>().Any(a => a.isPlaying)).Select(go => go.name));
		o.WriteLine("sounds playing: " + (playing.Length == 0 ? "none" : playing));
		o.WriteLine("quality {0}  vSyncCount {1}  screen {2}x{3} {4}", QualitySettings.currentLevel, QualitySettings.vSyncCount, Screen.width, Screen.height, Screen.fullScreen ? "full screen" : "windowed");
		if (Camera.main != null) o.WriteLine("camera " + Camera.main.transform.position);
		foreach (GameObject go in all.Where(go => go.tag == "Doll" && go.transform.parent == null))
			o.WriteLine("dummy at {0} moving {1}", go.transform.position, go.rigidbody.velocity);
	}
}

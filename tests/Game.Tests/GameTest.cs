using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine afresh with the host's scenes.</summary>
public abstract class GameTest
{
	protected GameTest()
	{
		EngineHost.Reset();
		EngineHost.SceneBuilder = Scenes.Build;
		Global.TotalScore = 0;
		Global.RestartButtonPressedTimes = 0;
	}

	/// <summary>The menu (unless its music plays on), then level n, and its first frame.</summary>
	protected static MainScript Level(int n)
	{
		if (Find("Menu_Music") == null) EngineHost.LoadScene(0);
		EngineHost.LoadScene(n);
		EngineHost.RunFrames(1);
		return Find("MainScriptObject").GetComponent<MainScript>();
	}

	protected static GameObject Find(string name) { return Program.Find(name); }
	protected static void Frames(int n) { EngineHost.RunFrames(n); }
	protected static void Click(string name) { Program.Click(Find(name).GetComponent<UIButton>(), TextWriter.Null); }
	protected static void Key(KeyCode key, int frames = 1) { Program.Key(key, frames, TextWriter.Null); }
	protected static void Touch(GameObject a, GameObject b, float nx, float ny) { EngineHost.Touch(a, b, new Vector3(nx, ny, 0)); }
	protected static string Text(string name) { return Find(name).GetComponent<SpriteText>().Text; }

	/// <summary>A new object in the running scene, with the given components.</summary>
	protected static GameObject Make(string name, float x, float y, string tag, params System.Type[] components)
	{
		GameObject go = Scenes.Make(name, null, x, y, tag);
		foreach (System.Type t in components)
			typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null);
		return go;
	}

	/// <summary>A dummy root tagged Doll with a body and a box.</summary>
	protected static GameObject Dummy(float x, float y)
	{
		return Make("dummy", x, y, "Doll", typeof(Rigidbody), typeof(BoxCollider));
	}

	protected static AudioSource[] Sounds(int count)
	{
		GameObject go = Make("sounds", 0, 0, null);
		return Enumerable.Range(0, count).Select(i => go.AddComponent<AudioSource>()).ToArray();
	}

	/// <summary>Three new sources in the script's fields Prefix_001 to Prefix_003.</summary>
	protected static AudioSource[] Sounds(MonoBehaviour script, string prefix)
	{
		AudioSource[] s = Sounds(3);
		for (int i = 0; i < 3; i++)
			script.GetType().GetField(prefix + "_00" + (i + 1)).SetValue(script, s[i]);
		return s;
	}

	protected static void Near(Vector3 expected, Vector3 actual) { Assert.InRange((expected - actual).magnitude, 0, 1e-3f); }

	protected static int Playing(params AudioSource[] sources) { return sources.Count(s => s.isPlaying); }
}

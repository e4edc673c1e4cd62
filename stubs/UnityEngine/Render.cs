// Stand-in for the Unity engine's rendering, animation and sound: plain state that can be read back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum RenderingPath { UsePlayerSettings, VertexLit, Forward, DeferredLighting }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;

		public static Camera main
		{
			get
			{
				// Neither the camera's enabled flag nor the object's active state is checked,
				// unlike Unity, which returns the first enabled camera tagged MainCamera.
				GameObject go = EngineHost.Objects.FirstOrDefault(o => o.tag == "MainCamera" && o.GetComponent<Camera>() != null);
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		// Perspective ray through a screen pixel, (0, 0) at the bottom left.
		public Ray ScreenPointToRay(Vector3 position)
		{
			float tan = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
			float nx = 2 * position.x / Screen.width - 1, ny = 2 * position.y / Screen.height - 1;
			Vector3 local = new Vector3(nx * tan * Screen.width / Screen.height, ny * tan, 1);
			return new Ray(transform.position, transform.rotation * local);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1;
	}

	public class Material : Object
	{
		public Color color = new Color(1, 1, 1);
		Dictionary<string, float> floats = new Dictionary<string, float>();

		public void SetFloat(string propertyName, float value) { floats[propertyName] = value; }
		public float GetFloat(string propertyName) { float v; return floats.TryGetValue(propertyName, out v) ? v : 0; }
	}

	public class Renderer : Component
	{
		Material m_Material;
		public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
	}

	public class LineRenderer : Renderer
	{
		List<Vector3> points = new List<Vector3> { Vector3.zero, Vector3.zero };

		public Vector3[] Points { get { return points.ToArray(); } }

		public void SetVertexCount(int count)
		{
			while (points.Count < count) points.Add(Vector3.zero);
			if (points.Count > count) points.RemoveRange(count, points.Count - count);
		}

		// An index past the vertex count is passed over, as the engine logs and ignores it.
		public void SetPosition(int index, Vector3 position)
		{
			if (index >= 0 && index < points.Count) points[index] = position;
		}

		internal LineRenderer CopyPoints() { points = new List<Vector3>(points); return this; }
	}

	public class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		int[] m_Triangles = new int[0];

		public Vector3[] normals = new Vector3[0];

		// Fewer vertices than the triangles index are refused, as the engine refuses them.
		public Vector3[] vertices
		{
			get { return m_Vertices; }
			set
			{
				value = value ?? new Vector3[0];
				if (m_Triangles.Any(i => i >= value.Length))
				{
					Console.Error.WriteLine("Mesh.vertices: the triangles index more vertices than given");
					return;
				}
				m_Vertices = value;
			}
		}

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Triangles = new int[0];
			normals = new Vector3[0];
		}

		// Indices past the vertices are refused, as the engine refuses them.
		public int[] triangles
		{
			get { return m_Triangles; }
			set
			{
				if (value == null || value.Any(i => i < 0 || i >= m_Vertices.Length))
				{
					Console.Error.WriteLine("Mesh.triangles: an index is out of bounds of the vertices");
					return;
				}
				m_Triangles = value;
			}
		}

		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += face; n[b] += face; n[c] += face;
			}
			normals = n.Select(v => v.normalized).ToArray();
		}
	}

	public class MeshFilter : Component
	{
		Mesh m_Mesh;
		public Mesh mesh { get { return m_Mesh ?? (m_Mesh = new Mesh()); } set { m_Mesh = value; } }
	}

	public class ParticleEmitter : Component
	{
		public bool emit;
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float length = 1;
		internal bool playing;
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();

		// A state is made on first use.
		public AnimationState this[string name]
		{
			get
			{
				// An unknown name yields a new state here, unlike Unity, which returns null for a
				// clip the component does not have.
				AnimationState s = states.FirstOrDefault(x => x.name == name);
				if (s == null) states.Add(s = new AnimationState { name = name });
				return s;
			}
		}

		public bool isPlaying { get { return states.Any(s => s.playing); } }

		public bool IsPlaying(string name) { return this[name].playing; }

		public void Play() { Play(states.Count > 0 ? states[0].name : "Default"); }

		public void Play(string name)
		{
			foreach (AnimationState s in states) s.playing = false;
			this[name].playing = true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) { s.playing = false; s.time = 0; }
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Where(x => x.playing))
			{
				s.time += dt;
				if (s.time >= s.length) { s.playing = false; s.time = 0; }
			}
		}

		internal Animation CopyStates()
		{
			states = states.Select(s => new AnimationState { name = s.name, time = s.time, length = s.length, playing = s.playing }).ToList();
			return this;
		}
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool loop;
		public float length = 1;
		float played;
		bool playing;

		public bool isPlaying { get { return playing; } }

		/// <summary>
		/// Plays for length seconds without any clip. Unity plays nothing when no clip is set.
		/// </summary>
		public void Play() { playing = true; played = 0; }
		public void Stop() { playing = false; }

		internal void Advance(float dt)
		{
			if (!playing) return;
			played += dt;
			if (!loop && played >= length) playing = false;
		}
	}
}

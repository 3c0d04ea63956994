// Stand-in for Unity's renderers, materials, shaders, RenderSettings, GUITexture, Light, Gizmos and ParticleSystem: state only, nothing is drawn.
using System;

namespace UnityEngine
{
	public class Shader : Object
	{
		public static Shader Find (string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material (Shader shader) { this.shader = shader; }
		public Material (Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; name = source.name; }
		public void SetColor (string property, Color c) { color = c; }
		public Color GetColor (string property) { return color; }
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static float fogDensity, fogStartDistance, fogEndDistance = 300;
		public static Color fogColor = Color.gray, ambientLight = Color.gray;
	}

	public class Renderer : Component
	{
		public bool enabled = true, receiveShadows = true;
		public Material sharedMaterial;
		public Material[] sharedMaterials = new Material[0];
		public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
		public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds (transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5; public void Clear () { } }
	public class LineRenderer : Renderer { public int positionCount; public void SetPosition (int i, Vector3 p) { } }

	public class GUITexture : Behaviour
	{
		public Texture texture;
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
		public bool HitTest (Vector3 screenPosition) { return enabled && pixelInset.Contains (screenPosition); }
	}

	public enum LightType { Spot, Directional, Point }
	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1, range = 10, spotAngle = 30;
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawWireSphere (Vector3 center, float radius) { }
		public static void DrawSphere (Vector3 center, float radius) { }
		public static void DrawWireCube (Vector3 center, Vector3 size) { }
		public static void DrawCube (Vector3 center, Vector3 size) { }
		public static void DrawLine (Vector3 from, Vector3 to) { }
		public static void DrawRay (Vector3 from, Vector3 direction) { }
	}

	// Plays (from the start when playOnAwake) until stopped; its collider, if it has one, is where the particles hit.
	public class ParticleSystem : Component
	{
		public struct EmissionModule
		{
			internal ParticleSystem system;
			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}
		public bool playOnAwake = true, loop = true;
		public float duration = 5, startSpeed = 5, startSize = 1, startLifetime = 5, playbackSpeed = 1;
		public Color startColor = Color.white;
		internal bool emitting = true;
		bool? playing;
		bool paused;

		public bool isPlaying { get { return playing ?? playOnAwake; } }
		public bool isStopped { get { return !isPlaying && !paused; } }
		public bool isPaused { get { return paused; } }
		public bool isEmitting { get { return isPlaying && emitting; } }
		public bool enableEmission { get { return emitting; } set { emitting = value; } }
		public EmissionModule emission { get { return new EmissionModule { system = this }; } }

		public void Play () { Play (true); }
		public void Play (bool withChildren) { Each (withChildren, p => { p.playing = true; p.paused = false; }); }
		public void Stop () { Stop (true); }
		public void Stop (bool withChildren) { Each (withChildren, p => { p.playing = false; p.paused = false; }); }
		public void Pause (bool withChildren = true) { Each (withChildren, p => { if (p.isPlaying) { p.playing = false; p.paused = true; } }); }
		public void Clear (bool withChildren = true) { }
		public void Emit (int count) { }
		public bool IsAlive (bool withChildren = true) { return isPlaying; }
		void Each (bool withChildren, Action<ParticleSystem> a)
		{
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem> (true)) a (p);
			else a (this);
		}
	}
}

// Stand-in for Unity's renderers, materials, shaders, RenderSettings, GUITexture, Light, Gizmos and ParticleSystem: state only, nothing is drawn.
using System;

namespace UnityEngine
{
	public static class RenderSettings
	{
		public static float fogDensity;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class GUITexture : Behaviour
	{
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static void DrawWireSphere (Vector3 center, float radius) { }
	}

	// Plays (from the start when playOnAwake) until stopped; its collider, if it has one, is where the particles hit.
	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		internal bool emitting = true;
		bool? playing;
		bool paused;

		public bool isPlaying { get { return playing ?? playOnAwake; } }
		public bool enableEmission { get { return emitting; } set { emitting = value; } }

		public void Play () { Play (true); }
		public void Play (bool withChildren) { Each (withChildren, p => { p.playing = true; p.paused = false; }); }
		public void Stop () { Stop (true); }
		public void Stop (bool withChildren) { Each (withChildren, p => { p.playing = false; p.paused = false; }); }
		void Each (bool withChildren, Action<ParticleSystem> a)
		{
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem> (true)) a (p);
			else a (this);
		}
	}
}

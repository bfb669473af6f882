// Stand-in for the Unity engine: built-in components (camera, canvas, renderers, animation, audio), input, screen, device and random numbers
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// No tags here: the main camera is the first camera of the loaded objects.
		public static Camera main => FindObjectOfType<Camera>();
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
		public bool blocksRaycasts = true;
	}

	public class Renderer : Component
	{
		public Material material;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}

	public class ParticleSystem : Component { }

	public class Collider2D : Behaviour { }

	public class Animation : Behaviour
	{
		public AnimationClip clip;

		// A blank animation holds every clip asked for, as a blank clip of that name; nothing moves.
		Dictionary<string, AnimationClip> m_Clips;
		public AnimationClip GetClip(string name)
		{
			if (clip != null && clip.name == name) return clip;
			m_Clips ??= new Dictionary<string, AnimationClip>();
			if (!m_Clips.TryGetValue(name, out AnimationClip c)) m_Clips[name] = c = new AnimationClip { name = name };
			return c;
		}
		public bool Play(string animation) => GetClip(animation) != null;
	}

	// Nothing is heard: playing only keeps the settings.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool playOnAwake = true;
		public void Play() { }
		public void Stop() { }
	}

	[Serializable]
	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	[Serializable]
	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve() { }
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		// Linear between keys and flat beyond them; a curve without keys returns its argument.
		public float Evaluate(float time)
		{
			if (keys == null || keys.Length == 0) return time;
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time <= b.time) return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
			}
			return keys[keys.Length - 1].value;
		}
	}

	public enum KeyCode { Escape = 27, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, L = 108, S = 115, T = 116 }

	// No keyboard or touch: no key is pressed; the mouse button goes down and up only for a host's EngineHost.Click().
	public static class Input
	{
		public static Vector3 mousePosition => Vector3.zero;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetMouseButtonDown(int button) => button == 0 && EngineHost.s_MouseFrame == EngineHost.s_Frame;
		public static bool GetMouseButtonUp(int button) => button == 0 && EngineHost.s_MouseFrame == EngineHost.s_Frame;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	// No window: the resolution asked for is ignored.
	public static class Screen
	{
		public static int sleepTimeout = SleepTimeout.SystemSetting;
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => "standin-device-0001";
	}

	public struct LayerMask
	{
		// Unity's built-in layers; any other name is not a layer.
		public static int NameToLayer(string layerName) => layerName switch
		{
			"Default" => 0, "TransparentFX" => 1, "Ignore Raycast" => 2, "Water" => 4, "UI" => 5, _ => -1
		};
	}

	public static class Random
	{
		static readonly System.Random s_Random = new System.Random();

		public static float value => (float)s_Random.NextDouble();
		// The int form excludes max; with max below min it gives a number in (max, min].
		public static int Range(int min, int max) => min == max ? min : min < max ? s_Random.Next(min, max) : s_Random.Next(max + 1, min + 1);
		public static float Range(float min, float max) => min + (max - min) * value;
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 v;
				do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (v.x * v.x + v.y * v.y + v.z * v.z > 1f);
				return v;
			}
		}
	}
}

// Stand-in for the Unity engine: built-in components (camera, canvas, renderers, animation, audio), input, screen, device and random numbers
using System;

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
		public AnimationClip GetClip(string name) => new AnimationClip { name = name };
		public bool Play(string animation) => true;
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

	// No keys are held: a curve returns its argument.
	[Serializable]
	public class AnimationCurve
	{
		public float Evaluate(float time) => time;
	}

	public enum KeyCode { Escape = 27, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, L = 108, S = 115, T = 116 }

	// No keyboard or touch: no key is pressed; the mouse button goes down and up only for the host's EngineHost.PressMouseButton().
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

		// The int form excludes max; with max below min it gives a number in (max, min].
		public static int Range(int min, int max) => min == max ? min : min < max ? s_Random.Next(min, max) : s_Random.Next(max + 1, min + 1);
		public static float Range(float min, float max) => min + (max - min) * (float)s_Random.NextDouble();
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

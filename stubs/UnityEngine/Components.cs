// Plain stand-in for the Unity engine: camera, sound, particles, text and colour, with no renderer
// and no sound device. Clips are named placeholders with no samples; Gizmos draws nothing.
using System;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Component
	{
		public static Camera main => Engine.Live<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class ParticleSystem : Component
	{
		public int particleCount { get; private set; }
		public bool isPlaying { get; private set; }
		public void Emit(int count) => particleCount += count;
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class Material : Object
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header)
		{
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max)
		{
		}
	}

	public static class Gizmos
	{
		public static void DrawRay(Vector3 from, Vector3 direction)
		{
		}

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}

		public static void DrawSphere(Vector3 center, float radius)
		{
		}
	}
}

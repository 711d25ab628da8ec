// Stand-in for the engine's cameras, lights, renderers, sound and fog settings. Nothing is drawn or
// heard: the state stays readable so that the host can print the screen.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public Color backgroundColor;
		public float farClipPlane = 1000f;
		public bool orthographic;
		public float orthographicSize = 5f;

		/// <summary>The enabled camera tagged MainCamera.</summary>
		public static Camera main { get { return Host.mainCamera(); } }

		private float pixelsPerUnit(float depth)
		{
			if (orthographic) return Screen.height / 2f / orthographicSize;
			return Screen.height / 2f / System.MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2f) / depth;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float s = pixelsPerUnit(l.z == 0f ? 1e-6f : l.z);
			return new Vector3(Screen.width / 2f + l.x * s, Screen.height / 2f + l.y * s, l.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float s = pixelsPerUnit(position.z == 0f ? 1e-6f : position.z);
			Vector3 l = new Vector3((position.x - Screen.width / 2f) / s, (position.y - Screen.height / 2f) / s, position.z);
			return transform.position + transform.rotation * l;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			if (orthographic)
			{
				return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), transform.forward);
			}
			Vector3 far = ScreenToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class AudioSource : Behaviour
	{
		public bool ignoreListenerPause;
		/// <summary>The host's setting: how long the clip lasts; 0 plays until stopped.</summary>
		public float clipLength;
		private bool _playing;
		private float _startTime;

		/// <summary>
		/// In Unity the length comes from the assigned clip; here clipLength sets it, and 0 keeps
		/// the source playing until Stop.
		/// </summary>
		public bool isPlaying { get { return _playing && (clipLength <= 0f || Time.time - _startTime < clipLength); } }

		public void Play()
		{
			_playing = true;
			_startTime = Time.time;
		}

		public void Stop() { _playing = false; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor;
	}

	public enum FogMode { Linear = 1 }

	public static class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode;
		public static Color fogColor;
		public static float fogStartDistance;
		public static float fogEndDistance;
	}
}

// Stand-in for Unity's built-in components: camera, audio, animator, renderers, particles and lights, as plain data holders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;

		/// <summary>The first live, active camera.</summary>
		public static Camera main { get { return FindObjectsOfType<Camera> ().FirstOrDefault (c => c.enabled); } }

		/// <summary>A perspective ray through a pixel of the Screen.width by Screen.height view.</summary>
		public Ray ScreenPointToRay (Vector3 pos)
		{
			float tan = (float)Math.Tan (fieldOfView * Math.PI / 360);
			float aspect = (float)Screen.width / Screen.height;
			Vector3 dir = new Vector3 ((2 * pos.x / Screen.width - 1) * tan * aspect, (2 * pos.y / Screen.height - 1) * tan, 1);
			return new Ray (transform.position, transform.rotation * dir);
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }
		public static AudioClip Create (string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	/// <summary>Plays nothing aloud; isPlaying holds while a clip's length has not run out, in unscaled time.</summary>
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public AudioClip clip;
		double clipEnd, oneShotEnd;

		public bool isPlaying { get { return Engine.realTime < Math.Max (clipEnd, oneShotEnd); } }

		public void Play ()
		{
			clipEnd = clip == null ? 0 : Engine.realTime + clip.length;
		}

		/// <summary>Stops the clip and the one-shots.</summary>
		public void Stop () { clipEnd = oneShotEnd = 0; }

		public void PlayOneShot (AudioClip clip)
		{
			if (clip == null) {
				Debug.LogError ("PlayOneShot was called with a null AudioClip.");
				return;
			}
			oneShotEnd = Math.Max (oneShotEnd, Engine.realTime + clip.length);
		}
	}

	/// <summary>Keeps the parameters that scripts set; the host reads them with GetBool.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] Dictionary<string, bool> parameters = new Dictionary<string, bool> ();
		public void SetTrigger (string name) { parameters [name] = true; }
		public void SetBool (string name, bool value) { parameters [name] = value; }
		public bool GetBool (string name) { return parameters.TryGetValue (name, out bool v) && v; }
	}

	public struct AnimatorStateInfo { }

	public abstract class StateMachineBehaviour : Object
	{
		public virtual void OnStateExit (Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
	}

	public class Material : Object
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color> { { "_Color", Color.white } };

		internal Material () { }
		public Material (Material source) { colors = new Dictionary<string, Color> (source.colors); }

		public Color color { get { return GetColor ("_Color"); } set { SetColor ("_Color", value); } }
		public void SetColor (string name, Color value) { colors [name] = value; }
		public Color GetColor (string name) { return colors.TryGetValue (name, out Color c) ? c : Color.clear; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared = new Material ();
		[NonSerialized] bool instanced;

		/// <summary>The renderer's own copy of its material, made at first use.</summary>
		public Material material
		{
			get {
				if (!instanced) {
					shared = new Material (shared);
					instanced = true;
				}
				return shared;
			}
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		Vector3[] positions = new Vector3[2];
		public void SetPosition (int index, Vector3 position) { positions [index] = position; }
		public Vector3 GetPosition (int index) { return positions [index]; }
	}

	public class ParticleSystem : Component
	{
		public int particleCount { get; private set; }
		public void Emit (int count) { particleCount += count; }
	}

	public enum LightType { Spot, Directional, Point, Area }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public static Light[] GetLights (LightType type, int layer)
		{
			return FindObjectsOfType<Light> ().Where (l => l.type == type).ToArray ();
		}
	}
}

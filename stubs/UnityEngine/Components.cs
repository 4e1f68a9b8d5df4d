// Stand-in for the game engine's animation, audio, rendering and immediate-mode GUI parts. Nothing is
// drawn or heard: each part keeps the state the scripts set, so a host or a test can read it back.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public class RuntimeAnimatorController : Object {
	}

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public RuntimeAnimatorController runtimeAnimatorController;

		public void SetBool (string name, bool value) {
			bools [name] = value;
		}

		public bool GetBool (string name) {
			bool value;
			return bools.TryGetValue (name, out value) && value;
		}
	}

	/// <summary>Plays one clip at a time until stopped; the default clip has an empty name.</summary>
	public class Animation : Behaviour {
		string playing;

		public void Play () {
			Play ("");
		}

		public void Play (string animation) {
			playing = animation;
		}

		public void CrossFade (string animation, float fadeLength) {
			Play (animation);
		}

		public void Stop () {
			playing = null;
		}

		public bool IsPlaying (string name) {
			return playing == name;
		}
	}

	public class AudioClip : Object {
	}

	/// <summary>A clip plays until it is paused or stopped.</summary>
	public class AudioSource : Behaviour {
		public float volume = 1;
		public float pitch = 1;
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
		}

		public void Pause () {
			isPlaying = false;
		}

		public void Stop () {
			isPlaying = false;
		}

		public void PlayOneShot (AudioClip clip, float volumeScale) {
			Debug.Log ("PlayOneShot at volume " + volume * volumeScale);
		}
	}

	public class MeshRenderer : Component {
		public bool enabled = true;
	}

	public class TrailRenderer : Component {
		public float time;
	}

	public class ParticleSystem : Component {
		bool emitting = true;
		public float startSize = 1;
		public float startSpeed = 5;
		public float startLifetime = 5;

		public EmissionModule emission { get { return new EmissionModule (this); } }

		public struct EmissionModule {
			readonly ParticleSystem system;

			internal EmissionModule (ParticleSystem system) {
				this.system = system;
			}

			public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
		}

		public void Clear () {
		}

		public void Play () {
		}
	}

	public class Camera : Behaviour {
		/// <summary>The camera rendering now, set for each camera's OnWillRenderObject pass.</summary>
		public static Camera current;
	}

	public class Material : Object {
		readonly Dictionary<string, Vector3> vectors = new Dictionary<string, Vector3> ();

		public void SetVector (string name, Vector3 value) {
			vectors [name] = value;
		}

		public Vector3 GetVector (string name) {
			Vector3 value;
			vectors.TryGetValue (name, out value);
			return value;
		}
	}

	/// <summary>Keeps the texts drawn in the last OnGUI pass; a host presses a button by its text.</summary>
	public static class GUILayout {
		public static readonly List<string> drawn = new List<string> ();
		internal static string pressed;

		public static void Press (string text) {
			pressed = text;
		}

		public static void Label (string text) {
			drawn.Add (text);
		}

		public static bool Button (string text) {
			drawn.Add (text);
			return text == pressed;
		}

		public static void BeginHorizontal () {
		}

		public static void EndHorizontal () {
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		public RequireComponent (Type type) {
		}
	}

	public class ExecuteInEditMode : Attribute {
	}
}

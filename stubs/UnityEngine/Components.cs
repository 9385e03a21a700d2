// Stand-in for Unity's asset and component types that the game's scripts touch: textures and
// materials, renderers, Animation, AudioSource and clips, Collider. No rendering, no sound.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }

	public class Collider : Component { }

	public sealed class AnimationState
	{
		public string name;
		public WrapMode wrapMode;
		public float speed = 1;
	}

	public sealed class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		string playing;

		// The stand-in holds no clips: a state is made the first time its name is used.
		public AnimationState this[string name] {
			get {
				AnimationState s;
				if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name };
				return s;
			}
		}
		public bool Play(string animation) { playing = this[animation].name; return true; }
		public bool IsPlaying(string name) { return playing == name; }
	}

	public class AudioClip : Object
	{
		public float length = 1;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		AudioClip played;
		float startedAt;

		public bool isPlaying { get { return played != null && Time.time < startedAt + played.length; } }
		public void Play() { played = clip; startedAt = Time.time; }
	}
}

// Stand-in of the Unity engine's API: the built-in components and assets that the scripts use.
namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class Material : Object
	{
		// The text screen draws no colours, so none is kept.
		public void SetColor (string name, Color value)
		{
		}
	}

	public class Renderer : Component
	{
		Material shown;

		public Material material {
			get { return shown ?? (shown = new Material { name = gameObject.name }); }
			set { shown = value; }
		}
	}

	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
	}

	// Each change of the text is printed on the screen.
	public class TextMesh : Component
	{
		string shown = "";
		public int fontSize;

		public string text {
			get { return shown; }
			set { shown = Engine.Show (this, shown, value); }
		}
	}

	// Plays for its duration from the frame it is live in, then stops.
	public class ParticleSystem : Component
	{
		public float duration = 1;
		float startTime;

		public bool isPlaying {
			get { return Time.time - startTime < duration; }
		}

		internal override void Wake ()
		{
			startTime = Time.time;
		}
	}

	public class AudioClip : Object
	{
	}

	// Each play is printed on the screen: "sound: <clip name>".
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, playOnAwake;

		internal override void Wake ()
		{
			if (playOnAwake)
				Play ();
		}

		public void Play ()
		{
			Engine.Print ("sound: " + (clip ? clip.name : ""));
		}

		public void PlayDelayed (float delay)
		{
			Play ();
		}
	}
}

// Stand-in for Unity's audio, particles, renderers, device settings, on-screen keyboard (UnityEngine, UnityEngine.UI); starts print via Engine.Output.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
		}
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		double start;
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		// playing until stopped when looping, else for the clip's length (at least the frame it started)
		public bool isPlaying { get { return playing && (loop || Engine.time <= start + (clip == null ? 0f : clip.length)); } }
		public void Play()
		{
			playing = true;
			start = Engine.time;
			if (clip != null) Engine.Output("Sound: " + clip.name);
		}
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { if (clip != null) Engine.Output("Sound: " + clip.name); }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
	}

	public class ParticleSystem : Component
	{
		bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { Play(true); }
		/// <summary>
		/// withChildren is ignored: child particle systems never start here, unlike Unity, which
		/// plays them too when it is true.
		/// </summary>
		public void Play(bool withChildren) { playing = true; Engine.Output("Particles: " + gameObject.name); }
		public void Stop() { playing = false; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
	}

	public class MeshRenderer : Renderer { }

	public class MeshFilter : Component { }

	public static class SystemInfo
	{
		/// <summary>
		/// Fixed at 1024 here, unlike Unity, which reports the device's graphics memory in
		/// megabytes.
		/// </summary>
		public static int graphicsMemorySize { get { return 1024; } }
	}

	public static class QualitySettings
	{
		public static int masterTextureLimit;
	}

	public enum TouchScreenKeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress, NintendoNetworkAccount, Social, Search, DecimalPad, OneTimeCode }

	// The open keyboard gets its text from Engine.Type, which also marks it done.
	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard open;
		public string text;
		public bool done;
		public bool active { get { return open == this; } set { if (!value && open == this) open = null; } }
		/// <summary>
		/// Keeps only the text; Unity also uses the keyboard type and the other options to set up
		/// the keyboard.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			return open = new TouchScreenKeyboard { text = text ?? "" };
		}
	}
}

namespace UnityEngine.UI
{
	public class InputField : MonoBehaviour
	{
		public enum InputType { Standard, AutoCorrect, Password }
		public enum CharacterValidation { None, Integer, Decimal, Alphanumeric, Name, EmailAddress }
		public enum LineType { SingleLine, MultiLineSubmit, MultiLineNewline }
	}
}

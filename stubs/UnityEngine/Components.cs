// Stand-in for the Unity engine: the built-in components, assets and GUI pieces that the game's
// scripts use, with only the members they call. It is not the engine: nothing is drawn or heard;
// sound effects are printed as they play.
using System;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object { }

	public class GUIText : Behaviour
	{
		public string text = "";
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip sound) { Console.WriteLine("sound " + sound.name); }
	}

	// Nothing is drawn: playing the particles shows nothing.
	public class ParticleSystem : Component
	{
		public void Play() { }
		public void Stop() { }
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; private set; }
	}

	public enum TextAnchor { MiddleLeft }

	public class GUIStyle
	{
		public int fontSize;
		public TextAnchor alignment;
	}

	public class GUISkin
	{
		public GUIStyle textField = new GUIStyle();
	}

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
	}

	public enum TouchScreenKeyboardType { NumberPad }

	public class TouchScreenKeyboard
	{
		static TouchScreenKeyboard open;
		public string text;
		public bool done;
		public bool wasCanceled;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			open = new TouchScreenKeyboard { text = text };
			return open;
		}

		/// <summary>
		/// For the player program and the tests alone: types into the keyboard opened last and
		/// presses done.
		/// </summary>
		public static void Type(string text)
		{
			open.text = text;
			open.done = true;
		}
	}
}

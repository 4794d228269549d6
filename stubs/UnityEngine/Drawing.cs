// A stand-in of the engine's API, for running the game's scripts here: drawing state only (there
// is no renderer), IMGUI recorded per frame, and input set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Art is a blank placeholder; its name says which field it fills.</summary>
	public class Texture : Object
	{
	}

	public class Font : Object
	{
	}

	public class TextAsset : Object
	{
		public TextAsset(string text) => this.text = text;
		public string text { get; }
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Color color = new Color(1, 1, 1, 1);
		internal Material Copy() => (Material)MemberwiseClone();
	}

	public class Renderer : Component
	{
		public Material material = new Material();
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	/// <summary>Each OnGUI pass records what it drew; a queued click or typing answers in the next pass.</summary>
	public static class GUI
	{
		static List<string> Drawing => Machine.Current.drawing;

		public static bool Button(Rect position, string text)
		{
			var machine = Machine.Current;
			Drawing.Add("button: " + text);
			if (machine.Click != text) return false;
			machine.Click = null;
			return true;
		}

		public static bool Button(Rect position, Texture image) => Button(position, image.name);

		public static void Label(Rect position, string text, GUIStyle style) => Drawing.Add("label: " + text);

		public static string TextField(Rect position, string text, int maxLength)
		{
			var machine = Machine.Current;
			int number = ++machine.fields;
			if (machine.Typed.TryGetValue(number, out var typed)) text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			Drawing.Add("field " + number + ": " + text);
			return text;
		}
	}

	public enum KeyCode { W, A, S, D, UpArrow, DownArrow, LeftArrow, RightArrow, Space }

	public static class Input
	{
		public static bool GetKey(KeyCode key) => Machine.Current.Keys.Contains(key);
		public static Vector3 acceleration => Machine.Current.Acceleration;
	}

	public static class SystemInfo
	{
		public static bool supportsAccelerometer => Machine.Current.Accelerometer;
	}
}

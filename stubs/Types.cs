// Stand-in for the Unity engine, not the engine itself: its values, assets and the components that
// show or play something, with only the members that src/ and the host call. Nothing is drawn;
// a clip played is written to standard output.
using System;
using System.Globalization;

namespace UnityEngine {

	/// <summary>
	/// Each type only stores plain fields that the host can read back, in place of anything being
	/// drawn or played, and Vector3 prints two decimals in the invariant culture.
	/// </summary>
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
		public static Color blue { get { return new Color(0, 0, 1); } }
		public static Color cyan { get { return new Color(0, 1, 1); } }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color green { get { return new Color(0, 1, 0); } }
		public static Color white { get { return new Color(1, 1, 1); } }
		public override string ToString () { return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a); }
	}

	// Whether it plays, and which clip ("default" for Play()); null when stopped.
	public sealed class Animation : Component {
		public string playing;
		public void Play () { playing = "default"; }
		public void Play (string clip) { playing = clip; }
		public void Stop () { playing = null; }
	}

	public sealed class AudioSource : Component {
		public float volume = 1;
		public void PlayOneShot (AudioClip clip) { Console.WriteLine("play " + clip.name); }
	}

	public sealed class AudioClip : Object {
		public AudioClip (string name) { this.name = name; }
	}

	public sealed class TextMesh : Component {
		public string text = "";
	}

	public sealed class Material : Object {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public sealed class Shader : Object { }

	public class Texture : Object {
		public int width, height;
	}

	public sealed class Texture2D : Texture {
		/// <summary>
		/// The format and mipmap arguments are ignored here, unlike Unity, which builds the texture
		/// with them.
		/// </summary>
		public Texture2D (int width, int height, TextureFormat format, bool mipmap) {
			this.width = width;
			this.height = height;
		}
	}

	public enum TextureFormat { RGB24 }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute {
		public AddComponentMenu (string menuName) { }
	}
}

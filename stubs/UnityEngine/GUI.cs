// Stand-in for the Unity engine: renders nothing and plays no sound.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		internal static List<string> labels = new List<string>();
		public static int depth;
		public static void Label(Rect position, string text) => labels.Add(text);
		public static void Label(Rect position, string text, GUIStyle style) => labels.Add(text);
		public static void Label(Rect position, Texture image) => labels.Add(image == null ? "" : image.name);
	}

	public class GUIStyle
	{
		public int fontSize;
	}
}

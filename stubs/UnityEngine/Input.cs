// Stand-in for the Unity engine: renders nothing and plays no sound.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public enum KeyCode
	{
		None, Backspace, Return, Escape, Space, CapsLock, UpArrow, DownArrow, RightArrow, LeftArrow,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public static class Input
	{
		static Dictionary<string, float> held = new Dictionary<string, float>(), now = held, before = held;

		internal static void Hold(string[] names)
		{
			held = new Dictionary<string, float>();
			foreach (string name in names)
			{
				int i = name.IndexOf('=');
				if (i < 0)
					held[Key(name)] = 1;
				else
					held[name.Substring(0, i)] = float.Parse(name.Substring(i + 1), CultureInfo.InvariantCulture);
			}
		}
		internal static void Next()
		{
			before = now;
			now = held;
		}
		static string Key(string name)
		{
			string n = name.Replace(" ", "");
			if (n.Length == 1 && char.IsDigit(n[0]))
				n = "Alpha" + n;
			if (n.ToLower() is "up" or "down" or "left" or "right")
				n += "arrow";
			return char.IsLetter(n[0]) && Enum.TryParse(n, true, out KeyCode k) ? k.ToString() : name;
		}
		static bool Down(string name) => now.ContainsKey(name) && !before.ContainsKey(name);

		public static bool GetKey(KeyCode key) => now.ContainsKey(key.ToString());
		public static bool GetKey(string name) => now.ContainsKey(Key(name));
		public static bool GetKeyDown(KeyCode key) => Down(key.ToString());
		public static bool GetKeyDown(string name) => Down(Key(name));
		public static bool GetButton(string name) => now.ContainsKey(name);
		public static bool GetButtonDown(string name) => Down(name);
		public static bool GetButtonUp(string name) => before.ContainsKey(name) && !now.ContainsKey(name);
		/// <summary>
		/// The held value is returned as it is, with none of the sensitivity, gravity or dead zone
		/// that Unity's input settings apply.
		/// </summary>
		public static float GetAxis(string name) => now.TryGetValue(name, out float v) ? v : 0;
	}
}

// Stand-in for the Unity engine: renders nothing and plays no sound.
using M = System.MathF;

namespace UnityEngine
{
	public static class Mathf
	{
		public const float PI = M.PI, Deg2Rad = M.PI / 180f, Rad2Deg = 180f / M.PI;
		public static float Sin(float f) => M.Sin(f);
		public static float Cos(float f) => M.Cos(f);
		public static float Acos(float f) => M.Acos(f);
		public static float Atan2(float y, float x) => M.Atan2(y, x);
		public static float Sqrt(float f) => M.Sqrt(f);
		public static float Pow(float f, float p) => M.Pow(f, p);
		public static float Abs(float f) => M.Abs(f);
		public static float Min(float a, float b) => a < b ? a : b;
		public static float Max(float a, float b) => a > b ? a : b;
		public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
		public static float Clamp01(float v) => Clamp(v, 0, 1);
		public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
		public static float MoveTowards(float current, float target, float maxDelta) => Abs(target - current) <= maxDelta ? target : current + M.Sign(target - current) * maxDelta;
	}
}

// Stand-in for the Unity engine: renders nothing and plays no sound.
namespace UnityEngine
{
	public static class Random
	{
		static int s = System.Environment.TickCount;
		static System.Random r = new System.Random(s);
		public static int seed { get => s; set { s = value; r = new System.Random(value); } }
		public static float value => (float)r.NextDouble();
		public static int Range(int min, int max) => max > min ? r.Next(min, max) : min;
		/// <summary>
		/// Never returns max, unlike Unity.
		/// </summary>
		public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
	}
}

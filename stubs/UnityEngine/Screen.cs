// Stand-in for the Unity engine: renders nothing and plays no sound.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
		public static bool fullScreen { get; set; } = true;
	}
}

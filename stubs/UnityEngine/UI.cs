// Stand-in for the Unity engine: renders nothing and plays no sound.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
		public int fontSize = 14;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}

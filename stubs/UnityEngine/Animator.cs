// Stand-in for the Unity engine: renders nothing and plays no sound.
using System.Collections.Generic;

namespace UnityEngine
{
	public class RuntimeAnimatorController : Object
	{
		public RuntimeAnimatorController(string name) { this.name = name; }
	}

	// No state machine runs: every layer reports an empty state (nameHash 0).
	public struct AnimatorStateInfo
	{
		public int nameHash;
	}

	public class Animator : Behaviour
	{
		public RuntimeAnimatorController runtimeAnimatorController;
		// made on first use, so an unused original and its Instantiate copies do not share it
		Dictionary<string, object> parameters;

		public static int StringToHash(string name)
		{
			int h = 17;
			foreach (char c in name) h = h * 31 + c;
			return h;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo();

		void Set(string name, object value) => (parameters ??= new Dictionary<string, object>())[name] = value;
		T Get<T>(string name) => parameters != null && parameters.TryGetValue(name, out object v) ? (T)v : default;

		public void SetBool(string name, bool value) => Set(name, value);
		public bool GetBool(string name) => Get<bool>(name);
		public void SetFloat(string name, float value) => Set(name, value);
		public float GetFloat(string name) => Get<float>(name);
	}
}

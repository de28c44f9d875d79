// Stand-in for the Unity engine (not Unity itself): the UI components the game's scripts use, and the
// scene-management namespace that they import but do not call.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text { get; set; } = string.Empty;
	}

	public class Image : Component
	{
		public Color color { get; set; } = Color.white;
	}
}

namespace UnityEngine.SceneManagement
{
}

// A plain stand-in for the Unity engine's UI: the components keep what the scripts set on them.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}

	public class GridLayoutGroup : Behaviour { }
}

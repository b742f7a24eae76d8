// Stands in for Unity's UI components: they keep what they are given; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public float fillAmount = 1f;
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
	}
}

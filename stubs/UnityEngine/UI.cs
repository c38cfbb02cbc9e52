// Stand-in for Unity's UI (UnityEngine.UI): Image, Text and Slider hold their values; nothing is drawn.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color;
		public float fillAmount = 1;

		public bool IsActive() { return enabled && gameObject.activeInHierarchy; }
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Slider : Behaviour
	{
		public float value;
	}
}

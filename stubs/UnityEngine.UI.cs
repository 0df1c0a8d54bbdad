// Stand-in for Unity's UI package (UnityEngine.UI): the state of the widgets that the scripts set,
// nothing drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		float fill = 1;

		public Sprite sprite;
		public float fillAmount {
			get { return fill; }
			set { fill = System.Math.Clamp (value, 0, 1); }
		}
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
	}
}

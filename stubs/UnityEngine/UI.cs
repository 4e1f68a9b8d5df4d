// Stand-in for the game engine's UI widgets (UnityEngine.UI): the values the scripts set and read.
namespace UnityEngine.UI {
	public class Image : Component {
		public float fillAmount = 1;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Text : Component {
		public string text;
	}

	public class Slider : Component {
		public float value;
	}

	public class Button : Component {
		public bool interactable = true;
	}
}

// Stand-in for the engine's UI components; they hold their values for the host to print.
namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class RawImage : Graphic {
		public Texture texture;
	}

	public class Image : Graphic { }

	public class Slider : Behaviour {
		public float minValue, maxValue = 1;
		float current;
		public float value {
			get { return current; }
			set { current = value < minValue ? minValue : value > maxValue ? maxValue : value; }
		}
	}

	public class ScrollRect : Behaviour {
		public RectTransform content;
	}
}

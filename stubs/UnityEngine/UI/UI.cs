// Stand-in for Unity 4.6's UI (UnityEngine.UI), not the library itself: graphics keep their colour,
// text and sprite; nothing is drawn.
namespace UnityEngine.UI {

	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Text : Graphic {
		public string text;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;

		public Image image { get { return GetComponent<Image>(); } }
	}
}

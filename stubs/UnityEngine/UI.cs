// Stand-in for Unity's UI (UnityEngine.UI Text, Image, Button; UnityEngine.EventSystems) and the
// UnityEngine.SceneManagement namespace that two scripts name in a using: state only, no canvas drawn.
namespace UnityEngine.UI {

	public sealed class Text : Behaviour {
		public string text = "";
		public Font font;
		public float lineSpacing = 1;
	}

	public sealed class Image : Behaviour {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public sealed class Button : Behaviour {
		public bool interactable = true;
		public Image image { get { return GetComponent<Image>(); } }
	}
}

namespace UnityEngine.EventSystems {

	public sealed class EventSystem {
		public static EventSystem current = new EventSystem();
		public GameObject currentSelectedGameObject { get { return null; } }
	}
}

namespace UnityEngine.SceneManagement {

	// Only named by a using in the scripts; this build loads one scene.
	public static class SceneManager { }
}

// Stand-in for Unity's UI and event system: texts and images that the host prints, and the pointer handlers
// that the host calls when it taps an object.
namespace UnityEngine.UI {
	/// <summary>
	/// A text on screen.
	/// </summary>
	public class Text : Behaviour {
		public string text = "";
		public Color color = new Color(1, 1, 1);
	}

	/// <summary>
	/// A sprite on screen.
	/// </summary>
	public class Image : Behaviour {
		public Sprite sprite;
	}
}

namespace UnityEngine.EventSystems {
	/// <summary>
	/// A touch on the screen.
	/// </summary>
	public class PointerEventData {
	}

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData ped);
	}

	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData ped);
	}
}

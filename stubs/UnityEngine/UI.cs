// Stand-in for Unity's UI and event-system types, as plain data holders.
namespace UnityEngine.UI
{
	public class MaskableGraphic : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Image : MaskableGraphic
	{
		public float fillAmount = 1;
	}

	public class Text : MaskableGraphic
	{
		public string text;
	}

	public class Slider : MonoBehaviour
	{
		/// <summary>
		/// A plain field; Unity's Slider.value clamps and fires onValueChanged.
		/// </summary>
		public float value;
	}
}

namespace UnityEngine.EventSystems
{
	public class EventTrigger : MonoBehaviour { }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public Vector2 position, delta, scrollDelta;
		public bool dragging;
	}
}

// Stand-in for the Unity engine (UnityEngine.UI): Graphic, Text, Image, Button, InputField as plain state.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		[field: SerializeField] public Color color { get; set; } = Color.white;
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		readonly TextGenerator generator = new TextGenerator();

		[field: SerializeField] public string text { get; set; } = "";

		[field: SerializeField] public bool resizeTextForBestFit { get; set; }

		[field: SerializeField] public int resizeTextMinSize { get; set; } = 10;

		[field: SerializeField] public int resizeTextMaxSize { get; set; } = 40;

		/// <summary>
		/// This generator never lays out text, so its lines stay empty; Unity's fills them once the
		/// text has been laid out.
		/// </summary>
		public TextGenerator cachedTextGenerator { get { return generator; } }
	}

	public class Image : MaskableGraphic
	{
		[field: SerializeField] public Sprite sprite { get; set; }

		[field: SerializeField] public float fillAmount { get; set; } = 1f;
	}

	public class Selectable : UIBehaviour
	{
		[field: SerializeField] public bool interactable { get; set; } = true;
	}

	/// <summary>A click is onClick.Invoke().</summary>
	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }

		readonly ButtonClickedEvent click = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return click; } }
	}

	public class InputField : Selectable, IPointerClickHandler
	{
		public enum ContentType { Password = 7 }

		[field: SerializeField] public string text { get; set; } = "";

		[field: SerializeField] public ContentType contentType { get; set; }

		[field: SerializeField] public TouchScreenKeyboardType keyboardType { get; set; }

		/// <summary>Would open the on-screen keyboard; there is none.</summary>
		public void OnPointerClick(PointerEventData eventData) { }
	}
}

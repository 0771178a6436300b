// Stand-in for the Unity engine: the UI components (namespace UnityEngine.UI). They keep their
// values and draw nothing; a graphic whose raycastTarget is on catches the pointer within its rect.
namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public bool raycastTarget = true;
		public RectTransform rectTransform { get { return (RectTransform)gameObject.AddComponent(typeof(RectTransform)); } }
	}

	public class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}

	public class RawImage : MaskableGraphic { }

	public class Text : MaskableGraphic
	{
		public string text = "";
	}

	public class Canvas : Behaviour { }

	/// <summary>A text field. While selected it takes what is typed on the on-screen keyboard,
	/// kept to its content type and character limit.</summary>
	public class InputField : UIBehaviour
	{
		public enum ContentType { Standard, Alphanumeric }

		static InputField selected;
		public string text = "";
		public int characterLimit;
		public ContentType contentType;

		internal static void Reset() { selected = null; }
		public void Select() { selected = this; }
		public void ActivateInputField() { selected = this; }

		void LateUpdate()
		{
			TouchScreenKeyboard keyboard = TouchScreenKeyboard.current;
			if (selected != this || keyboard == null || keyboard.text == null) return;
			string typed = keyboard.text;
			if (contentType == ContentType.Alphanumeric)
				typed = new string(System.Array.FindAll(typed.ToCharArray(), c => (c >= 'a' && c <= 'z') || (c >= 'A' && c <= 'Z') || (c >= '0' && c <= '9')));
			if (characterLimit > 0 && typed.Length > characterLimit) typed = typed.Substring(0, characterLimit);
			text = typed;
		}
	}
}

// Stand-in for the Unity engine: the UI graphics (Graphic, MaskableGraphic, Text, Image)
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
		public Material material;

		// The fades tween only what is drawn, and nothing is drawn here: color stays as it is.
		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) { }
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
	}

	public class MaskableGraphic : Graphic { }

	public class Text : MaskableGraphic
	{
		const float kLineHeight = 16f;	// one line of the default 14-point font

		[SerializeField] string m_Text = "";
		public string text { get => m_Text; set => m_Text = value ?? ""; }

		// No font is laid out: the height is the number of lines times one line's height.
		public float preferredHeight => m_Text.Length == 0 ? 0 : m_Text.Split('\n').Length * kLineHeight;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite;
	}
}

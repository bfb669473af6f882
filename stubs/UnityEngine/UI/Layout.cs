// Stand-in for the Unity engine: scrolling and layout (ScrollRect, LayoutGroup, GridLayoutGroup, LayoutRebuilder)
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	// Nothing is laid out or scrolled here: these hold the values their users set and read.
	public class ScrollRect : UIBehaviour
	{
		public bool vertical = true;
		public Vector2 normalizedPosition = new Vector2(0f, 1f);	// top left
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding = new RectOffset();
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public enum Axis { Horizontal, Vertical }
		public enum Constraint { Flexible, FixedColumnCount, FixedRowCount }

		public Vector2 cellSize = new Vector2(100f, 100f);
		public Vector2 spacing;
		public Axis startAxis;
		public Constraint constraint;
		public int constraintCount = 2;
	}

	public static class LayoutRebuilder
	{
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
	}
}

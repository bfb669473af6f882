using UnityEngine;

public class ScrollExpander : MonoBehaviour
{
	private bool _updated = false;


	/// <summary>
	/// Runs once, on the first frame, after children have laid out.
	/// </summary>
	void Update()
	{
		if(!_updated)
		{
			// resize this scroll view's content so that the scroll rect is contained within the viewport
			RectTransform rt = (RectTransform)this.transform;
			// Both start at 0, so the range always includes the parent's origin; with no children
			// the height becomes 0.
			float bottom = 0.0f;
			float top = 0.0f;
			foreach (RectTransform child in this.transform)
			{
				bottom = Mathf.Min(bottom, child.offsetMin.y);
				top = Mathf.Max(top, child.offsetMax.y);
			}
			float height = top-bottom;
			rt.sizeDelta = new Vector2(rt.sizeDelta.x, height); // resize the content rect
			_updated = true;
		}
	}
}

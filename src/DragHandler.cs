using UnityEngine;
using UnityEngine.EventSystems;

public class DragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {


	/// <summary>
	/// Shared by every DragHandler, so only one item is tracked at a time; null when nothing is
	/// being dragged.
	/// </summary>
	public static GameObject itemBeginDragged;

	Vector3 startPosition;
	Transform startParent;

	#region IBeginDragHandler implementation

	/// <summary>
	/// 드래그를 시작할때 드래그 중인 객체를 저장해준다.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnBeginDrag (PointerEventData eventData)
	{
		itemBeginDragged = gameObject;
		startPosition = transform.position;
		startParent = transform.parent;
		// A GameObject named "topNode" must exist, or this throws; reparenting there draws the
		// item above other UI.
		GameObject _topNode = GameObject.Find ("topNode");
		UnityHelper.setParent (transform, _topNode.transform, true);

		// Lets pointer raycasts pass through the dragged item to what lies beneath it; needs a
		// CanvasGroup on this object.
		GetComponent<CanvasGroup> ().blocksRaycasts = false;
	}

	#endregion

	#region IDragHandler implementation

	/// <summary>
	/// 드래그 할때 객체의 위치를 이동
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnDrag (PointerEventData eventData)
	{
		//드래그 위치 적용
		transform.position = Input.mousePosition;
	}


	#endregion

	#region IEndDragHandler implementation

	/// <summary>
	/// 드래그가 종료되면, 객체참조와 원래 위치로 되돌린다.
	/// </summary>
	/// <param name="eventData">Event data.</param>
	public void OnEndDrag (PointerEventData eventData)
	{
		itemBeginDragged = null;
		GetComponent<CanvasGroup> ().blocksRaycasts = true;

		GameObject _topNode = GameObject.Find ("topNode");
		//부모객체가 변경되지 않았으면, 원래 위치로 되돌린다.
		if (transform.parent == _topNode.transform) {
			UnityHelper.setParent (transform, startParent, true);
			transform.position = startPosition;

		}
	}

	#endregion
}

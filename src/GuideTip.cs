/*
 * Shows a guide tip picked from a scroll list, loading its picture from the tip table's URL or
 * falling back to a bundled sprite.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GuideTip : MonoBehaviour
{
	public Button close_button;
	public GuideScrollList kGuideScrollList;
	public Image tip_image;

	void Start()
	{
		// The list calls back into EventCallback with the selected uid.
		kGuideScrollList.Setup(EventCallback, string.Empty);
		close_button.onClick.AddListener(onClick_close_button);
	}

	public void Setup(int _index)
	{
		tip_image.gameObject.SetActive(true);
		EventCallback(_index, string.Empty);
	}

	public void onClick_close_button()
	{
		print("onClick_close_button");
		Destroy(gameObject);
	}

	bool bLoading = false;
	void EventCallback(long _uid, string _order)
	{
		// While a download is in progress, further selections are ignored.
		if (bLoading)
			return;

		bLoading = true;
		print("EventCallback " + _uid);
		kGuideScrollList.selected = _uid;
		kGuideScrollList.RefreshDisplay();

		var _tip = CGameTable.Instance.Get_TableInfo_guidetip((int)_uid);
		// A tip_url of "0" means no remote image, so the local "mark" sprite is shown and the lock
		// is released at once.
		if (_tip.tip_url != "0")
		{
			StartCoroutine(LoadImageFromUrl(_tip.tip_url));
		}
		else
		{
			Sprite sprite = Resources.Load<Sprite>("mark");
			tip_image.sprite = sprite;
			bLoading = false;
		}
	}


	IEnumerator LoadImageFromUrl(string url)
	{
		WWW www = new WWW(url);
		yield return www;
		while (!www.isDone)
		{
			yield return null;
		}

		if (www.error == null)
		{
			// 로딩된 텍스쳐를 스프라이트화 해서 image에 넣어준다
			Texture2D tex = www.texture;
			// Pivot (0,0) is the bottom-left corner; the width below is fixed at 980 while the
			// height follows the sprite.
			Sprite sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0, 0));
			tip_image.sprite = sprite;

			var _r = tip_image.gameObject.GetComponent<RectTransform>();
			_r.sizeDelta = new Vector2(980, sprite.rect.height);
		}
		www.Dispose();
		// The lock is released half a second after the request ends, whether or not it succeeded.
		yield return new WaitForSeconds(0.5f);
		bLoading = false;
	}
}

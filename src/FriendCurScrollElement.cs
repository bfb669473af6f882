/*
 * Shows one row of the current friends list, filled in by Setup from a FriendCurScrollItem. The
 * get button reports the row's uid with the order "get" through its owning list's OnEventCallback.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendCurScrollElement : MonoBehaviour
{
	public Button buttonComponent;
	public Image icon_image;
	public Text name_text;
    public Button get_button;
    public Text playtime;
    public Text level_cur;
    public Text delete;

	private FriendCurScrollItem item;
	private FriendCurScrollList scrollList;

	void Start()
	{
		buttonComponent.onClick.AddListener(HandleClick);
        get_button.onClick.AddListener(onClick_get_button);
    }

	/// <summary>
	/// Must be called before any click, because onClick_get_button reads both item and scrollList.
	/// </summary>
	public void Setup(FriendCurScrollItem currentItem, FriendCurScrollList currentScrollList)
	{
		item = currentItem;
		scrollList = currentScrollList;

		name_text.text = item.nicknmame;
		level_cur.text = "Lv." + item.level_cur;
		playtime.text = item.sLastDateTime;
		CGame.Instance.IconImage_set(icon_image,item.iconIdx);
		delete.text = CGameTable.Instance.Get_text(2102);
	}

	public void HandleClick()
	{
    }

    public void onClick_get_button()
    {
        print("click get " + item.uid);
        // The owning list's callback decides what "get" does. A row that was never set up has a
        // null item or scrollList and throws here.
        scrollList.OnEventCallback.Invoke(item.uid, "get");
    }
}

/*
 * Shows one row of the recommended friends list, filled by Setup from a FriendRecScrollItem. Its
 * get button reports the row's uid with "get" through its list's OnEventCallback. The request
 * label text is set once, in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class FriendRecScrollElement : MonoBehaviour
{
	public Button buttonComponent;
	public Image icon_image;
	public Text name_text;
    public Text playtime;
    public Text level_cur;
    public Button get_button;
    public Text request;

    private FriendRecScrollItem item;
	private FriendRecScrollList scrollList;

	void Start()
	{
		buttonComponent.onClick.AddListener(HandleClick);
        get_button.onClick.AddListener(onClick_get_button);
        request.text = CGameTable.Instance.Get_text(2103);
    }

	public void Setup(FriendRecScrollItem currentItem, FriendRecScrollList currentScrollList)
	{
		item = currentItem;
		scrollList = currentScrollList;

		name_text.text = item.nicknmame;
		level_cur.text = "Lv." + item.level_cur;
		playtime.text = item.sLastDateTime;
		CGame.Instance.IconImage_set(icon_image, item.iconIdx);
	}

	public void HandleClick()
	{

    }

    public void onClick_get_button()
    {
        // A row that Setup never filled has a null item or scrollList, and this call then throws.
        scrollList.OnEventCallback.Invoke(item.uid,"get");
    }
}

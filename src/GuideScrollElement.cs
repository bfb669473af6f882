/*
 * Renders one guide tip as a clickable row: Setup shows the tip name and shows the highlight only
 * when the list's selected uid equals the item's uid, and a click reports that uid back to the
 * owning list.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideScrollElement : MonoBehaviour {
	public Button buttonComponent;
	public Text desc_text;
	public Image active_image;
    private GuideScrollItem item;
    private GuideScrollList scrollList;
	
	void Start () {
        buttonComponent.onClick.AddListener(HandleClick);
    }
    
    public void Setup(GuideScrollItem currentItem, GuideScrollList currentScrollList)
    {
        item = currentItem;
        scrollList = currentScrollList;

		desc_text.text = item.tip_name;

        if(scrollList.selected == item.uid)
        {
            active_image.gameObject.SetActive(true);
        }
        else
        {
            active_image.gameObject.SetActive(false);
        }
    }
    
    public void HandleClick()
    {
        // Setup must run before a click, since item and scrollList are set there; the order
        // argument is passed as an empty string.
        scrollList.OnEventCallback(item.uid, string.Empty);
    }

    public void onClick_get_button()
    {
    }
}

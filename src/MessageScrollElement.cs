using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One mailbox row: text and arrival time. The get button sends the message uid with order "get".
/// </summary>
public class MessageScrollElement : MonoBehaviour
{
    public Text desc_text;
    public Text time_text;
    public Button get_button;

    private MessageScrollItem item;
    private MessageScrollList scrollList;

    void Start()
    {
        get_button.onClick.AddListener(onClick_get_button);
    }

    public void Setup(MessageScrollItem currentItem, MessageScrollList currentScrollList)
    {
        item = currentItem;
        scrollList = currentScrollList;

        desc_text.text = item.desc;
        time_text.text = item.time;
    }

    public void onClick_get_button()
    {
        scrollList.OnEventCallback(item.uid, "get");
    }
}

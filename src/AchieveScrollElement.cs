using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One achievement row: description, progress and reward count. The get button sends the
/// achievement index with order "get".
/// </summary>
public class AchieveScrollElement : MonoBehaviour
{
    public Text desc_text;
    public Text value_text;
    public Text reward_text;
    public Button get_button;

    private AchieveScrollItem item;
    private AchieveScrollList scrollList;

    void Start()
    {
        get_button.onClick.AddListener(onClick_get_button);
    }

    public void Setup(AchieveScrollItem currentItem, AchieveScrollList currentScrollList)
    {
        item = currentItem;
        scrollList = currentScrollList;

        desc_text.text = item.desc;
        value_text.text = item.value_cur + "/" + item.value_max;
        reward_text.text = "x" + item.reward_count;
        // Pooled rows are reused, so the button is set on every Setup.
        get_button.gameObject.SetActive(item.state == 1);
    }

    public void onClick_get_button()
    {
        scrollList.OnEventCallback(item.uid, "get");
    }
}

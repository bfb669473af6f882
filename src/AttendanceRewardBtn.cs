/*
 * Shows one attendance-reward cell. Set fills the icon, count and item name from an item index,
 * and Receive reveals the received mark with an animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttendanceRewardBtn : MonoBehaviour {
    public Image icon;
    public Text count;
    public Text itemname;
    public GameObject received;
	
	void OnDisable()
	{
	}
	
	public void Set(string itemIdx, int num, bool received)
	{
		// itemIdx arrives as text; int.Parse throws if it is not a whole number.
		int itemNum = int.Parse(itemIdx);
	    CGame.Instance.IconImage_set(icon, itemNum);
		count.text = num.ToString();
		itemname.text = CGame.Instance.Item_name_get(itemNum);
		this.received.SetActive(received);
	}

	internal void Receive()
	{
        received.SetActive(true);
		// ScaleFrom starts the mark at twice its size and shrinks it back to its set scale over
		// one second.
		iTween.ScaleFrom(received, Vector3.one*2.0f, 1.0f);
	}
}

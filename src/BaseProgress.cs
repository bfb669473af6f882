/*
 * Progress bar that fills by scaling a gauge object horizontally and shows text in a separate
 * label object.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaseProgress : MonoBehaviour
{
    public GameObject gageObj;
    public GameObject gageLabel;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

	/// <summary>
	/// percent is used directly as the x scale, so it is a fraction: 0.25 gives a quarter-width bar
	/// and 1 full width. The value is not clamped.
	/// </summary>
	public virtual void setProgressPercent(float percent) {
        Vector3 sc = gageObj.GetComponent<RectTransform>().localScale;
        sc.x = percent;
        gageObj.GetComponent<RectTransform>().localScale = sc;
	}

    public void setProgressLabel(string str)
    {
        gageLabel.GetComponent<Text>().text = str;
    }

    /// <summary>
    /// In either branch the label's active state simply follows isShow.
    /// </summary>
    public void showProgressLabel(bool isShow)
    {
        if (isShow)
        {
            gageLabel.SetActive(isShow);
        }
        else
        {
            gageLabel.SetActive(isShow);
        }
    }
}

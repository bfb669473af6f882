/*
 * Shows a text banner by activating this object, then hides it again three seconds later through
 * Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

public class TowerStartEffect : MonoBehaviour
{
    public Text info_text;

    void Start () {
		
	}

    public void Show(string _text)
    {
        info_text.text = _text;

        gameObject.SetActive(true);
        Invoke("Hide", 3.0f);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

}

/*
 * Show sets the title and message and keeps the callback, while Start wires both buttons. Either
 * button goes through Close, so the window is destroyed the same way whichever answer is given.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Question window (prefab/Window_yesno). Answers "yes" or "no" and closes the window.
/// </summary>
public class CWindowYesNo : MonoBehaviour
{
    public Text m_title;
    public Text m_text;
    public Button yes_button;
    public Button no_button;

    /// <summary>
    /// Stays null until Show runs, so a press before Show closes the window with no answer.
    /// </summary>
    System.Action<string> m_callback;

    void Start()
    {
        yes_button.onClick.AddListener(pressedYesBtn);
        no_button.onClick.AddListener(pressedNoBtn);
    }

    public void Show(string _title, string _msg, System.Action<string> _callback)
    {
        m_title.text = _title;
        m_text.text = _msg;
        m_callback = _callback;
    }

    public void pressedYesBtn()
    {
        Close("yes");
    }

    public void pressedNoBtn()
    {
        Close("no");
    }

    void Close(string _rt)
    {
        Destroy(gameObject);
        if (m_callback != null)
            m_callback(_rt);
    }
}

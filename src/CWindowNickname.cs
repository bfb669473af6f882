using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Nickname window (prefab/Window_nickname) for a new account. OK answers the typed name and closes;
/// an empty name keeps the window open, so login goes on only with a name.
/// </summary>
public class CWindowNickname : MonoBehaviour
{
    public Text m_text;
    public InputField m_input;
    public Button ok_button;

    System.Action<string> m_callback;

    void Start()
    {
        ok_button.onClick.AddListener(pressedOkBtn);
    }

    public void Show(string _msg, System.Action<string> _callback)
    {
        m_text.text = _msg;
        m_input.text = string.Empty;
        m_callback = _callback;
    }

    public void pressedOkBtn()
    {
        if (string.IsNullOrEmpty(m_input.text))
            return;

        Destroy(gameObject);
        if (m_callback != null)
            m_callback(m_input.text);
    }
}

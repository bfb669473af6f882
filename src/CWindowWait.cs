using UnityEngine;

/// <summary>
/// Wait window (prefab/Window_wait) that blocks the screen for the given seconds, then closes
/// itself and answers "0".
/// </summary>
public class CWindowWait : MonoBehaviour
{
    System.Action<string> m_callback;

    public void Show(float _sec, System.Action<string> _callback)
    {
        m_callback = _callback;
        Invoke("TimeOver", _sec);
    }

    void TimeOver()
    {
        Destroy(gameObject);
        if (m_callback != null)
            m_callback("0");
    }
}

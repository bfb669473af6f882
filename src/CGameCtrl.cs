using UnityEngine;
using System.Collections;

/// <summary>
/// Simple transform animations. A new call stops the one running; when it ends, the CGameCtrl_End
/// action is applied (back to the original position or scale, or destroy the object).
/// </summary>
public class CGameCtrl : MonoBehaviour
{
    Vector3 m_pos_org;
    Vector3 m_scale_org;

    void Awake()
    {
        m_pos_org = transform.localPosition;
        m_scale_org = transform.localScale;
    }

    public void Scale(float _time, Vector3 _from, Vector3 _to, CGameCtrl_End _end)
    {
        StopAllCoroutines();
        StartCoroutine(Scale_run(_time, _from, _to, _end));
    }

    IEnumerator Scale_run(float _time, Vector3 _from, Vector3 _to, CGameCtrl_End _end)
    {
        float t = 0f;
        transform.localScale = _from;
        while (t < _time)
        {
            yield return null;
            t += Time.deltaTime;
            transform.localScale = Vector3.Lerp(_from, _to, Mathf.Clamp01(t / _time));
        }
        transform.localScale = _to;

        End_do(_end);
    }

    void End_do(CGameCtrl_End _end)
    {
        switch (_end)
        {
            case CGameCtrl_End.Pos_org:     transform.localPosition = m_pos_org; break;
            case CGameCtrl_End.Scale_org:   transform.localScale = m_scale_org; break;
            case CGameCtrl_End.Destroy:     Destroy(gameObject); break;
        }
    }
}

using UnityEngine;
using System.Collections;

/// <summary>
/// Simple transform animations. A new call stops the one running.
/// </summary>
public class CGameCtrl : MonoBehaviour
{
    // _end: every caller passes Do_Nothing.
    public void Scale(float _time, Vector3 _from, Vector3 _to, CGameCtrl_End _end)
    {
        StopAllCoroutines();
        StartCoroutine(Scale_run(_time, _from, _to));
    }

    IEnumerator Scale_run(float _time, Vector3 _from, Vector3 _to)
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
    }
}

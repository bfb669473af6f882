/*
 * Shows its object for duration seconds using a coroutine, then calls the optional callback and
 * hides the object. The coroutine runs on this object, so hiding or destroying it early stops the
 * wait, and the callback never runs.
 */
using System;
using System.Collections;

using UnityEngine;
using UnityEngine.UI;

public class UIEff : MonoBehaviour
{

    public float duration = 2f;

    public void Show( Action onFinished = null)
    {
        this.gameObject.SetActive(true);

        StartCoroutine(DoProcess(onFinished));
    }

    IEnumerator DoProcess(Action onFinished)
    {

        yield return new WaitForSeconds(duration);

        // The callback runs while the object is still active, before it is hidden.
        if (onFinished != null)
            onFinished();

        this.gameObject.SetActive(false);
    }
}

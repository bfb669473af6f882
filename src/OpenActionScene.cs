using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OpenActionScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(openAction());
    }

    /// <summary>
    /// Waits two seconds and then ends; nothing runs after the wait.
    /// </summary>
    IEnumerator openAction()
    {
        yield return new WaitForSeconds(2f);
    }

}

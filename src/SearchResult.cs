/*
 * Fills a grid with one label per string, by cloning a text prefab for each result and parenting
 * it to gridObj.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class SearchResult : MonoBehaviour
{
    public GameObject gridObj;
    public GameObject resultText_prefab;

    public void initResultLabel(List<string> resultList)
    {
        // An empty list adds no labels, and existing labels are never removed here.
        foreach (string eachStr in resultList)
        {
            GameObject resultText_obj = GameObject.Instantiate(resultText_prefab);

            resultText_obj.GetComponent<Text>().text = eachStr;
            UnityHelper.setParent(resultText_obj.transform, gridObj.transform);

            // Scale is set after parenting, so each label keeps unit scale under the grid.
            resultText_obj.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }



}

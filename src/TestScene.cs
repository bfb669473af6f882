/*
 * Logs mouse-enter and mouse-down events and stores the image's transform on enter. Unity sends
 * OnMouseEnter and OnMouseDown only to objects with a Collider.
 */
using UnityEngine;
using UnityEngine.UI;
public class TestScene : MonoBehaviour
{
    public Image image;
    private Transform selectedItem;

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseEnter()
    {
        Debug.Log("Item Mouse enter");
        selectedItem = image.gameObject.transform;
    }

    private void OnMouseDown()
    {
        Debug.Log("Item Mouse enter");
    }

}

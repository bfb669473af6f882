/*
 * Resizes its RectTransform to the pixel size of its Image's current sprite when resetOriginSize
 * is called.
 */
using UnityEngine;

public class StoryCharacterImage : MonoBehaviour
{
    public StoryCharacterImage()
    {

    }

    public void resetOriginSize()
    {
        GetComponent<RectTransform>().sizeDelta = GetComponent<UnityEngine.UI.Image>().sprite.rect.size;
    }

    void Start()
    {
        
    }


    void Update()
    {
        
    }
}

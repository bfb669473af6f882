/*
 * Tints a story character white when it is focused and grey when it is not, on both its UI Image
 * and its Spine skeleton. At Start, either one that was not assigned is looked up among the
 * children.
 */
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class StoryHero : MonoBehaviour
{
    public Image heroImage;
    public SkeletonGraphic skeleton;

    Color32 focusColor = new Color32(255, 255, 255, 255);
    /// <summary>
    /// 131 of 255 on each colour channel dims the character to about half brightness, while alpha
    /// stays full.
    /// </summary>
    Color32 unFocusColor = new Color32(131, 131, 131, 255);

    private void Start()
    {
        init();
    }

    private void init()
    {
        if (!heroImage)
        {
            heroImage = transform.GetComponentInChildren<Image>();
        }

        if (!skeleton)
        {
            skeleton = transform.GetComponentInChildren<SkeletonGraphic>();
        }
    }

    /// <summary>
    /// Each component is tinted only if present, so a character with just an image or just a
    /// skeleton still works.
    /// </summary>
    public void focus()
    {
        if (heroImage)
        {
            heroImage.color = focusColor;
        }

        if (skeleton)
        {
            skeleton.color = focusColor;
        }
    }

    public void unFocus()
    {
        if (heroImage)
        {
            heroImage.color = unFocusColor;
        }

        if (skeleton)
        {
            skeleton.color = unFocusColor;
        }
    }
}

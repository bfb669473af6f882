/*
 * Swaps the guide character's Image sprite by state number, passing a fixed resource path for each
 * state to ImageHelper.setTutorialImg.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuideGirl : MonoBehaviour
{
    private int guideState = 1;
    // Start is called before the first frame update
    void Start()
    {

    }
    // 0: 기본 1 : 설하 2: 설명 3: 안내2 4: 안내3 
    public void changeState(int state)
    {
        // guideState starts at 1, so calling changeState(1) before any other state does nothing
        // and leaves whatever sprite the Image already has.
        if (guideState != state)
        {
            guideState = state; changeImage();
        }
    }
    public void changeImage()
    {
        string name;
        switch (guideState)
        {
            case 1:
                name = "images/characters/SeolHa_1";
                break;
            case 3:
                name = "images/characters/SeolHa_5";
                break;
            case 2:
                name = "images/characters/SeolHa_4";
                break;
            case 4:
                name = "images/characters/SeolHa_6";
                break;
            case 5:
                name = "images/characters/SeolHa_3";
                break;
            // Any state outside 1 to 5, 0 included, shows the same image as state 1.
            default:
                name = "images/characters/SeolHa_1";
                break;

        }
        ImageHelper.setTutorialImg(gameObject.GetComponent<Image>(), name);
    }
}

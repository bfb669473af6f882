/*
 * Hides its own object on Start and wires its Button once; a press within the 0.3 second delay
 * window reported by CGame is ignored, otherwise Tip_index is printed.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;



public class GuideTipButton : MonoBehaviour
{
    public int Tip_index;


    private Button button;
 

    // Use this for initialization
    void Start()
    {
        gameObject.SetActive(false);

        if (button == null)
        {
            button = GetComponent<Button>();
            button.onClick.AddListener(PressedTipButton);
        }
    }

    public void PressedTipButton()
    {
        if( CGame.Instance.TimeDelay_is( 0.3f ) )
            return;

        print("PressedTipButton : " + Tip_index);
        
    }

}

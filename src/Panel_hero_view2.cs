/*
 * Companion view that puts the hero's full image under heroNode. Each Setup first removes the
 * image shown before, and the new image has zero local rotation and 1.5 times scale. Closing it
 * also hides the linked Panel_hero_view.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_hero_view2 : MonoBehaviour
{

    public Panel_hero_view kPanel_hero_view;
    
    public GameObject heroNode;

    public Button close_button;

    void Start()
    {
        close_button.onClick.AddListener(OnClick_close);
    }

    public void Setup(int _hero_index)
    {
        gameObject.SetActive(true);
        Set_hero(_hero_index);
    }

    public void OnClick_close()
    {
        gameObject.SetActive(false);
        kPanel_hero_view.gameObject.SetActive(false);
    }

    void Set_hero(int _hero_index)
    {

        // Detached before Destroy so heroNode has no old child while the new image is added in the
        // same frame.
        if ( heroNode.transform.childCount > 0 )
        {
            var _o = heroNode.transform.GetChild(0).gameObject;
            UnityHelper.setParent(_o.transform, null, true);
            Destroy(_o);
        }

        var data = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, _hero_index.ToString());
        var img_name = data[(int)HeroInfoSequence.fullImage];
        int _my_type = int.Parse(data[(int)HeroInfoSequence.attribute_type]);

        var _uObject = CGame.Instance.HeroImage_set(img_name, heroNode);
        _uObject.transform.localRotation = Quaternion.Euler(0, 0, 0);
        // Uniform scale of 1.5 on all three axes.
        _uObject.transform.localScale = new Vector3(1.5f, 1.5f, 1.5f);
    }
}

/*
 * Full-screen hero view: Setup shows the panel and puts an element decoration under effectNode,
 * chosen by the hero's attribute_type from the hero info table. The decoration built earlier is
 * destroyed first, so only one is kept, and the close button only hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Panel_hero_view : MonoBehaviour {

    public GameObject heroNode;
    public GameObject effectNode;

    public Button close_button;

    void Start()
    {
        close_button.onClick.AddListener(OnClick_close);
    }

    public void Setup ( int _hero_index )
    {
        gameObject.SetActive(true);
        Set_hero(_hero_index);
    }

    public void OnClick_close ()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// The old decoration is detached before Destroy, because Destroy takes effect only at the end
    /// of the frame; this way effectNode holds just the new one at once.
    /// </summary>
    void Set_hero ( int _hero_index )
    {
        if (effectNode.transform.childCount > 0)
        {
            var _o = effectNode.transform.GetChild(0).gameObject;
            UnityHelper.setParent(_o.transform, null, true);
            Destroy(_o);
        }
        
        List<string> data = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.HeroInfoSequence_dic, _hero_index.ToString());
        string img_name = data[(int)HeroInfoSequence.fullImage];
        // attribute_type picks the prefab: 1 fire, 2 water, 3 wind, 4 light, 5 earth.
        int _my_type = int.Parse(data[(int)HeroInfoSequence.attribute_type]);

        GameObject deco_obj = null;
        if ( _my_type == 1)
        {
            deco_obj = Instantiate(Resources.Load<GameObject>("prefabs/heroview/decoration_fire"));
        }else if (_my_type == 2)
        {
            deco_obj = Instantiate(Resources.Load<GameObject>("prefabs/heroview/decoration_water"));
        }
        else if (_my_type == 3)
        {
            deco_obj = Instantiate(Resources.Load<GameObject>("prefabs/heroview/decoration_wind"));
        }
        else if (_my_type == 4)
        {
            deco_obj = Instantiate(Resources.Load<GameObject>("prefabs/heroview/decoration_light"));
        }
        else if (_my_type == 5)
        {
            deco_obj = Instantiate(Resources.Load<GameObject>("prefabs/heroview/decoration_earth"));
        }

        // Setting transform.parent directly keeps the decoration's world position rather than its
        // local placement.
        deco_obj.transform.parent = effectNode.transform;
    }

}

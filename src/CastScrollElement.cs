using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

// ItemButton은 말 그대로 스크롤뷰에 해당하는 itemButton을
// 관리하는 스크립트이다. 비율은 1:1:1 (1 character : 1 object : 1 clone) 
public class CastScrollElement : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before Start, which adds the click listener.
    /// </summary>
    public Button buttonComponent;  // 본인의 Button 컴포넌트를 가져오기 위한 변수
    CastScrollItem item;
    CastScrollList scrollList;

    public Text desc_text;  //  텍스트
    public Image active_image;
    public Image base_image;

    /// <summary>
    /// The listener is added once per instance. Pooled reuse calls Setup again but not Start, so
    /// listeners do not stack up.
    /// </summary>
    void Start()
    {
        // add와 remove는 둘 다 UnityAction을 받는다
        // Listener 추가
        buttonComponent.onClick.AddListener(HandleClick);
    }

    // CastScrollList.cs의 AddButtons() 함수에서 호출하는 함수로,
    // 객체의 정보를 다른 스크립트 객체에 전달받는 함수이다.
    public void Setup(CastScrollItem currentItem, CastScrollList currentScrollList)
    {
        item = currentItem;			// 전달받은 정보를 현재 스크립트의 변수에 대입
        scrollList = currentScrollList;

        desc_text.text = item.name; // 텍스트 설정

        // 선택/선택해제 련 이미지 지정
        if (item.uid == 7001)
        { 
            base_image.sprite = Resources.Load("cast/SM_hero_off", typeof(Sprite)) as Sprite;
        }
        if (item.uid == 7001)
        {
            active_image.sprite = Resources.Load("cast/SM_hero_on", typeof(Sprite)) as Sprite;
        }

        if (item.uid == 7002)
        {
            base_image.sprite = Resources.Load("cast/SM_equipment_off", typeof(Sprite)) as Sprite;
        }
        if (item.uid == 7002)
        {
            active_image.sprite = Resources.Load("cast/SM_equipment_on", typeof(Sprite)) as Sprite;
        }

        if (item.uid == 7003)
        {
            base_image.sprite = Resources.Load("cast/SM_accessory_off", typeof(Sprite)) as Sprite;
        }
        if (item.uid == 7003)
        {
            active_image.sprite = Resources.Load("cast/SM_accessory_on", typeof(Sprite)) as Sprite;
        }

        if (item.uid == 7004)
        {
            base_image.sprite = Resources.Load("cast/SM_item_off", typeof(Sprite)) as Sprite;
        }
        if (item.uid == 7004)
        {
            active_image.sprite = Resources.Load("cast/SM_item_on", typeof(Sprite)) as Sprite;
        }
        //선택이미지 출력
        if (item.active_index == item.uid)
        {
            active_image.gameObject.SetActive(true);
        }
        else
          {
            active_image.gameObject.SetActive(false);
        }

    }

    public void HandleClick()
    {
        // The tab uid is passed back with an empty order string.
        scrollList.OnEventCallback(item.uid, String.Empty);
    }

    public void onClick_get_button()
    {
    }
}

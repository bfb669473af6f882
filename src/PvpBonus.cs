/*
 * Fills a three-slot bonus choice panel. Setup shows the panel, resets all three button images and
 * writes bonus ids into icon_index, with 80003 fixed in slot 1 and the rest filled around it in
 * list order. The first button's handler flips that button and shows the icon for icon_index[0].
 * OnClick_ok hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PvpBonus : MonoBehaviour 
{
	public PvpMain	kPvpMain;
	
	private MyPlayer 	kPlayer;
	
	public Button 	button_1;
	public Button	button_2;
	public Button	button_3;

	private string		Result 		= string.Empty;
	
	private int[] 			icon_index 	= new int[3];
	
	public void Setup(int _index)
	{
		this.gameObject.SetActive(true);

		kPlayer = CGame.Instance.GetPlayer();
		
		CGame.Instance.GameObject_set_image(button_1.gameObject, "login_btn");
		CGame.Instance.GameObject_set_image(button_2.gameObject, "login_btn");
		CGame.Instance.GameObject_set_image(button_3.gameObject, "login_btn");
		
		List<int> bonus_list = new List<int>();
		bonus_list.Add(80001);
		bonus_list.Add(80002);
		bonus_list.Add(80003);
		
		int myhero_ability 	= 80003;
		int change_ability	= 1;
		icon_index[change_ability] = myhero_ability;
		
		// Skips the fixed id and jumps over slot 1: the list 80001, 80002, 80003 yields 80001,
		// 80003, 80002.
		int count = 0;
		for(int i=0; i<bonus_list.Count; i++)
		{
			if(bonus_list[i] == myhero_ability)
				continue;
			
			if(count == change_ability)
				count++;
			
			if(count >= 3)
				break;
			
			icon_index[count] = bonus_list[i];
			count++;
		}
	}
	
	public void OnClick_button_1()
	{
		// Scales y to 0 over 0.5 s, swaps the icon, then scales back to full size.
		button_1.gameObject.GetComponent<CGameCtrl>().Scale(0.5f, new Vector3(1.0f, 1.0f, 1.0f), new Vector3(1.0f, 0.0f, 1.0f), CGameCtrl_End.Do_Nothing);
		icon_index[0] = 80001;
		CGame.Instance.IconImage_set(button_1.image, icon_index[0]);
		button_1.gameObject.GetComponent<CGameCtrl>().Scale(0.5f, new Vector3(1.0f, 0.0f, 1.0f), new Vector3(1.0f, 1.0f, 1.0f), CGameCtrl_End.Do_Nothing);
	}
	
	public void OnClick_ok()
	{
		this.gameObject.SetActive(false);
	}
}

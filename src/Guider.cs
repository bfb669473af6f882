/*
 * Drives a talking guide character built from five Spine objects, one per expression, of which
 * Animation_set shows at most one, plus a speech balloon that Talk_set fills and a timed coroutine
 * hides. Lines come from the game text table, picked at random on start and when the character is
 * tapped, or from the current quest.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Guider : MonoBehaviour
{
	public SpineCharic charic1;
	public SpineCharic charic2;
	public SpineCharic charic3;
	public SpineCharic charic4;
	public SpineCharic charic5;

	public Button ballon_btn;
	public Button girl_btn;
	public Text talk_text;

	void Awake()
	{
		ballon_btn.onClick.AddListener(OnClick_Ok);
		girl_btn.onClick.AddListener(OnClick_girl);
		talk_text.text = string.Empty;
	}

	void Start()
	{
		// Random.Range with int arguments excludes the upper bound, so the id falls between 3100
		// and 3111.
		int i = Random.Range(3100, 3112);
		Talk_set(CGameTable.Instance.Get_text(i), "idle", 3f);
	}

	void Setup()
	{		
		int i = CQuest.Instance.GetCurrentQuest();
		// Quest ids below 2000 show their description for 990 seconds; otherwise a random quest
		// entry from 2000 to 2010 is shown with its own face.
		if (i < 2000)
		{
			var _q = CGameTable.Instance.Get_TableInfo_quest(i);
			Talk_set(CGameTable.Instance.Get_text(_q.quest_desc), "idle", 990f);
		}
		else
		{
			// 잡담~~~
			int j = Random.Range(2000, 2011);
			var _q = CGameTable.Instance.Get_TableInfo_quest(j);
			Talk_set(CGameTable.Instance.Get_text(_q.quest_desc), _q.questface, 2f);
		}
	}

	float fTalk_time = 2f;
	public void Talk_set(string _text, string _face, float _time)
	{
		ballon_btn.gameObject.SetActive(true);

		talk_text.text = ("" + _text);
		if (_face == "anger")
		{
			Animation_set(3);
		}
		else if (_face == "smile")
		{
			Animation_set(2);
		}
		else if (_face == "sad")
		{
			Animation_set(4);
		}
		else if (_face == "what")
		{
			Animation_set(5);
		}
		else
		{
			Animation_set(1);
		}

		fTalk_time = _time;
		// Started by name so it can be stopped by name; restarting cancels the previous hide
		// timer, so each new line gets its full duration.
		StopCoroutine("Talk_set_end");
		StartCoroutine("Talk_set_end");
	}

	IEnumerator Talk_set_end()
	{
		// fTalk_time is read when the coroutine starts, so a later Talk_set only changes the wait
		// by restarting it.
		yield return new WaitForSeconds(fTalk_time);
		ballon_btn.gameObject.SetActive(false);
	}

	// 0 invisible / 1 idle / 2 smile / 3 anger / 4 sad /5 what
	public void Animation_set(int _state)
	{
		charic1.gameObject.SetActive(false);
		charic2.gameObject.SetActive(false);
		charic3.gameObject.SetActive(false);
		charic4.gameObject.SetActive(false);
		charic5.gameObject.SetActive(false);

		// Non-idle states play once, and their completion callback returns to state 1, the looping
		// idle on charic3; state 0 or any unlisted value leaves all five hidden.
		switch (_state)
		{
			case 1:
				charic3.gameObject.SetActive(true);
				charic3.SetAnimation("animation", true, null);
				break;

			//화남
			case 3:
				charic1.gameObject.SetActive(true);
				charic1.SetAnimation("animation", false, (rt) =>
				{
					Animation_set(1);
				});
				break;
			//웃음
			case 2:
				charic4.gameObject.SetActive(true);
				charic4.SetAnimation("animation", false, (rt) =>
				{
					Animation_set(1);
				});
				break;
			//슬픔
			case 4:
				charic2.gameObject.SetActive(true);
				charic2.SetAnimation("animation", false, (rt) =>
				{
					Animation_set(1);
				});
				break;
			//의문
			case 5:
				charic5.gameObject.SetActive(true);
				charic5.SetAnimation("animation", false, (rt) =>
				{
					Animation_set(1);
				});
				break;

			default:
				break;
		}
	}

	public void OnClick_Ok()
	{

	}

	public void OnClick_girl()
	{
		int i = Random.Range(3200, 3214);
		Talk_set(CGameTable.Instance.Get_text(i), "idle", 3f);
	}
}

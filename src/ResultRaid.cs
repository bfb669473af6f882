/*
 * Shows the raid result. Start reads the old and new raid progress from the player, sets the
 * slider to the old value and asks the server for the raid result. Update then animates the slider
 * up to the new value. When the server answers "ok", the callback parses the reward list and keeps
 * its first entry. EffectStart and then DisplayItem show that entry, with a long effect first when
 * progress is full.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Hashtable = ExitGames.Client.Photon.Hashtable;

public class ResultRaid : MonoBehaviour
{
	public GameObject rewardBtn_prefab;
	public GameObject rewardBtn_node;

	public UnityEngine.UI.Slider progress;

	MyPlayer kPlayer = null;
	public GameObject effectNode;

	//text
	public UnityEngine.UI.Text m_title_text;
	public UnityEngine.UI.Text m_btn_text_ok;

	float prog_old = 0.0f;
	float prog_new = 0.0f;
	float processed = 0.0f;
	RewardInfo kReward;

	void Start() 
	{
		print("ResultRaid");

		kPlayer = CGame.Instance.GetPlayer();
		//text
		m_title_text.text = "Result";
		m_btn_text_ok.text = CGameTable.Instance.Get_text(1004);

		// Progress is stored as an integer where 10000 is full, so scaling by 0.0001 maps 10000 to
		// a slider value of 1.0 and 2500 to 0.25.
		prog_old = (float)kPlayer.raid_progress_old * 0.0001f;
		prog_new = (float)kPlayer.raid_progress * 0.0001f;
		processed = prog_old;
		progress.value = prog_old;

		{
			int count = kPlayer.raid_count;
			int mission = kPlayer.raid_mission;
			int progress = kPlayer.raid_progress;
			MyServer.Instance.Rq_RaidResult(count, mission, progress, Callback_Rq_RaidResult);
		}
	}

	private void Update()
	{
		if(processed < prog_new)
		{
			// Each frame moves a deltaTime fraction of the remaining way toward 1, not toward
			// prog_new, so the check below catches overshoot. From 0.2 with deltaTime 0.02 the
			// value becomes 0.2 + 0.8 × 0.02 = 0.216.
			float val = Mathf.Lerp (processed, 1f, Time.deltaTime/1f);
			processed = val;
			if(processed >= prog_new)
			{
				processed = prog_new;
			}
			progress.value = processed;
		}
	}


	public void Callback_Rq_RaidResult(Hashtable _data)
	{
		string rtn = (string)_data[MESSAGE.STRING];
		print("Callback_Rq_RaidResult : " + rtn);
		if (rtn == "ok") 
		{
			string reward = (string)_data[1];
			kPlayer.kPlayerInfo.ticket_raid = (int)_data[2];


			List<RewardInfo> list_reward = new List<RewardInfo> ();
			// The reward text is tab-separated: the first field is the entry count, then one field
			// per entry for RewardInfo.SetString. Only the first entry is kept, and kReward must
			// be set here before EffectStart reads it.
			string[] dats = reward.Split ("\t" [0]);
			int pos = 0;
			int cnt = System.Convert.ToInt32 (dats [pos++]);
			for (int i = 0; i < cnt; i++) {
				RewardInfo info = new RewardInfo ();
				info.SetString (dats [pos++]);
				list_reward.Add (info);
			}
			kReward = list_reward [0];

			StartCoroutine ("EffectStart", 1.0f);

		}
	}

	IEnumerator EffectStart(float scaleDuration)
	{
		// Wait for a number of seconds specified
		yield return new WaitForSeconds(scaleDuration);

		// Only full progress (10000) plays the six-second effect and delays the item by the same
		// six seconds. Otherwise the item appears after 0.1 s.
		if( kPlayer.raid_progress == 10000)
		{
			GameObject fx = CGame.Instance.EffectStart ( "raid_reward_effect", 6f, effectNode.transform);
			StartCoroutine (DisplayItem (6f));
		}else
			StartCoroutine (DisplayItem (0.1f));
	}

	IEnumerator DisplayItem(float _time)
	{
		// Wait for a number of seconds specified
		yield return new WaitForSeconds(_time);

		HeroManagerItemBtn btn = CGame.Instance.RewardButtonDisplay( kReward.index, kReward.count, rewardBtn_prefab, rewardBtn_node );

		iTween.ScaleFrom (btn.gameObject, iTween.Hash ("scale", Vector3.one * 2.0f, "easeType", iTween.EaseType.easeInExpo.ToString(), "time", 0.5f));
	}
		



}

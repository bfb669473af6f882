/*
 * Shows one achievement row. initSlot fills the row's id, title, reward type, reward value and
 * points from a string row, and setCompleted switches between the receive button and the completed
 * marker. Pressing receive rereads the reward from the achievement table, opens a reward window
 * and marks the row completed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class AchievementListSlot : MonoBehaviour {
	public Image achievementIconImage;
	public Text achievementTitleLabel;
	public GameObject completedObj;

	public RewardWidget	reward;
	public Button receiveBtn;

	private string achievementIdx;
	public string AchievementIdx {
		set {
			achievementIdx = value;
		}
		get {
			return achievementIdx;
		}
	}

	private int rewardType;
	public int RewardType {
		set {
			rewardType = value;
		}
		get {
			return rewardType;
		}
	}
	
	private int rewardValue;
	public int RewardValue {
		set {
			rewardValue = value;
		}
		get {
			return rewardValue;
		}
	}

	private int achievementPoint;
	public int AchievementPoint {
		set {
			achievementPoint = value;
		}
		get {
			return achievementPoint;
		}
	}

	/// <summary>
	/// Expects at least five entries: id, title, reward type, reward value, points. int.Parse
	/// throws on any non-numeric value in entries 2 to 4.
	/// </summary>
	public void initSlot(List<string> list) {
		achievementIdx = list [0];
		achievementTitleLabel.text = list [1];
		rewardType = int.Parse(list[2]);
		rewardValue = int.Parse(list[3]);
		AchievementPoint = int.Parse(list [4]);
	}

	/// <summary>
	/// State 1 shows only the receive button, state 2 only the completed marker, and any other
	/// value hides both.
	/// </summary>
	public void setCompleted(int completedState) {
		receiveBtn.gameObject.SetActive(completedState == 1);
		completedObj.SetActive(completedState == 2);
	}

	public void pressedReceiveBtn() {
		if(CGame.Instance.TimeDelay_is(0.3f)) {
			return;
		}

		List<string> list = GlobalSingleton<GameData>.instance.getDataDicLine(DicSequenceType.AchievementListSequence_dic, achievementIdx.ToString());

		// The reward comes from the table row, not from the rewardType and rewardValue fields set
		// by initSlot.
		int rewardType = int.Parse (list [2]);
		int rewardValue = int.Parse (list [3]);
		RewardWindow.show ().SetReward ((RewardType)rewardType, rewardValue).Begin (null);
		setCompleted (2);
	}

}

/*
 * Holds one row in the letter list. initSlot shows the letter's title and content and copies its
 * object id, sender, reward amounts, dates and received flag from NetLetterInfo into private
 * fields. Those fields are exposed only through read-only properties.
 */
using UnityEngine;
using UnityEngine.UI;

public class LetterListSlot : MonoBehaviour
{
	public Image					letterIconImage;
	public Text						titleLabel;
	public Text						contentLabel;
	public Button 					acceptBtn;

	public RewardWidget				reward;

////////////////////// mongodb  계정 정보 //////////////////////

	string mongo_obj_id;
	public string Mongo_obj_id	  {get{return mongo_obj_id;}}

	string sender;
	public string Sender		  {get{return sender;}}

	int battleTicket;
	public int BattleTicket		  {get{return battleTicket;}}

	int coin;
	public int	Coin			  {get{return coin;}}

	int cash;
	public int Cash				  {get{return cash;}}

	int playerExp;
	public int	PlayerExp		  {get{return playerExp;}}

	int heroIdx;
	public int	HeroIdx			  {get{return heroIdx;}}

	string sendDate;
	public string SendDate		  {get{return sendDate;}}
	
	string receiveDate;
	public string ReceiveDate		  {get{return receiveDate;}}
	
	/// <summary>
	/// LetterWindow creates no slot for a letter whose value is above zero.
	/// </summary>
	int isReceived;
	public int	IsReceived		  {get{return isReceived;}}
///////////////////////////////////////////////////////////////

	// 1. init
	public void initSlot( NetLetterInfo info )
	{
		titleLabel.text = info.title;
		contentLabel.text = info.content;

		// Values are copied once at init, so later changes to the same NetLetterInfo do not show
		// up in these properties.
		mongo_obj_id = info.objID;
		sender		=  info.sender;
		battleTicket	=  info.battleTicket;
		coin			=  info.coin;
		cash			=  info.cash;
		playerExp		=  info.playerExp;
		heroIdx			=  info.heroIdx;
		// The send date is read from the info's sendData field.
		sendDate		=  info.sendData;
		receiveDate		=  info.receiveDate;
		isReceived		=  info.isReceived;
	}
}

/*
 * A single reward cell in the letter detail view: it sets its icon from an image path and shows an
 * integer amount as text.
 */
using UnityEngine;
using UnityEngine.UI;

public class LetterRewardSlot : MonoBehaviour {

	public Image					rewardImage;
	public Text						rewardValue;

	public void printImage( string imageName )
	{
		ImageHelper.setIconImage (rewardImage, imageName);
	}

	public void printValue( int iValue )
	{
		rewardValue.text = iValue.ToString ();
	}
}

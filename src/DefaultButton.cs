/*
 * Lets callers swap the icon shown on the button's assigned Image.
 */
using UnityEngine;
using UnityEngine.UI;

public class DefaultButton : MonoBehaviour
{
	public Image buttonImage;
		
	public void printImage(string imageName)
	{
		//버튼의 이미지를 변경시킨다.
		ImageHelper.setIconImage(buttonImage,imageName);
	}	
}

/*
 * Shows or hides the left and right wave-start buttons, each paired with its bottom button.
 * SetSide picks a side: 2 shows only the right group, 1 shows only the left group, and any other
 * value, including the default 0, shows both.
 */
using UnityEngine;


public class YRWaveStartInputLayout : YRInputlayout
{
	public GameObject startLeft;
	public GameObject startRight;
	public GameObject startBottomLeft;
	public GameObject startBottomRight;

	public UIButton startLeft_btn;
	public UIButton startRight_btn;
	public UIButton startBotLeft_btn;
	public UIButton startBotRight_btn;
	
	
	public void SetSide(int _waveSide = 0)
	{
		switch(_waveSide)
		{
		case 2:
			HideLeftGroup();
			ShowRightGroup();
			break;
		case 1:
			ShowLeftGroup();
			HideRightGroup();
			break;
		default:
			ShowLeftGroup();
			ShowRightGroup();
			break;
		}
	}
	
	/// <summary>
	/// Hides both bottom buttons whatever side is showing. A later Show call reactivates them.
	/// </summary>
	public void HideBottom()
	{
		startBottomLeft.SetActive(false);
		startBottomRight.SetActive(false);
	}

	public void ShowLeftGroup()
	{
		startLeft.SetActive(true);
		startBottomLeft.SetActive(true);
		// OnHover(false) returns each shown button to its unhovered state.
		startLeft_btn.OnHover(false);
		startBotLeft_btn.OnHover(false);
	}
	
	public void HideLeftGroup()
	{
		startLeft.SetActive(false);
		startBottomLeft.SetActive(false);	
	}
	
	public void ShowRightGroup()
	{
		startRight.SetActive(true);
		startBottomRight.SetActive(true);
		startRight_btn.OnHover(false);
		startBotRight_btn.OnHover(false);
	}
	
	public void HideRightGroup()
	{
		startRight.SetActive(false);
		startBottomRight.SetActive(false);
	}
	
}

using UnityEngine;
using System;
using System.Collections.Generic;
using Random = UnityEngine.Random;

/// <summary>
/// Three garage doors hide the prizes; the clicked door gives a random one of them and the others
/// then show what they held.
/// </summary>
public class GiftPopup : BasePopup
{
	[SerializeField]
	private List<GiftPopupDoor> doors;
	[SerializeField]
	private GameObject continueButton;
	/// <summary>
	/// Coin prizes, one per door.
	/// </summary>
	[SerializeField]
	private List<int> prizes;
	[SerializeField]
	private int minutesToNextPrize = 240;

	private GameObject callbackTarget;
	private string callback;

	/// <summary>
	/// The callback is sent to callbackTarget when the popup is closed with the continue button.
	/// </summary>
	public void Setup(GameObject callbackTarget, string callback)
	{
		this.callbackTarget = callbackTarget;
		this.callback = callback;
		continueButton.SetActive(false);
	}

	/// <summary>
	/// Sent by a door with itself; every door is disabled, so only the first click arrives.
	/// </summary>
	public void OnClickDoor(GiftPopupDoor door)
	{
		foreach(GiftPopupDoor giftDoor in doors)
		{
			giftDoor.DisableInput();
		}

		List<int> remainingPrizes = new List<int>(prizes);
		int prizeIndex = Random.Range(0, remainingPrizes.Count);
		int prize = remainingPrizes[prizeIndex];
		remainingPrizes.RemoveAt(prizeIndex);

		// The coins are given when the door's open animation ends.
		door.OpenDoor(prize.ToString(), () => GivePrize(prize), true);

		foreach(GiftPopupDoor giftDoor in doors)
		{
			if(giftDoor != door)
			{
				giftDoor.OpenDoor(remainingPrizes[0].ToString());
				remainingPrizes.RemoveAt(0);
			}
		}
	}

	private void GivePrize(int prize)
	{
		PlayerStatus.IncreaseCoins(prize);
		Singleton<HudManager>.Instance.UpdateCoins(true);

		DateTime now = DateTime.Now;
		PlayerStatus.SavePrizeTimes(now, now.AddMinutes(minutesToNextPrize));
	}

	public void ShowContinueButton()
	{
		continueButton.SetActive(true);
	}

	public void OnClickContinue()
	{
		Singleton<PopupManager>.Instance.RemovePopup();
		callbackTarget.SendMessage(callback);
	}
}

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The HUD: coins, score (distance) and hi score labels, and one group of HUD objects per screen.
/// </summary>
public class HudManager : Singleton<HudManager>
{
	[SerializeField]
	private tk2dTextMesh coinsLabel;
	[SerializeField]
	private tk2dTextMesh scoreLabel;
	[SerializeField]
	private tk2dTextMesh hiScoreLabel;

	/// <summary>
	/// Indexed by ScreensManager.ScreenIndex; a null entry means that screen has no HUD.
	/// </summary>
	[SerializeField]
	private List<GameObject> hudGroups;

	[SerializeField]
	private ParticleGroupPlayer collectCarParticles;

	/// <summary>
	/// Shows only the given screen's group and refreshes coins and hi score.
	/// </summary>
	public void UpdateHud(ScreensManager.ScreenIndex screen)
	{
		for(int i = 0; i < hudGroups.Count; i++)
		{
			if(hudGroups[i] != null)
			{
				hudGroups[i].SetActive(i == (int)screen);
			}
		}

		UpdateCoins(false);
		UpdateHiScore();
	}

	public void UpdateScore(int score)
	{
		if(scoreLabel != null)
		{
			scoreLabel.text = score.ToString();
		}
	}

	/// <summary>
	/// Shows the saved coins; animate is accepted for callers but the label just changes.
	/// </summary>
	public void UpdateCoins(bool animate)
	{
		if(coinsLabel != null)
		{
			coinsLabel.text = PlayerStatus.GetCoins().ToString();
		}
	}

	public void UpdateHiScore()
	{
		if(hiScoreLabel != null)
		{
			hiScoreLabel.text = PlayerStatus.GetHiScore().ToString();
		}
	}

	public void Hide()
	{
		foreach(GameObject group in hudGroups)
		{
			if(group != null)
			{
				group.SetActive(false);
			}
		}
	}

	public void PlayCollectCarParticle(float delay)
	{
		collectCarParticles.PlayParticles(delay);
	}

	public void OnClickPlay()
	{
		Singleton<GameManager>.Instance.OnClickPlay();
	}
}

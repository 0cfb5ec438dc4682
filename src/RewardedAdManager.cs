/*
 * Grants a reward one second after ShowRewardedAd, which casts its int to RewardType, so 1 means
 * isMoney. Only isMoney is handled. When the static isAdAvailable flag is true, it adds 50 cash
 * through GameManager.AddCash and clears both fields.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardedAdManager : MonoBehaviour 
{
	public RewardType rewardType;
	public static bool isAdAvailable;
	GameManager gm;
	private void Start ()
	{
		gm = GameObject.Find ("GameManager").GetComponent <GameManager>();
	}
	public enum RewardType
	{
		none,
		isMoney,
		isItem,
		IsLevelUnlocked
	};
	public void ShowRewardedAd(int type)
	{
		rewardType = (RewardType)type;
		StartCoroutine( "GiveReward" );
	}
	public IEnumerator GiveReward()
	{
		yield return new WaitForSeconds (1f);
		switch (rewardType) 
		{
		case RewardType.isMoney:
			{
				if (isAdAvailable)
				{
				gm.AddCash(50);
				rewardType = RewardType.none;
				isAdAvailable = false;}
				else{ break;}
				break;
			}
		}
	}
}

// The game's reward box screen after a battle: the boxes (the won card in one of them, the other
// cards of the reward table in the rest), the pick that reveals them, a paid redraw, and the OK button.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RewardBoxUI : MonoBehaviour
{
	public delegate void SelectRewardDelegate(RewardData reward);
	public delegate void ClickOKBtnDelegate();

	public GameObject UIObj;
	public DictionaryCardItem[] BoxCards;
	public GameObject[] BoxCovers;
	public GameObject OKBtn;
	public GameObject RetryBtn;
	public GameObject NewCardObj;		// marks a won card that was not in the card book

	public SelectRewardDelegate SelectRewardDel;
	public ClickOKBtnDelegate clickOKBtnDel;

	List<RewardBoxInfozData> boxes;
	RewardData reward;
	MissionType missionType;
	int missionIdx;
	int clearCount;
	int grade;
	bool picked;
	int wonSlot;
	int[] slotCards = new int[0];
	HashSet<int> knownCards = new HashSet<int>();

	// Keeps the cards already in the player's card book, so a new card can be told from a known one.
	public void setUserCardBooks()
	{
		knownCards = new HashSet<int>(UserData.Instance.CardBooks.Keys);
	}

	bool IsNewCard(int cardIdx)
	{
		return !knownCards.Contains(cardIdx);
	}

	public void SetRewards(List<RewardBoxInfozData> rewardBoxes, RewardData wonReward, MissionType type, int mission, int clear, int missionGrade)
	{
		boxes = rewardBoxes;
		missionType = type;
		missionIdx = mission;
		clearCount = clear;
		grade = missionGrade;
		SetBoxes(wonReward);
	}

	void SetBoxes(RewardData wonReward)
	{
		reward = wonReward;
		picked = false;
		wonSlot = Random.Range(0, BoxCards.Length);
		slotCards = new int[BoxCards.Length];
		int j = 0;
		for (int i = 0; i < BoxCards.Length; i++)
		{
			slotCards[i] = i == wonSlot ? wonReward.idx : (j < boxes.Count ? boxes[j++].nPlayingCardIdx : -1);
			BoxCards[i].Init(GameData.playingCards.GetPlayingCard(slotCards[i]));
			BoxCovers[i].SetActive(true);
		}
		OKBtn.SetActive(false);
		RetryBtn.SetActive(false);
		NewCardObj.SetActive(false);
	}

	public void ShowAnim()
	{
		ShowRewardBoxUI(true);
		Animation anim = GetComponent<Animation>();
		if (anim != null)
			anim.Play();
	}

	public void ShowRewardBoxUI(bool show)
	{
		UIObj.SetActive(show);
	}

	// Whichever box is picked holds the won reward (it trades places with the box that held it); the others are
	// opened to show what they held.
	public void OnClickBox(int i)
	{
		if (picked)
			return;
		picked = true;
		int other = slotCards[i];
		slotCards[i] = slotCards[wonSlot];
		slotCards[wonSlot] = other;
		BoxCards[i].Init(GameData.playingCards.GetPlayingCard(slotCards[i]));
		BoxCards[wonSlot].Init(GameData.playingCards.GetPlayingCard(slotCards[wonSlot]));
		wonSlot = i;
		NewCardObj.SetActive(IsNewCard(reward.idx));
		for (int b = 0; b < BoxCovers.Length; b++)
			BoxCovers[b].SetActive(false);
		OKBtn.SetActive(true);
		RetryBtn.SetActive(missionType == MissionType.Story || missionType == MissionType.SpecialMission || missionType == MissionType.Raid);
		if (SelectRewardDel != null)
			SelectRewardDel(reward);
	}

	public void OnClickRetryBtn()
	{
		LoadingSpinner.Instance.Show();
		NetworkManager.EventHandler onReply = (Protocol p) =>
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_RewardBox msg = p as MSGSM_RewardBox;
			if (msg == null || !msg.MSGHeader.bResult)
				return;
			boxes = msg.m_Data.m_PCInfo.m_Data.CurrentRewardBoxz;
			SetBoxes(new RewardData((int)RewardType.Card, msg.m_Data.Card.nPlayerCardInfoIdx, 1, -1));
		};
		if (missionType == MissionType.Raid)
			NetworkManager.RewardBoxRaidRetry(missionIdx, onReply);
		else
			NetworkManager.RewardBoxRetry(missionIdx, clearCount, grade, onReply);
	}

	public void OnClickOKBtn()
	{
		if (clickOKBtnDel != null)
			clickOKBtnDel();
	}

	public IEnumerator Hide()
	{
		Animation anim = GetComponent<Animation>();
		while (anim != null && anim.isPlaying)
			yield return null;
		ShowRewardBoxUI(false);
	}
}

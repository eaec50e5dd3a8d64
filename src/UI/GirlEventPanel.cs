// The game's girl event panel (PANEL_GIRL_EVENT, opened from the home panel when no scenario is pending):
// the player's girls that have event tables (GirlEventGameData.AvailableGirls with a record or a card of hers). A date at
// a location or a gift is added to the girl's record, with the favourability and ghem its table row gives, and sent whole with
// MSGCM_Update_Girl (type 1: date, 2: gift);
// once the server accepts it, the event her table gives for it (GetEventForLocation / GetEventForGift, at her favor
// grade and the try count before this one) plays in the script panel.
using System.Collections.Generic;
using UnityEngine;

public class GirlEventPanel : BasePanel
{
	public UILabel NameLabel;
	public UILabel FavorLabel;
	// One button a date location (from 1) and a present, each giving its index to OnClickDateBtn / OnClickGiftBtn.
	[SerializeField] ButtonCallback[] dateBtns;
	[SerializeField] ButtonCallback[] giftBtns;

	public List<int> Girls { get; private set; }
	int girlIdx = -1;

	public override void ShowPanel()
	{
		base.ShowPanel();
		Girls = new List<int>();
		foreach (int girl in GameData.girlEvents.AvailableGirls)
			if (UserData.Instance.Girls.ContainsKey(girl) || UserData.Instance.Cards.Exists(c => IsHers(c, girl)))
				Girls.Add(girl);
		for (int i = 0; i < dateBtns.Length; i++)
			dateBtns[i].Init(i + 1, OnClickDateBtn);
		for (int i = 0; i < giftBtns.Length; i++)
			giftBtns[i].Init(i, OnClickGiftBtn);
		OnSelectGirl(0);
	}

	static bool IsHers(UserCardData card, int girl)
	{
		PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(card.cardInfoIdx);
		return data != null && data.nGirlIdx == girl;
	}

	public void OnSelectGirl(int index)
	{
		girlIdx = index < Girls.Count ? Girls[index] : -1;
		NameLabel.text = girlIdx >= 0 ? LanguageData.GirlName(girlIdx) : string.Empty;
		_Girl girl;
		FavorLabel.text = UserData.Instance.Girls.TryGetValue(girlIdx, out girl) ? girl.nFavor.ToString() : "0";
	}

	public void OnClickDateBtn(int locationIdx)
	{
		if (girlIdx < 0)
			return;
		_Girl girl = Record();
		string key = string.Format("nIdx{0}", locationIdx);
		_GirlDate date;
		if (!girl.GirlDate.TryGetValue(key, out date))
			girl.GirlDate[key] = date = new _GirlDate { nLocationIdx = locationIdx };
		GirlEventInfozData data = GameData.girlEvents.GetEventForLocation(girlIdx, Grade(girl), date.nCount, locationIdx);
		date.nCount++;
		girl.nLastLocationIdx = locationIdx;
		// The date costs the location's ghem and raises her favourability by its amount.
		FavGirlEventLocationInfozData location = GameData.girlEventLocations.GetEventLocationData(locationIdx);
		girl.nFavor += location != null ? location.nFavorability : 0;
		Send(1, girl, data, location != null ? location.nGhem : 0);
	}

	public void OnClickGiftBtn(int giftIdx)
	{
		if (girlIdx < 0)
			return;
		_Girl girl = Record();
		string key = string.Format("nIdx{0}", giftIdx);
		_GirlGift gift;
		if (!girl.GirlGift.TryGetValue(key, out gift))
			girl.GirlGift[key] = gift = new _GirlGift { nGiftIdx = giftIdx };
		GirlEventInfozData data = GameData.girlEvents.GetEventForGift(girlIdx, Grade(girl), gift.nCount, giftIdx);
		gift.nCount++;
		girl.nLastGiftIdx = giftIdx;
		FavGirlPresentInfozData present = GameData.girlPresents.GetPresent(giftIdx);
		girl.nFavor += present != null ? present.nFavorability : 0;
		Send(2, girl, data, present != null ? present.nGhem : 0);
	}

	// A copy of her record, so a refused update leaves the player's record as it was.
	_Girl Record()
	{
		_Girl girl;
		if (!UserData.Instance.Girls.TryGetValue(girlIdx, out girl))
			return new _Girl { nGirlIdx = girlIdx };
		return Newtonsoft.Json.JsonConvert.DeserializeObject<_Girl>(Newtonsoft.Json.JsonConvert.SerializeObject(girl));
	}

	static int Grade(_Girl girl)
	{
		return GameData.girlFavorabilties.GetGrade(girl.nFavor);
	}

	void Send(int updateType, _Girl girl, GirlEventInfozData data, int ghem)
	{
		if (ghem > UserData.Instance.Money)
		{
			CommonPopup.Instance.ShowInsufficientGhemPopup();
			return;
		}
		int idx = girlIdx;
		LoadingSpinner.Instance.Show();
		NetworkManager.UpdateGirl(updateType, idx, ghem, false, girl, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Update_Girl msg = p as MSGSM_Update_Girl;
			if (msg == null || !msg.MSGHeader.bResult)
				return;
			UserData.Instance.Girls[idx] = girl;
			FavorLabel.text = girl.nFavor.ToString();
			if (data == null)
				return;
			GirlScriptPanel.SetScenario(idx, data);
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GIRL_SCRIPT);
		});
	}
}

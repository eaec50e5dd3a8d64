/*
 * Runs a two-page gacha screen in which a horizontally scrolling view holds the cash (rare) page
 * and the friend-point page. Dragging or the page buttons snap the view to one page and swap the
 * description text and arrow buttons. Start fills the static labels and the rare price text once,
 * while ShowPanel recomputes the friend-point text and badge each time the panel opens. Each buy
 * button pre-checks hangar space and currency and asks for confirmation; BuyGacha then rechecks,
 * sends the purchase, and moves to the result panel on success. A tutorial path through steps 12
 * and 13 sends a scripted purchase through BuyGacha without the usual checks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GachaPanel : BasePanel
{
	public UILabel RarePriceLabel;
	public UILabel FriendPriceLabel;
	public UILabel DescLabel;
	public UILabel ToShopBtnLabel;
	public UILabel ShowProbabilityBtnLabel;
	public UILabel RecommendBtnLabel;
	public UILabel RareGachaBtnLabel;
	public UILabel FPGachaBtnLabel;
	public UILabel RareGachaTitleLabel;
	public UILabel FPGachaTitleLabel;
	public GameObject TutoGachaBtnObj;
	public UIScrollView scrollView;
	public GameObject BtnLeft;
	public GameObject BtnRight;
	public UILabel RareOnceBtnLabel;
	public UILabel RareElevenBtnLabel;
	public UILabel FPOnceBtnLabel;
	public UILabel FPElevenBtnLabel;
	/// <summary>
	/// These are the scroll view's local positions for the two pages, with the friend page 640
	/// units left of the rare page. Drag snapping picks whichever is nearer.
	/// </summary>
	public Vector3 PanelPositionRare = new Vector3(0, 0, 0);
	public Vector3 PanelPositionFriend = new Vector3(-640, 0, 0);
	/// <summary>
	/// This flag is static, so it outlives panel instances. It is set after a successful cash
	/// purchase and consumed on the next ShowPanel to fire the RareGachaOpen trigger once.
	/// </summary>
	private static bool triggerRareGacha;
    public NoticeNumUI notice2;

	protected override void Start ()
	{
        CardInfoPanel.GachaResultCheck = false;
		// The rare price text is built only here, whereas the friend-point text is rebuilt on
		// every ShowPanel.
		string temp = string.Format("{0} : {1}\n{2} : {3}", LanguageData.UIString(LanguageKey.Gacha_OnceCash_Label),
            GameData.gachas.RareOnceGacha.nBuyCost,
            LanguageData.UIString(LanguageKey.Gacha_ElevenCash_Label), GameData.gachas.RareElevenGacha.nBuyCost);
		RarePriceLabel.text = temp;
		SelectRare();
		ToShopBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_Toshop_Btn);
		ShowProbabilityBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_ShowProbability_Btn);
		RecommendBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_Recommend_Btn);
		RareGachaBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_Rare_Btn);
		FPGachaBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_FP_Btn);
		RareGachaTitleLabel.text = LanguageData.UIString(LanguageKey.Gacha_RareTitle_Label);
		FPGachaTitleLabel.text = LanguageData.UIString(LanguageKey.Gacha_FPTitle_Label);
		RareOnceBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_BuyOnce_Btn);
		RareElevenBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_BuyEleven_Btn);
		FPOnceBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_BuyOnce_Btn);
		FPElevenBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_BuyEleven_Btn);
		scrollView.momentumAmount = 70;
		scrollView.onDragFinished += OnDragFinished;
	}

	public void OnDragFinished()
	{
		StartCoroutine(dragFinished());
	}

	IEnumerator dragFinished()
	{
		Vector3 posPrev = scrollView.transform.localPosition;
		yield return new WaitForEndOfFrame();
		Vector3 posNow = scrollView.transform.localPosition;
		// After release the view may still be coasting, so this waits frame by frame until it
		// moves no more than 6 units between two frames.
		while ((posPrev - posNow).magnitude > 6)
		{
			yield return new WaitForEndOfFrame();
			posPrev = posNow;
			posNow = scrollView.transform.localPosition;
		}
		// The view springs to the nearer page. Settling at x = -300 is 300 from the rare page and
		// 340 from the friend page, so it snaps to rare. At exactly -320 the strict comparison
		// sends it to the friend page.
		if ((PanelPositionRare - posNow).magnitude < (PanelPositionFriend - posNow).magnitude)
		{
			SpringPanel.Begin(scrollView.gameObject, PanelPositionRare, 5);
			SelectRare();
		}
		else
		{
			SpringPanel.Begin(scrollView.gameObject, PanelPositionFriend, 5);
			SelectFriend();
		}
	}
	/// <summary>
	/// This changes only the text and arrows; apart from Start, every call is paired with a
	/// SpringPanel.Begin to the matching page.
	/// </summary>
	void SelectRare()
	{
		DescLabel.text = LanguageData.UIString(LanguageKey.Gacha_Rare_Desc);
		BtnRight.SetActive(true);
		BtnLeft.SetActive(false);
	}
	void SelectFriend()
	{
		DescLabel.text = LanguageData.UIString(LanguageKey.Gacha_FP_Desc);
		BtnRight.SetActive(false);
		BtnLeft.SetActive(true);
	}

	public override void ShowPanel()
    {
        base.ShowPanel();
        // The badge counts whole 200-point units by integer division: 450 points shows 2, and 199
        // hides the badge.
        if (UserData.Instance.FriendPointNow >= 200)
        {
            notice2.gameObject.SetActive(true);
            notice2.numLabel.text = (UserData.Instance.FriendPointNow / 200).ToString();
        }
        else
        {
            notice2.gameObject.SetActive(false);
        }
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Gacha_Title_Label),string.Empty,false);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Gacha);
		MainMenuPanelManager.Instance.VIPBtn.ShowVIPBtn();
		string temp;
		// The friend-point cap is the rank cap plus the VIP cap. At or above it, the current/max
		// pair is wrapped in NGUI colour markup [ff2200]...[-]; otherwise both branches build the
		// same three lines.
		if (UserData.Instance.FriendPointNow >= GameData.ranks.GetMaxFP(UserData.Instance.Rank) + GameData.VIPLevels.GetMaxFP(UserData.Instance.VIPLevel))
		{
		    temp = string.Format("{0} : [ff2200]{1}/{2}[-]\n{3} : {4}\n{5} : {6}",
		        LanguageData.UIString(LanguageKey.Gacha_FPNow_Label),
		        UserData.Instance.FriendPointNow.ToString(),
		        GameData.ranks.GetMaxFP(UserData.Instance.Rank)+GameData.VIPLevels.GetMaxFP(UserData.Instance.VIPLevel),
		        LanguageData.UIString(LanguageKey.Gacha_OncePoint_Label),
		        GameData.gachas.FriendOnceGacha.nBuyCost,
		        LanguageData.UIString(LanguageKey.Gacha_ElevenPoint_Label),
		        GameData.gachas.FriendElevenGacha.nBuyCost);
		}
		else
		{
		    temp = String.Format("{0} : {1}/{2}\n{3} : {4}\n{5} : {6}",
		        LanguageData.UIString(LanguageKey.Gacha_FPNow_Label),
		        UserData.Instance.FriendPointNow.ToString(),
		        GameData.ranks.GetMaxFP(UserData.Instance.Rank) + GameData.VIPLevels.GetMaxFP(UserData.Instance.VIPLevel),
		        LanguageData.UIString(LanguageKey.Gacha_OncePoint_Label),
		        GameData.gachas.FriendOnceGacha.nBuyCost,
		        LanguageData.UIString(LanguageKey.Gacha_ElevenPoint_Label),
		        GameData.gachas.FriendElevenGacha.nBuyCost);
		}
		
		FriendPriceLabel.text = temp;
		// The flag is cleared here, so the trigger check runs only on the first showing after a
		// cash purchase.
		if (triggerRareGacha)
		{
			triggerRareGacha = false;
			TriggerPopupManager.CheckPopupAndShow(PopupTrigger.RareGachaOpen);
		}
	}

	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
		MainMenuPanelManager.Instance.VIPBtn.HideVIPBtn();
	}

	public void BuyGacha(GachaInfozData gacha)
	{
		// Step 13 is set by the CheckTutorial callback. This branch skips the hangar, currency and
		// lock checks and never sets triggerRareGacha.
		if (TutorialUI.TutorialStep == 13)
		{
			GachaResultPanel.SetUserCardBooks();
			LoadingSpinner.Instance.Show();
			NetworkManager.BuyGacha(gacha.nIdx, delegate(Protocol p) {
				MSGSM_SHOP_BUY_GOTCHA packet = p as MSGSM_SHOP_BUY_GOTCHA;
				if (packet == null)
				{
					LoadingSpinner.Instance.Hide();
					return;
				}
				// On a failed result the spinner stays up until the error popup's second callback
				// hides it. A null reply hides it at once with no message.
				if (packet.MSGHeader.bResult == false)
				{
					DebugEx.LogError("Gacha Failed : " + packet.ToString());
					CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle),
						LanguageData.UIString(LanguageKey.Gacha_NetworkError_Desc),
						null, () => { LoadingSpinner.Instance.Hide(); });
					return;
				}

				LoadingSpinner.Instance.Hide();
				GachaResultPanel.InitResultInfo(packet.m_Data.Cardz, gacha.nBuyType);
				MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GACHA_RESULT);
			});
			return;
		}
		// The hangar counts as full once the card count reaches CardMax; for example, 100 cards
		// with CardMax 100 blocks the purchase.
		if (UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
		{
			MainMenuPanelManager.Instance.HangarFullPopup.Show();
			return;
		}

		// The currency checked depends on the buy type: cash for BuyTypeCash, friend points for
		// BuyTypeFP. Any other type goes straight on to the lock check.
		if (gacha.nBuyType == GachaGameData.BuyTypeCash)
		{
			if (UserData.Instance.Cash < gacha.nBuyCost)
			{
			    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle),
			        LanguageData.UIString(LanguageKey.Gacha_Error_CashDesc));
				return;
			}
		}
		else if (gacha.nBuyType == GachaGameData.BuyTypeFP)
		{
			if (UserData.Instance.FriendPointNow < gacha.nBuyCost)
			{
			    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle),
			        LanguageData.UIString(LanguageKey.Gacha_Error_FPDesc));
				return;
			}
		}
		// A locked panel manager drops the purchase silently, after the checks but before the
		// spinner or the request.
		if (MainMenuPanelManager.Instance.IsLock)
			return;

		GachaResultPanel.SetUserCardBooks();
		LoadingSpinner.Instance.Show();
		NetworkManager.BuyGacha(gacha.nIdx, delegate(Protocol p) {
			MSGSM_SHOP_BUY_GOTCHA packet = p as MSGSM_SHOP_BUY_GOTCHA;
			if (packet == null)
			{
				LoadingSpinner.Instance.Hide();
				return;
			}		
			if (packet.MSGHeader.bResult == false)
			{
				DebugEx.LogError("Gacha Failed : " + packet.ToString());
				CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle),
					LanguageData.UIString(LanguageKey.Gacha_NetworkError_Desc),
					null, () => { LoadingSpinner.Instance.Hide(); });
				return;
			}

			LoadingSpinner.Instance.Hide();
			// Only cash purchases arm the trigger, which ShowPanel consumes when this panel is
			// shown again.
			if (gacha.nBuyType == GachaGameData.BuyTypeCash)
			{
				triggerRareGacha = true;
			}
			GachaResultPanel.InitResultInfo(packet.m_Data.Cardz, gacha.nBuyType);
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GACHA_RESULT);
		});
			
		
	}
	
	/// <summary>
	/// Each of the four buy buttons runs the same hangar and currency pre-checks, then shows a
	/// confirmation with the cost formatted into its text. The confirm callback hands the gacha to
	/// BuyGacha, which repeats the checks at confirm time.
	/// </summary>
	public void OnClickedRareOnceBtn()
	{
		if (UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
		{
			MainMenuPanelManager.Instance.HangarFullPopup.Show();
			return;
		}
		if (UserData.Instance.Cash < GameData.gachas.RareOnceGacha.nBuyCost)
		{
		    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle),
		        LanguageData.UIString(LanguageKey.Gacha_Error_CashDesc));
			return;
		}

		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Rare_Title),
		    string.Format(LanguageData.UIString(LanguageKey.Gacha_BuyOnceCash_Btn_Popup), GameData.gachas.RareOnceGacha.nBuyCost),
			() => { BuyGacha(GameData.gachas.RareOnceGacha); });
	}

	public void OnClickedRareElevenBtn()
	{
		if (UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
		{
			MainMenuPanelManager.Instance.HangarFullPopup.Show();
			return;
		}
		if (UserData.Instance.Cash < GameData.gachas.RareElevenGacha.nBuyCost)
		{
		    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle),
		        LanguageData.UIString(LanguageKey.Gacha_Error_CashDesc));
			return;
		}

		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Rare_Title),
		    string.Format(LanguageData.UIString(LanguageKey.Gacha_BuyElevenCash_Btn_Popup), GameData.gachas.RareElevenGacha.nBuyCost),
		    () => { BuyGacha(GameData.gachas.RareElevenGacha); });
	}

	public void OnClickedFriendOnceBtn()
	{
		if (UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
		{
			MainMenuPanelManager.Instance.HangarFullPopup.Show();
			return;
		}	
		if (UserData.Instance.FriendPointNow < GameData.gachas.FriendOnceGacha.nBuyCost)
		{
		    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle),
		        LanguageData.UIString(LanguageKey.Gacha_Error_FPDesc));
			return;
		}

		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Friend_Title),
		    string.Format(LanguageData.UIString(LanguageKey.Gacha_BuyOncePoint_Btn_Popup), GameData.gachas.FriendOnceGacha.nBuyCost),
		    () => { BuyGacha(GameData.gachas.FriendOnceGacha); });
	}

	public void OnClickedFriendElevenBtn()
	{
		if (UserData.Instance.CardMax <= UserData.Instance.Cards.Count)
		{
			MainMenuPanelManager.Instance.HangarFullPopup.Show();
			return;
		}
		if (UserData.Instance.FriendPointNow < GameData.gachas.FriendElevenGacha.nBuyCost)
		{
		    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Error_PopupTitle),
		        LanguageData.UIString(LanguageKey.Gacha_Error_FPDesc));
			return;
		}

		CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Gacha_Friend_Title),
			string.Format(LanguageData.UIString(LanguageKey.Gacha_BuyElevenPoint_Btn_Popup), GameData.gachas.FriendElevenGacha.nBuyCost),
		    () => { BuyGacha(GameData.gachas.FriendElevenGacha); });
	}

	public void OnClickedToShopBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SHOP);
	}

	public void OnClickedRecommendBtn()
	{
	}

	public void OnClickedShowProbabilityBtn()
	{
	}

	/// <summary>
	/// The page buttons use the same spring strength as drag snapping and update the labels at
	/// once, without waiting for the spring to settle.
	/// </summary>
	public void OnClickedFriendGachaBtn()
	{
		SpringPanel.Begin(scrollView.gameObject, PanelPositionFriend, 5);
		SelectFriend();
	}

	public void OnClickedRareGachaBtn()
	{
		SpringPanel.Begin(scrollView.gameObject, PanelPositionRare, 5);
		SelectRare();
	}

	public override IEnumerator ShowPanelPostProcess()
	{
		bool tutorial = CheckTutorial();
		yield return null;
	}
	/// <summary>
	/// At tutorial step 12 this queues a click prompt on TutoGachaBtnObj with offset (0, 100, 0).
	/// Clicking it sets the step to 13 before calling BuyGacha with the tutorial gacha, so BuyGacha
	/// takes its tutorial branch.
	/// </summary>
	bool CheckTutorial()
	{
		bool result = false;
		if (TutorialUI.TutorialStep == 12)
		{
			TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true,
				LanguageData.UIString(LanguageKey.Tutorial_3_3), TutoGachaBtnObj, new Vector3(0, 100, 0),
				() => { TutorialUI.TutorialStep = 13; BuyGacha(GameData.gachas.TutorialGacha); }));
		}
		return result;
	}

}

/*
 * Runs the gacha result screen. A lever the player drags, or one that fires itself on a tap,
 * starts a chain of animation coroutines. The chain ends by revealing the drawn cards one at a
 * time. The static methods must fill the drawn card list and the card book snapshot before the
 * panel shows, because Init turns that list into table entries, titles and ball sprites.
 * ShowResultCards reveals one card per run and may hand off to the card info panel. The reveal
 * index and the static lists therefore outlive the panel's hiding, and a later ShowPanel with
 * step2 up carries the reveal on. A gift draw skips the lever and hand steps.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


using System;


public class GachaResultPanel : BasePanel {

	public GameObject step1;
	public GameObject step2;
	
	public UISprite HandBallSprite;
	public UISprite BallCover;
	public UISprite BallBase;
	
	public GameObject stickAnchor;
	public GameObject ballsAnim;
	public GameObject charAnim;
	public GameObject handAnim;
	public GameObject textAnim;
	
	public GameObject effCardAnim;	
	public GameObject resultCards;
	public GameObject[] cardItems;
	public GameObject capsuleAnim;
	
	public GameObject Flash;
	public GameObject backBtn;

	public AudioClip leverClip;
	public AudioClip handDownClip;
	public AudioClip handGrapClip;
	public AudioClip waitCharClip;
	
	public AudioClip endClip;
	public AudioClip rareEndClip;
	
	public UILabel backBtnLabel;
	public UILabel TitleLabel;
	public UILabel GirlTalk1Label;
	public UILabel GirlTalk2Label;
	public UILabel RareLabel;

	public BigPlayingCardItem bigCardItem;

	/// <summary>
	/// Snapshot of the card book keyed by card index, filled by InitUserCards. ShowResultCards adds
	/// each newly drawn card to it, so a second copy in the same draw counts as already known.
	/// </summary>
	static private Dictionary<int, CardBookData> userCards = new Dictionary<int, CardBookData>();
	/// <summary>
	/// Set by InitResultInfo when gachaType is 0 and cleared only in HidePanel. While it is set,
	/// ShowPanel skips the lever and hand steps.
	/// </summary>
	static private bool GachaForGift = false;
	
	/// <summary>
	/// Gates lever input in Update. Anim sets it once the character has appeared, and it is cleared
	/// as soon as the lever fires, so the draw starts once per arming.
	/// </summary>
	private bool stickOn = false;
	/// <summary>
	/// Index into cardInfoz of the next card to reveal. Hiding for the card info panel leaves it
	/// alone, which lets the reveal carry on from there; only Init sets it back to 0.
	/// </summary>
	private int showCardIdx = 0;
	
	private static readonly string charShowAnimName = "GachaResult_Character_Show";
	private static readonly string charHideAnimName = "GachaResult_Character_Hide";
	
	private bool touchNow = false;
	private Camera CameraForInput;
	
	private float touchStartY = 0;
	private float anchorMax = 0;
	private List<PlayingCardInfozData> cardInfoz = new List<PlayingCardInfozData>();
	
	public string spriteNameNomalCard = "eff_Gachya_card1";
	public string spriteNameRareCard = "eff_Gachya_card2";
	
	/// <summary>
	/// Screen positions are scaled to this height, so drag distances are in UI units whatever the
	/// resolution. For example, a touch at y 540 on a 1080 pixel screen gives 480.
	/// </summary>
	private float uiHeight = 960;
	
	private Vector3 anchorBase = new Vector3(0, 0, 0);
	
	/// <summary>
	/// The lever fires when released below this offset. Drags are clamped between anchorMin and
	/// anchorMax, so with -155 and 0 only the last 15 units of travel trigger it.
	/// </summary>
	private float anchorCut = -140f;
	
	private float anchorMin = -155f;
	
	/// <summary>
	/// skipTime scales the 0.3 second pause before each reveal, and skipTime_Anime is the speed of
	/// the card-open clip. Once the skip button is in effect they become 0 and 1000, so the
	/// remaining reveals pass almost at once.
	/// </summary>
	private float skipTime = 1;
	private float skipTime_Anime = 1;
	
	static GachaResultPanel instance = null;
	public static GachaResultPanel Instance
	{
		get { return instance; }
		private set {}
	}
	
	/// <summary>
	/// Cards from the last draw, set by InitInfo or InitResultInfo and read by Init each time a
	/// fresh draw is shown.
	/// </summary>
	static List<_PlayerCard> cards = new List<_PlayerCard>();

	
	public override void ShowPanel()
	{
		CardInfoPanel.GachaResultCheck = true;
		
		base.ShowPanel();
		
		MainMenuPanelManager.Instance.EnableTabBtns(false);
		// Going back stays blocked until ShowResultCards, the card info handoff or OnClickBackBtn
		// sets this again.
		MainMenuPanelManager.Instance.EnableChangePrevPanel = false;
		
		// 상단 UI 숨기기
		UserInfoUI.Instance.SetEnable(false);
		
		if(GachaForGift)
		{
            Init();
            StartCoroutine(Anim3());

            return;
        }
		
		// While step1 is up, Init and the opening animation run. Otherwise the draw has already
		// reached step2, as after a card info visit, and the reveal goes on from showCardIdx
		// without Init, which would clear cardInfoz and the index.
		if(step1.activeSelf)
		{
			Init();
			StartCoroutine(Anim());
		}
		else
		{
			AudioManager.Instance.stopBGM();
			StartCoroutine(ShowResultCards());
		}
	}
	
	public override void HidePanel()
	{
		CardInfoPanel.SkipBtnCheck = false;
		
		base.HidePanel();
		
		MainMenuPanelManager.Instance.EnableTabBtns(true);
		
		// 상단 UI 보이기
		UserInfoUI.Instance.SetEnable(true);
		
		// Because the flag is cleared here, a gift draw needs InitResultInfo with gachaType 0
		// again before each showing.
		GachaForGift = false;
	}
	
	
	private void Reset()
	{
		// Items that have no eff_card child are skipped whole, so they are not hidden either.
		foreach(GameObject item in cardItems)
		{
			Transform tm_eff = item.transform.FindChild("eff_card");
			if(tm_eff == null)
			{
				continue;
			}
			tm_eff.gameObject.SetActive(true);
			item.SetActive(false);
		}
		
		stickOn = false;
		touchNow = false;
		
		// Back to the lever stage; Anim2 and Anim3 swap these two back.
		step1.SetActive(true);
		step2.SetActive(false);
		
		backBtn.SetActive(false);
		textAnim.SetActive(false);
		effCardAnim.SetActive(false);
	}
	
	protected override void Start () 
	{
		GirlTalk2Label.text = LanguageData.UIString(LanguageKey.GachaResult_GirlTalk2_Label);
		RareLabel.text = LanguageData.UIString(LanguageKey.GachaResult_Rare_Label);
        
		// Camera for Update's raycasts against the NGUI layer.
		this.CameraForInput = MainMenuPanelManager.Instance.panelCamera.GetComponent<Camera>();
	}
	
	private void ResetHand()
	{
	}
	
	static public void InitUserCards()
	{
		// This must run before a reveal, since ShowResultCards decides whether to open card info
		// from this snapshot.
		userCards.Clear();
		
		foreach(KeyValuePair<int, CardBookData> item in UserData.Instance.CardBooks)
		{
			userCards.Add(item.Key, item.Value);
		}
	}
	
	private IEnumerator Anim()
	{
		ballsAnim.GetComponent<Animation>().Play();
		while(ballsAnim.GetComponent<Animation>().isPlaying)
		{
			yield return null;
		}
		
		charAnim.GetComponent<Animation>().Play(charShowAnimName);
		while(charAnim.GetComponent<Animation>().isPlaying)
		{
			yield return null;
		}
		
		// Only now does Update accept lever input.
		stickOn = true;
		
		yield return null;
	}
	
	private IEnumerator Anim2()
	{
        charAnim.GetComponent<Animation>().Play(charHideAnimName);
        while (charAnim.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }

        handAnim.GetComponent<Animation>().Play();
        AudioManager.Instance.playSoundEffect(handDownClip);
        // The grab sound is timed 1.6 seconds into the hand clip, not to the clip's end.
        yield return new WaitForSeconds(1.6f);
        AudioManager.Instance.playSoundEffect(handGrapClip);
        while (handAnim.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }

        AudioManager.Instance.stopBGM();

        // The flash fades in over 0.3 seconds, the steps are swapped while the screen is covered,
        // and the flash then fades out over 0.12 seconds.
        TweenAlpha.Begin(Flash, 0.3f, 1);
        yield return new WaitForSeconds(0.3f);

        step2.SetActive(true);
        step1.SetActive(false);

        TweenAlpha.Begin(Flash, 0.12f, 0);
        yield return new WaitForSeconds(0.12f);
        AudioManager.Instance.playSoundEffect(waitCharClip);

        capsuleAnim.GetComponent<Animation>().Play();
        capsuleAnim.SetActive(true);
        while (capsuleAnim.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }
        capsuleAnim.SetActive(false);

        textAnim.GetComponent<Animation>().Play();
        textAnim.SetActive(true);

        // Capped by the number of card slots, the same cap Init applied to cardInfoz.
        int count = Mathf.Min(cardInfoz.Count, cardItems.Length);

        // 1장 뽑기
        if (count == 1)
        {
            // A single card plays the rare ending at 3 stars or more and is shown on the big card
            // item.
            if (cardInfoz[0].nStar >= 3)
            {
                AudioManager.Instance.playSoundEffect(rareEndClip);
            }
            else
            {
                AudioManager.Instance.playSoundEffect(endClip);
            }
            bigCardItem.Init(-1, cardInfoz[0], 0);
            bigCardItem.IsLongTouch(false);
        }
        else
        {
            // A draw of zero cards also lands here; the loop then does nothing and the reveal goes
            // straight to the back button.
            effCardAnim.SetActive(true);
            effCardAnim.GetComponent<Animation>().Play();
            while (effCardAnim.GetComponent<Animation>().isPlaying)
            {
                yield return null;
            }

            // Cleared first, so it ends true only if some card that reached its PlayingCardItem
            // has 5 or more stars.
            GlobalVariables.Check_nStar = false;

            for (int i = 0; i < count; i++)
            {
                PlayingCardInfozData data = cardInfoz[i];
                if (data == null)
                {
                    continue;
                }

                cardItems[i].SetActive(true);
                PlayingCardItem item = cardItems[i].GetComponentInChildren<PlayingCardItem>();
                if (item == null)
                {
                    continue;
                }

                item.Init(-1, data, 0, false);
                item.IsLongTouch(false);

                if (data.nStar >= 5)
                {
                    GlobalVariables.Check_nStar = true;
                }

                Transform tm_eff = cardItems[i].transform.FindChild("eff_card");
                if (tm_eff == null)
                {
                    continue;
                }
                UISprite sprite = tm_eff.GetComponentInChildren<UISprite>();
                if (sprite == null)
                {
                    continue;
                }

                // The effect behind each card uses the normal sprite up to 3 stars and the rare
                // sprite from 4 up.
                if (data.nStar <= 3)
                {
                    sprite.spriteName = spriteNameNomalCard;
                }
                else
                {
                    sprite.spriteName = spriteNameRareCard;
                }
            }

            effCardAnim.SetActive(false);
            resultCards.GetComponent<Animation>().Play();
            while (resultCards.GetComponent<Animation>().isPlaying)
            {
                yield return null;
            }
        }

        // Starts the reveal at showCardIdx, which Init set to 0.
        StartCoroutine(ShowResultCards());
        yield return null;
    }


	private IEnumerator Anim3()
    {
		// Only the second half of Anim2 runs here: no hand, flash or BGM stop, and
		// GlobalVariables.Check_nStar is left as it was.
		step2.SetActive(true);
		step1.SetActive(false);

        capsuleAnim.GetComponent<Animation>().Play();
        capsuleAnim.SetActive(true);
        while(capsuleAnim.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }
        capsuleAnim.SetActive(false);
		
		textAnim.GetComponent<Animation>().Play();
		textAnim.SetActive(true);
		
		int count = Mathf.Min(cardInfoz.Count, cardItems.Length);
		
		// 1장 뽑기
		if(count == 1)
		{
			if(cardInfoz[0].nStar >= 3)
			{
				AudioManager.Instance.playSoundEffect(rareEndClip);
			}
			else
			{
				AudioManager.Instance.playSoundEffect(endClip);
			}
			bigCardItem.Init(-1, cardInfoz[0], 0);
			bigCardItem.IsLongTouch(false);
		}
		else
		{
			effCardAnim.SetActive(true);
			effCardAnim.GetComponent<Animation>().Play();
			while(effCardAnim.GetComponent<Animation>().isPlaying)
			{
				yield return null;
			}
			
			for(int i = 0; i < count; i++)
			{
				PlayingCardInfozData data = cardInfoz[i];
				if(data == null)
				{
					continue;
				}
				
				cardItems[i].SetActive(true);
				PlayingCardItem item = cardItems[i].GetComponentInChildren<PlayingCardItem>();
				if(item == null)
				{
					continue;
				}
				
				item.Init(-1, data, 0, false);
				item.IsLongTouch(false);
				
				Transform tm_eff = cardItems[i].transform.FindChild("eff_card");
				if(tm_eff == null)
				{
					continue;
				}
				UISprite sprite = tm_eff.GetComponentInChildren<UISprite>();
				if(sprite == null)
				{
					continue;
				}
				
				if(data.nStar <= 3)
				{
					sprite.spriteName = spriteNameNomalCard;
				}
				else
				{
					sprite.spriteName = spriteNameRareCard;
				}
			}
			
			effCardAnim.SetActive(false);
			resultCards.GetComponent<Animation>().Play();
			while(resultCards.GetComponent<Animation>().isPlaying)
			{
				yield return null;
			}
		}
		
		StartCoroutine(ShowResultCards());
		
		yield return null;
	}
	
	
	private IEnumerator ShowResultCards()
	{
		// Each run reveals the card at showCardIdx. It then either starts a fresh run for the next
		// card or hands off to the card info panel. Once the index passes the last card, the back
		// button appears.
		if(showCardIdx >= cardInfoz.Count)
		{
			if(backBtn.activeSelf == false)
			{
				yield return new WaitForSeconds(0.3f);
				backBtn.SetActive(true);
				
				// At tutorial step 13 the tutorial points at the back button and the method ends
				// early. Long touch stays off and going back stays blocked, and OnClickBackBtn
				// undoes the block for that step.
				if(TutorialUI.TutorialStep == 13)
				{
					TutorialUI.Instance.AddTutorial(
						new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.UIString(LanguageKey.Tutorial_3_4), backBtn, new Vector3(0,100,0)));
					yield break;
				}
				else
				{
					for(int i = 0; i < cardItems.Length; i++)
					{
						PlayingCardItem item = cardItems[i].GetComponentInChildren<PlayingCardItem>();
						if(item != null)
						{
							item.IsLongTouch(true);
						}
					}
					
					bigCardItem.IsLongTouch(true);
				}
			}
			
			MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
			
			yield break;
		}
		
		// A single card uses the big card item, and its star animation finishes before the book
		// check.
		if(cardInfoz.Count == 1)
		{
			CardInfoPanel.GachaResultCheck = false;
			
			BigPlayingCardItem item = bigCardItem;
			
			if(item.CardData != null)
			{
				yield return new WaitForSeconds(0.3f * skipTime);

                // Waits while the panel manager reports a lock before showing the card.
                while (MainMenuPanelManager.Instance.IsLock)
                {
                    yield return null;
                }
				
				item.gameObject.SetActive(true);
				
				yield return new WaitForSeconds(0.5f);
				
				item.PlayStarAnimation();
				
				while(item.isStarAnimationPlay)
				{
					yield return null;
				}
				
				// For a card already in the snapshot, a set isBuddy opens card info once and
				// clears the flag; otherwise the reveal moves straight on.
				if(userCards.ContainsKey(item.CardData.nIdx))
				{
					if(userCards[item.CardData.nIdx].isBuddy == true)
					{
						userCards[item.CardData.nIdx].isBuddy = false;

						CardInfoPanel.UpdateInfo(-1, item.CardData, 0, false);
						MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
						MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
					}
					else
					{
						showCardIdx += 1;
						
						//다음으로 넘어감.
						StartCoroutine(ShowResultCards());
						yield break;
					}
				}
				else
				{
					// Recorded with isBuddy false, so the card is not treated as new again.
					userCards.Add(item.CardData.nIdx, new CardBookData(item.CardData.nIdx, false));
					
					CardInfoPanel.UpdateInfo(-1, item.CardData, 0, false);
					MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
					// With skip in effect, no card info opens, and the zeroed timings apply to
					// every later card.
					if(CardInfoPanel.SkipBtnCheck == false)
					{
						MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
					}
					else
					{
						skipTime = 0;
						skipTime_Anime = 1000;
						showCardIdx += 1;
						
						//다음으로 넘어감.
						StartCoroutine(ShowResultCards());
						yield break;
					}
				}
			}
		}
		else
		{
			// Slot i holds cardInfoz[i], because Init filled cardInfoz in order and the animation
			// set items from it by index. A slot without a PlayingCardItem ends the reveal there
			// without advancing.
			PlayingCardItem item = cardItems[showCardIdx].GetComponentInChildren<PlayingCardItem>();
			if(item == null)
			{
				yield break;
			}
			
			if(item.CardData != null)
			{
				yield return new WaitForSeconds(0.3f * skipTime);

                while (MainMenuPanelManager.Instance.IsLock)
                {
                    yield return null;
                }
				
				cardItems[showCardIdx].GetComponent<Animation>().Play();
				
				// The open clip runs at skipTime_Anime speed, which is 1000 after a skip, so it
				// ends almost at once.
				cardItems[showCardIdx].GetComponent<Animation>()["GachaResult_Eleven_CardOpen"].speed = skipTime_Anime;
				
				while(cardItems[showCardIdx].GetComponent<Animation>().isPlaying)
				{
					yield return null;
				}
				
				// Example: a draw with two copies of a card missing from the snapshot opens card
				// info for the first and records it. The second is then found with isBuddy false
				// and skipped.
				if(userCards.ContainsKey(item.CardData.nIdx))
				{
					if(userCards[item.CardData.nIdx].isBuddy == true)
					{
						userCards[item.CardData.nIdx].isBuddy = false;
						
						CardInfoPanel.UpdateInfo(-1, item.CardData, 0, false);
						MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
						MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
					}
					else
					{
						showCardIdx += 1;
						
						//다음으로 넘어감.
						StartCoroutine(ShowResultCards());
						yield break;
					}
				}
				else
				{
					userCards.Add(item.CardData.nIdx, new CardBookData(item.CardData.nIdx, false));
					
					CardInfoPanel.UpdateInfo(-1, item.CardData, 0, false);
					MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
					if(CardInfoPanel.SkipBtnCheck == false)
					{
						MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
					}
					else
					{
						skipTime = 0;
						skipTime_Anime = 1000;
						showCardIdx += 1;
						
						//다음으로 넘어감.
						StartCoroutine(ShowResultCards());
						yield break;
					}
				}
			}
		}
		
		// This point is reached after handing off to card info, or when the card has no data. The
		// next showing then starts from the following card. The branches that start a new run
		// advance before they do so instead.
		showCardIdx += 1;
	}
	
	static public void InitInfo(List<_PlayerCard> cards)
	{
		// Keeps the caller's list itself; Init reads it when the panel next shows.
		GachaResultPanel.cards = cards;
	}
	
	private void Init()
	{
		Reset();

        backBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
		
		// One card gives the once titles and ball sprites chosen by its stars. Any other count,
		// zero included, gives the eleven titles and ball 4.
		if(cards.Count == 1)
		{
            TitleLabel.text = LanguageData.UIString(LanguageKey.GachaResult_OnceTitle_Label);
            GirlTalk1Label.text = LanguageData.UIString(LanguageKey.GachaResult_GirlTalk1Once_Label);
		}
		else
		{
            TitleLabel.text = LanguageData.UIString(LanguageKey.GachaResult_ElevenTitle_Label);
            GirlTalk1Label.text = LanguageData.UIString(LanguageKey.GachaResult_GirlTalk1Eleven_Label);
		}
		
		bigCardItem.gameObject.SetActive(false);
		showCardIdx = 0;
		
		cardInfoz.Clear();
		
		if(cards.Count == 1)
		{
			SetInfo((int)cards[0].nPlayerCardInfoIdx);
		}
		else
		{
			HandBallSprite.spriteName = "ball_4";
			BallBase.spriteName = "ball_4_base";
			BallCover.spriteName = "ball_4_cover";
		}
		
		// Entries missing from the card tables are dropped, so cardInfoz can be shorter than
		// cards. The reveal follows cardInfoz.Count, while the titles follow cards.Count.
		int count = Mathf.Min(cards.Count, cardItems.Length);
		for(int i = 0; i < count; i++)
		{
			PlayingCardInfozData playingCardInfoData = GameData.playingCards.GetPlayingCard((int)cards[i].nPlayerCardInfoIdx);
			if(playingCardInfoData == null)
			{
				continue;
			}
			
			cardInfoz.Add(playingCardInfoData);
		}
	}
	
	private void SetInfo(int idx)
	{
		PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(idx);
		// A card missing from the tables leaves the ball's sprites as they are; the loop in Init
		// drops the card.
		if(data == null)
		{
			return;
		}
		// Stars pick the ball: 1 or less uses ball 1, 2 and 3 use their own, and 4 up uses ball 4.
		// The first three share the ball 2 cover.
		if(data.nStar <= 1)
		{
			HandBallSprite.spriteName = "ball_1";
			BallBase.spriteName = "ball_1_base";
			BallCover.spriteName = "ball_2_cover";
		}
		else if(data.nStar == 2)
		{
			HandBallSprite.spriteName = "ball_2";
			BallBase.spriteName = "ball_2_base";
			BallCover.spriteName = "ball_2_cover";
		}
		else if(data.nStar == 3)
		{
			HandBallSprite.spriteName = "ball_3";
			BallBase.spriteName = "ball_3_base";
			BallCover.spriteName = "ball_2_cover";
		}
		else
		{
			HandBallSprite.spriteName = "ball_4";
			BallBase.spriteName = "ball_4_base";
			BallCover.spriteName = "ball_4_cover";
		}
	}
	
	protected override void Update()
	{
		// Input is read only while the panel's UI is up and the lever is armed.
		if(UIObj.activeSelf == false || stickOn == false)
		{
			return;
		}
		
		if(Input.GetMouseButtonDown(0))
		{
			Vector3 inputPos = Input.mousePosition;
			
			RaycastHit hit = new RaycastHit();
			// The raycast hits only the NGUI layer, up to 50 units away, and a press counts only
			// on the collider named Ball.
			int UILayerMask = 1 << LayerMask.NameToLayer("NGUI");
			if(Physics.Raycast(CameraForInput.ScreenPointToRay(inputPos), out hit, 50, UILayerMask))
			{
				if(hit.collider.name == "Ball")
				{
					touchNow = true;
					touchStartY = (inputPos.y / Screen.height) * uiHeight;
				}
			}
		}
		else if(Input.GetMouseButton(0))
		{
			if(touchNow == true)
			{
				float dt = (Input.mousePosition.y / Screen.height) * uiHeight;
				
				// Offset from the press point, clamped to the stick's range. Example on a 1920
				// pixel screen: a press at y 960 (480 units) dragged to y 600 (300 units) gives
				// -180. That is clamped to -155, which is below the -140 cut.
				float anchor = dt - touchStartY;
				anchor = Mathf.Min(Mathf.Max(anchor, anchorMin), anchorMax);
				
				stickAnchor.gameObject.transform.localPosition = anchorBase + new Vector3(0, anchor, 0);
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(touchNow == true)
			{
				// Released past the cut, the draw starts and the lever disarms; either way the
				// stick springs back to its base.
				if(stickAnchor.transform.localPosition.y < anchorCut)
				{
					StartCoroutine(Anim2());
					AudioManager.Instance.playSoundEffect(leverClip);
					stickOn = false;
				}
				
				TweenPosition.Begin(stickAnchor, 0.12f, anchorBase);
				
				touchNow = false;
			}
			else
			{
				// A release whose press did not start on the ball pulls the lever automatically,
				// wherever it was.
				StartCoroutine(AutoRun());
			}
		}
	}
	
	private IEnumerator AutoRun()
	{
		// Disarms the lever first, so a later release can't start a second run. It then drives the
		// stick to its lowest point and back before starting the same sequence as a real pull.
		stickOn = false;
		
		TweenPosition.Begin(stickAnchor, 0.2f, new Vector3(0, anchorMin, 0));
		yield return new WaitForSeconds(0.2f);
		
		AudioManager.Instance.playSoundEffect(leverClip);
		
		TweenPosition.Begin(stickAnchor, 0.12f, anchorBase);
		
		StartCoroutine(Anim2());
	}
	
	public void OnClickBackBtn()
	{
		// At tutorial step 13 the tutorial moves to step 9 and the main panel opens instead of the
		// previous one. This also lifts the going-back block that ShowResultCards left in place.
		if(TutorialUI.TutorialStep == 13)
		{
			TutorialUI.TutorialStep = 9;
			MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
			MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
		}
		else
		{
			MainMenuPanelManager.Instance.ChangePrevPanel();
		}
	}

	public static void InitResultInfo(List<_PlayerCard> cards, int gachaType)
	{
		// Empties the list held until now before taking the new one. gachaType 0 marks a gift
		// draw, and any other value leaves GachaForGift as it was.
		GachaResultPanel.cards.Clear();
		GachaResultPanel.cards = cards;
		
		if(gachaType == 0)
		{
			GachaForGift = true;
		}
	}

    public static void SetUserCardBooks()
    {
    }
}

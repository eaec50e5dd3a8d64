/*
 * Reveals a card-draw result. A caller first stores the drawn card with InitInfo; ShowPanel then
 * locks the main menu tabs, hides the user info bar, resets the panel's objects and starts the
 * reveal coroutine. Anim2 plays the card effect, shows the big card partway through it, and hands
 * off to ShowResultCards once the effect ends. ShowResultCards either reveals a single card with
 * its star animation or opens one slot of the eleven-card layout; after all cards are shown, it
 * enables the back button and long-touch. HidePanel restores the tabs and the user info bar.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CardPieceResultPanel : BasePanel
{
    /// <summary>
    /// Static so InitInfo can fill it before the panel is shown. Anim2 reads the first element, so
    /// InitInfo must run before ShowPanel.
    /// </summary>
    private static List<_PlayerCard> playerCards = new List<_PlayerCard>();
    private static bool GachaForGift = false;
    private static List<_PlayerCard> cards = new List<_PlayerCard>();

    // 3단계
    public GameObject step2;
    public UISprite BallCover;
    public UISprite BallBase;

    // 4단계
    public GameObject stickAnchor;
    public GameObject textAnim;

    // 5단계
    public GameObject effCardAnim; // 카드 등장시 이펙트
    [Header("Eleven Result")]
    public GameObject resultCards; // 결과내음 카드들에 붙어있는 애니메이션
    public GameObject[] cardItems;
    [Header("Single Result")]
    public UISprite eff_card2;
    public UISprite eff_card3;
    public TweenScale tweenScale1;
    public TweenAlpha tweenAlpha1;
    public TweenRotation tweenRotation1;
    public TweenAlpha tweenAlpha2;
    public TweenScale tweenScale2;
    public GameObject backBtn;
    
    // sound
    public AudioClip leverClip;
    public AudioClip handDownClip;
    public AudioClip handGrapClip;
    public AudioClip waitCharClip;
    public AudioClip endClip;
    public AudioClip rareEndClip;
    public UILabel backBtnLabel;
    
    private static readonly string charShowAnimName = "GachaResult_Character_Show";
    private static readonly string charHideAnimName = "GachaResult_Character_Hide";

    /// <summary>
    /// Seconds after the effect starts before the big card is filled in and shown.
    /// </summary>
    public float timeDisplayBigCard = 0.44f; // 이펙트 표시 후 몇초후에 카드를 표시 할 것인가.
    /// <summary>
    /// Multiplier on the 0.3-second waits in ShowResultCards; the default of 1.0 leaves them
    /// unchanged.
    /// </summary>
    private float skipTime = 1.0f;
    /// <summary>
    /// Playback speed applied to the eleven-card open animation.
    /// </summary>
    private float skipTime_Anime = 1.0f;
    private bool stickOn = false;
    private int showCardIdx = 0;
    private bool touchNow = false;
    Camera CameraForInput;

    float touchStartY;
    float uiHeight = 960;
    float anchorMax;
    Vector3 anchorBase = new Vector3(0, 0, 0);
    float anchorCut = -140;
    float anchorMin = -155;

    private static SecretCardResultPanel instance = null;
    public static SecretCardResultPanel Instance { get { return instance; } private set { } }

    public string spriteNameNomalCard = "eff_Gachya_card1";
    public string spriteNameRareCard = "eff_Gachya_card2";

    public BigPlayingCardItem bigCardItem;

    public override void ShowPanel()
    {
        // CardInfoPanel flag set while a result is showing; the single-card reveal path clears it
        // again.
        CardInfoPanel.GachaResultCheck = true;
        base.ShowPanel();
        MainMenuPanelManager.Instance.EnableTabBtns(false);
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        UserInfoUI.Instance.SetEnable(false);
        // Init runs before Anim2 starts, so the effect and big card begin hidden and showCardIdx
        // is zero.
        Init();
        StartCoroutine(Anim2());
    }

    public override void HidePanel()
    {
        CardInfoPanel.SkipBtnCheck = false;
        base.HidePanel();
        MainMenuPanelManager.Instance.EnableTabBtns(true);
        UserInfoUI.Instance.SetEnable(true);
        // Reset on every hide, so the flag lasts for only one showing.
        GachaForGift = false;
    }

    /// <summary>
    /// Hides the step objects, back button, text animation and effect so that a reused panel starts
    /// blank.
    /// </summary>
    void Reset()
    {
        stickOn = false;
        touchNow = false;
        step2.SetActive(false);
        backBtn.SetActive(false);
        textAnim.SetActive(false);
        effCardAnim.SetActive(false);
    }

    protected override void Start()
    {
    }

    void ResetHand()
    {
    }

    public static void InitUserCards()
    {

    }

    IEnumerator Anim()
    {
        stickOn = true;

        yield return null;
    }

    IEnumerator Anim2()
    {
        effCardAnim.SetActive(true);
        effCardAnim.GetComponent<Animation>().Play();
        yield return new WaitForSeconds(timeDisplayBigCard);
        // Fills the big card from the first drawn card's data. Long-touch stays off until the
        // reveal completes.
        bigCardItem.Init(-1, GameData.playingCards.GetPlayingCard(playerCards[0].nPlayerCardInfoIdx), 0);
        bigCardItem.IsLongTouch(false);
        bigCardItem.gameObject.SetActive(true);

        // Polls the effect animation each frame so ShowResultCards starts only after the effect
        // has finished.
        while (effCardAnim.GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }
        effCardAnim.SetActive(false);
        StartCoroutine(ShowResultCards());
        yield return null;
    }

    IEnumerator ShowResultCards()
    {
        // Reached once every card index has been shown. The backBtn check keeps the delay and the
        // long-touch setup from running twice.
        if (showCardIdx >= playerCards.Count)
        {
            if (!backBtn.activeSelf)
            {
                yield return new WaitForSeconds(0.3f);
                backBtn.SetActive(true);
                for (int i = 0; i < cardItems.Length; ++i)
                {
                    var item = cardItems[i].GetComponentInChildren<PlayingCardItem>();
                    if (item != null)
                        item.IsLongTouch(true);
                }
                bigCardItem.IsLongTouch(true);
            }
            MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
            yield break;
        }

        // A single result is revealed on the big card item; otherwise showCardIdx picks one slot
        // in cardItems.
        if (playerCards.Count == 1)
        {
            CardInfoPanel.GachaResultCheck = false;
            var item = bigCardItem;
            if (item.CardData != null)
            {
                yield return new WaitForSeconds(0.3f * skipTime);
                backBtn.gameObject.SetActive(true);

                // Holds the reveal until the main menu lock clears.
                while (MainMenuPanelManager.Instance.IsLock)
                    yield return null;

                item.gameObject.SetActive(true);

                yield return new WaitForSeconds(0.5f);

                item.PlayStarAnimation();

                // The coroutine ends only after the star animation stops playing.
                while (item.isStarAnimationPlay)
                    yield return null;
            }
        }
        else
        {
            var item = cardItems[showCardIdx].GetComponentInChildren<PlayingCardItem>();
            if (item == null)
                yield break;
            if (item.CardData != null)
            {
                
                yield return new WaitForSeconds(0.3f * skipTime);
                
                while (MainMenuPanelManager.Instance.IsLock)
                    yield return null;
                
                cardItems[showCardIdx].GetComponent<Animation>().Play();
                // The speed is applied to the named clip right after Play, so the open animation
                // runs at skipTime_Anime.
                cardItems[showCardIdx].GetComponent<Animation>()["GachaResult_Eleven_CardOpen"].speed = skipTime_Anime;

                while (cardItems[showCardIdx].GetComponent<Animation>().isPlaying)
                {
                    yield return null;
                }

            }
        }
    }

    /// <summary>
    /// Replaces any previous result with exactly one card.
    /// </summary>
    public static void InitInfo(_PlayerCard card)
    {
        playerCards.Clear();
        playerCards.Add(card);
    }

    private void Init()
    {
        Reset();

        backBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);

        // Stops any effect left over from a previous showing before Anim2 plays it again.
        effCardAnim.GetComponent<Animation>().Stop();
        bigCardItem.gameObject.SetActive(false);
        showCardIdx = 0;
        if (cards.Count >= 1)
        {
            SetInfo(cards[0].nPlayerCardInfoIdx);
        }
    }

    private void SetInfo(int idx)
    {
        PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(idx);
    }

    protected override void Update()
    {
    }

    public void OnClickBackBtn()
    {
        MainMenuPanelManager.Instance.ChangePrevPanel();
    }

    public void OnFinishEff()
    {
    }
}

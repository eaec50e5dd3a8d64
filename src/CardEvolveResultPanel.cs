/*
 * Shows the outcome of an evolution or transcendence from the static evolveInfo, which
 * SetEvolveInfo must fill before the panel change. ShowPanel blocks tabs, back navigation and the
 * user info UI, fills the big cards and material icons, then runs ShowEvolveAnimation. That waits
 * for the result Animation, plays the sound, waits for the result card's star pop-in, then opens
 * the card info panel for the result and allows back navigation again. HidePanel restores the tabs
 * and user info and hides the result object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardEvolveResultPanel : BasePanel
{
    public BigPlayingCardItem evolveBaseCardItem;
    public BigPlayingCardItem evolveResultCardItem;
    public PlayingCardItem[] materialCardItems;
    public AudioClip resultSound;

    public Animation evolveResultAnim;
    public GameObject evolveResultObject;

    struct EvolveInfo
    {
        public PlayingCardInfozData baseCardData;
        public PlayingCardInfozData resultCardData;
        public List<PlayingCardInfozData> materialCardDataList;
    }

    /// <summary>
    /// Static so the evolve panel can fill it before this panel instance is shown.
    /// </summary>
    static EvolveInfo evolveInfo;
    Tutorial tutorialType = Tutorial.Tutorial_None;

    public static void SetEvolveInfo(PlayingCardInfozData baseCardData, PlayingCardInfozData retCardData, List<PlayingCardInfozData> materialCardDataList)
    {
        evolveInfo.baseCardData = baseCardData;
        evolveInfo.resultCardData = retCardData;
        evolveInfo.materialCardDataList = materialCardDataList;
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        MainMenuPanelManager.Instance.EnableTabBtns(false);
        MainMenuPanelManager.Instance.EnableChangePrevPanel = false;
        UserInfoUI.Instance.SetEnable(false);

        InitEvolveInfoz();

        if (TutorialUI.TutorialStep == 5)
        {
            tutorialType = Tutorial.Tutorial_5;
        }
        
        StartCoroutine(ShowEvolveAnimation());
    }

    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.EnableTabBtns(true);
        UserInfoUI.Instance.SetEnable(true);

        evolveResultObject.SetActive(false);
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        yield return null;
    }

    public void InitEvolveInfoz()
    {
        // Both big cards are keyed by the card info nIdx, not an inventory key. The base card
        // shows its stars at once with long touch off, while the result card's stars stay hidden
        // for the animation.
        evolveBaseCardItem.Init(evolveInfo.baseCardData.nIdx, evolveInfo.baseCardData, evolveInfo.baseCardData.nExp);
        evolveBaseCardItem.IsLongTouch(false);
        evolveBaseCardItem.showStar();

        evolveResultCardItem.Init(evolveInfo.resultCardData.nIdx, evolveInfo.resultCardData, evolveInfo.resultCardData.nExp);
        
        // All icons are cleared first, then filled up to the smaller of the list count and icon
        // count; extra entries are ignored.
        for (int i = 0; i < materialCardItems.Length; ++i)
        {
            materialCardItems[i].Init(-1, null, 0);
        }

        for (int i = 0, count = Mathf.Min(evolveInfo.materialCardDataList.Count, materialCardItems.Length); i < count; ++i)
        {
            materialCardItems[i].Init(-1, evolveInfo.materialCardDataList[i], evolveInfo.materialCardDataList[i].nExp);
        }
    }

    /// <summary>
    /// Both waits poll once per frame. StartCoroutine runs StarAnimation up to its first yield, so
    /// isStarAnimationPlay is already true when the second loop first checks it.
    /// </summary>
    public IEnumerator ShowEvolveAnimation()
    {
        evolveResultObject.SetActive(true);
        evolveResultAnim.Play();

        while (evolveResultAnim.isPlaying)
        {
            yield return null;
        }
        
        AudioManager.Instance.playSoundEffect(resultSound, 1f);

        evolveResultCardItem.PlayStarAnimation();

        while (evolveResultCardItem.isStarAnimationPlay)
        {
            yield return null;
        }
        
        // The key handed to the info panel is the nIdx set in InitEvolveInfoz.
        CardInfoPanel.UpdateInfo(evolveResultCardItem.Key, evolveResultCardItem.CardData, evolveResultCardItem.Exp, false);
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);

        if (tutorialType == Tutorial.Tutorial_4)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.UIString(LanguageKey.Tutorial_New_8),
                                                         null, Vector3.zero, delegate ()
                                                         {
                                                             MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
                                                         }));
        }

        yield return null;
    }
}

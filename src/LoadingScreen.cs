/*
 * Full-screen loading view with a progress bar, a random tip, a featured card with its weapon
 * descriptions and a row of other cards. Show rebuilds the content through Init and resets
 * progress to zero; callers then feed UpdateProgress and finally call Hide.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LoadingScreen : MonoBehaviour
{
    public GameObject obj;
    public UIProgressBar progressBar;

    public UITexture background;
    public GameObject cardFlar;
    public UILabel girlNameLabel;
    public UILabel planeNameLabel;
    public UILabel weaponTitleLabel;
    public UILabel weaponDescLabel;
    public UILabel subweaponTitleLabel;
    public UILabel subweaponDescLabel;
    public UILabel tipLabel;

    public BigPlayingCardItem mainCardItem;

    public List<BigPlayingCardItem> otherCardItems = new List<BigPlayingCardItem>();

    #region Unity
    public void Start()
    {
        weaponTitleLabel.text = LanguageData.UIString(LanguageKey.Loading_WeaponType_Title_0);
        subweaponTitleLabel.text = LanguageData.UIString(LanguageKey.Loading_WeaponType_Title_1);
    }
    #endregion

    public static LoadingScreen Instance
    {
        get
        {
            return CommonUI.Instance.LoadingScreen;
        }
    }

    void Init()
    {
        tipLabel.text = LanguageData.GetRandomGameTipstring();

        // mainCardIdx indexes LoadingCardInfoz entries rather than card ids. GetCardIdx converts
        // it for the card lookup, and the same index selects the weapon description keys.
        int mainCardIdx = UnityEngine.Random.Range(0, GameData.LoadingCardInfoz.Size - 1);
        PlayingCardInfozData stCardInfo = GameData.playingCards.GetPlayingCard(GameData.LoadingCardInfoz.GetCardIdx(mainCardIdx));

        planeNameLabel.text = LanguageData.CardName(stCardInfo.nName_Idx);
        girlNameLabel.text = LanguageData.GirlName(stCardInfo.nGirlIdx);
        weaponDescLabel.text = LanguageData.UIString(GameData.LoadingCardInfoz.GetWeaponDescKey(mainCardIdx));
        subweaponDescLabel.text = LanguageData.UIString(GameData.LoadingCardInfoz.GetSubWeaponDescKey(mainCardIdx));

        mainCardItem.Init(-1, stCardInfo, 0);
        mainCardItem.SetEnable(true);
        mainCardItem.showStar();

        // Collects the card ids of every entry except the featured one.
        List<int> otherCardIdxList = new List<int>();

        for (int i = 0; i < GameData.LoadingCardInfoz.Size; i++)
        {
            if (mainCardIdx == i) continue;

            otherCardIdxList.Add(GameData.LoadingCardInfoz.GetCardIdx(i));
        }

        // The other card slots are filled from a random start, walking the list and wrapping to 0
        // after its last element. With four ids, start 2 and three slots, the order is 2, 3, 0;
        // more slots than ids repeats cards.
        int start = UnityEngine.Random.Range(0, otherCardIdxList.Count - 1);

        for (int i = 0; i < otherCardItems.Count; i++)
        {
            PlayingCardInfozData cardInfo = GameData.playingCards.GetPlayingCard(otherCardIdxList[start]);

            otherCardItems[i].Init(-1, cardInfo, 0);
            otherCardItems[i].SetEnable(false);
            otherCardItems[i].showStar();

            start = (start >= otherCardIdxList.Count - 1) ? 0 : ++start;
        }
    }

    public void Show()
    {
        Init();

        obj.SetActive(true);
        // The progress bar is reset on every Show, so each load starts from an empty bar.
        progressBar.value = 0;
    }

    public void UpdateProgress(float progress)
    {
        progressBar.value = progress;
    }

    public void Hide()
    {
        obj.SetActive(false);
    }
}

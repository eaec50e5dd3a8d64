/*
 * Multi-select material picker for the upgrade. ShowPanel borrows the shared card list from
 * MainMenuPanelManager, enables cards through a filter and pre-selects the ones CardUpgradePanel
 * already holds as materials. selectedItem keeps the selection in order. Every change rebuilds
 * CardUpgradePanel's material slots from it through setSelectedItemNum, so slot indices follow the
 * order of selection. Up to five cards can be chosen. Confirm refreshes the upgrade panel and
 * returns to the previous panel, and in tutorial step 3 a tutorial click drives that path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CardUpgradeSelectMaterialAllPanel : BasePanel
{
    private PlayingCardListUI cardList;        // 카드 리스트

    public UILabel SelectTitleLabel;
    public UILabel ConfirmBtnLabel;
    public UILabel ResetBtnLabel;

    private PlayingCardItem tutorialCardItem;   // 튜토리얼 카드 아이템
    /// <summary>
    /// The list order is the material slot order, and it holds between zero and five cards.
    /// </summary>
    private List<PlayingCardItem> selectedItem = new List<PlayingCardItem>();

     public static CardUpgradeSelectMaterialAllPanel Instance { get; private set; }
    /// <summary>
    /// 초기화
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        // The static Instance points at the most recently awoken panel.
        Instance = this;
	}

    protected override void Start()
    {
        SelectTitleLabel.text = LanguageData.UIString(LanguageKey.Upgrade_MaterialSelect_Title);
        ConfirmBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
        ResetBtnLabel.text = LanguageData.UIString(LanguageKey.Upgrade_ResetMaterial_Btn);
    }

    /// <summary>
    /// 선택창 열기
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Upgrade_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        cardList = MainMenuPanelManager.Instance.cardList;
        cardList.SetActive(true);
        cardList.ResetCard(false);
        cardList.SetSize(CardListSize.SelectWithBtnPanel);
        // 카드 리스트 활성화
        cardList.onClickItem = OnClickItem;
        cardList.SetEnableCards((item) =>
        {
            // By default a card is enabled only if it is not in a formation, is not the base card
            // and is not exploring.
            bool isActive = (!UserData.Instance.IsCardInFormation(item.Key) &&
                          item.Key != CardUpgradePanel.BaseKey && !UserData.Instance.ExploreCards.Contains(item.Key));

            // Tutorial step 3 replaces the default rule so that only a card with data index 444 is
            // enabled. The card is kept for CheckTutorial.
            if (TutorialUI.TutorialStep == 3)
            {
                isActive = ((item.CardData != null && item.CardData.nIdx == 444) ? true : false);
                if (isActive)
                {
                    tutorialCardItem = item;
                }
            }
            if (item.CardData != null)
            {
                // These checks run after the tutorial override. Locked cards are always disabled,
                // and cards with nTag 3 are enabled regardless of the earlier rules.
                if (UserData.Instance.IsLockedCard(item.Key))
                {
                    return false;
                }
                else
                {
                    if (item.CardData.nTag == 3) { return true; }
                }
            }
            return isActive;
        });
        // Cleared before the selection callback refills it, so reopening the panel does not add
        // cards twice.
        selectedItem.Clear();
        cardList.SetSelectedCards((item) =>
        {
            if (CardUpgradePanel.Instance.IsCardInMaterial(item.Key))
            {
                selectedItem.Add(item);
                return true;
            }
            return false;
        });

        setSelectedItemNum();
    }

    /// <summary>
    /// 카드 선택창 숨기기
    /// </summary>
    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
        cardList.onClickItem = null;
        cardList.Clear();
        cardList.SetActive(false);
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        CheckTutorial();
        yield return null;
    }

    void setSelectedItemNum()
    {
        // Slots are cleared and then refilled as 0..n-1, numbered 1..n. For example, deselecting
        // the second of three cards moves the third into slot 1 with number 2.
        CardUpgradePanel.Instance.ResetMaterials();
        for (int i = 0; i < selectedItem.Count; i++)
        {
            selectedItem[i].setSelectedNum(i + 1, true);
            CardUpgradePanel.Instance.SetMaterial(i, selectedItem[i]);
        }
    }

    void OnClickItem(PlayingCardItem item)
    {
        if(selectedItem.Contains(item))
        {
            selectedItem.Remove(item);
            item.SetSelected(false);
            item.setSelectedNum(0, false);
        }
        else
        {
            // A sixth pick is ignored, with no message.
            if (selectedItem.Count < 5)
            {
                selectedItem.Add(item);
                item.SetSelected(true);
            }
        }
        setSelectedItemNum();
    }

    /// <summary>
    /// 확인 버튼 클릭
    /// </summary>
    public void OnClickedOKBtn()
    {
        CardUpgradePanel.Instance.UpdateInfo();
        MainMenuPanelManager.Instance.ChangePrevPanel();
    }

	public void OnClickedResetBtn(){
		// Clears each card's highlight and number before the list is emptied.
		for (int i = 0; i < selectedItem.Count; i++){
			selectedItem[i].SetSelected(false);
			selectedItem[i].setSelectedNum(0, false);
		}
		selectedItem.Clear ();
		CardUpgradePanel.Instance.ResetMaterials();
	}

    public void CheckTutorial()
    {
        // Registers a click on tutorialCardItem, which the enable filter in ShowPanel captured.
        // Its action adds the card if needed and then confirms.
        if (TutorialUI.TutorialStep == 3)
        {
            // 튜토리얼 설정
   TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false,
                LanguageData.TutorialString(LanguageKey.Tutor_12_3), tutorialCardItem.gameObject, Vector3.zero,
                () => {
                    // The check avoids adding the card twice when the player already picked it.
                    if (!selectedItem.Contains(tutorialCardItem))
                    {
                        selectedItem.Add(tutorialCardItem);
                        setSelectedItemNum();
                    }
                    OnClickedOKBtn();
                }, null, false));

            // Places the arrow at an offset of (5, 130) from the tutorial object.
            Vector3 pos = TutorialUI.Instance.Obj.transform.localPosition;
            TutorialUI.Instance.ArrowObj.transform.localPosition = new Vector3(pos.x + 5, pos.y + 130, pos.z);
            TutorialUI.Instance.ArrowObj.SetActive(true);
        }
    }
}

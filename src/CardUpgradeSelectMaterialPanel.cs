/*
 * Single-slot material picker. It enables only cards that are not in a formation, not already a
 * material, not the base card and not exploring. Clicking a card opens the simple info view and
 * remembers that card, and the info view's select button returns to the previous panel, writes the
 * card into upgradePanel's slot MaterialIndex and refreshes the upgrade panel.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 카드 업그레이드 메인 눌렀을 때 나오는 팝업
/// 강화에서 쓰일 카드를 고른다.
/// </summary>
public class CardUpgradeSelectMaterialPanel : BasePanel
{
	public PlayingCardListUI cardList;		// 카드 리스트
    public SimpleCardInfoUI simpleCardInfo; // 카드 간략화 정보창
    public CardUpgradePanel upgradePanel;   // 카드 강화창

    public UILabel SelectTitleLabel;

    private PlayingCardItem selectedItem;       // 선택된 카드 아이템
    [HideInInspector]
    public int MaterialIndex = -1;               // 카드 선택하는 카드 위치

     protected override void Start()
    {
        SelectTitleLabel.text = LanguageData.UIString(LanguageKey.Upgrade_MaterialSelect_Title);
    }

    /// <summary>
    /// 선택창 열기
    /// </summary>
    public override void ShowPanel()
    {
        base.ShowPanel();
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Upgrade_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        cardList.SetActive(true);
        cardList.ResetCard(false);
        cardList.SetSize(CardListSize.SelectPanel);
        // 카드 리스트 활성화
        cardList.onClickItem = OnClickItem;
        cardList.SetEnableCards((item) =>
        {
            // A card is excluded from selection if it is in a formation, already a material in any
            // slot, the base card, or exploring.
            return (!UserData.Instance.IsCardInFormation(item.Key) &&
                   !upgradePanel.IsCardInMaterial(item.Key) &&
                         item.Key != CardUpgradePanel.BaseKey && !UserData.Instance.ExploreCards.Contains(item.Key));
        }); 
        // 정보창 버튼 설정 
        simpleCardInfo.onClickSelectBtn = OnClickSelectBtn;
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        yield return null;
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
        simpleCardInfo.onClickSelectBtn = null;
        simpleCardInfo.SetActive(false);
        // Clears the pick so a reopened panel starts with no card chosen.
        selectedItem = null;
    }

    void OnClickItem(PlayingCardItem item)
    {
        simpleCardInfo.InitDefault(item);
        simpleCardInfo.SetActive(true);
        // The callback is bound again on every click as well as in ShowPanel.
        simpleCardInfo.onClickSelectBtn = OnClickSelectBtn;
        selectedItem = item;
    }

    void OnClickSelectBtn()
    {
        MainMenuPanelManager.Instance.ChangePrevPanel();
        // Uses the card that OnClickItem stored in selectedItem.
        upgradePanel.SetMaterial(MaterialIndex, selectedItem);
        upgradePanel.UpdateInfo();
    }
}

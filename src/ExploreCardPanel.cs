/*
 * Card picker for starting an exploration. ShowPanel borrows the shared card list and card info
 * widgets from MainMenuPanelManager, filters which cards can be selected and hooks its callbacks.
 * Clicking a card shows its info and remembers it; the select button then passes the card key to
 * ExploreTimePanel and opens the explore time panel. HidePanel unhooks and hides both widgets so
 * other panels can reuse them.
 */
using System;
using UnityEngine;

public class ExploreCardPanel : BasePanel
{
    PlayingCardListUI cardList;
    SimpleCardInfoUI simpleCardInfo;

    public UILabel SelectTitleLabel;

    protected override void Start()
    {
        SelectTitleLabel.text = LanguageData.UIString(LanguageKey.Explore_CardSelect_Label);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.ExploreCard_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        cardList = MainMenuPanelManager.Instance.cardList;
        simpleCardInfo = MainMenuPanelManager.Instance.simpleCardInfo;

        cardList.SetActive(true);
        cardList.ResetCard(false);
        cardList.SetSize(CardListSize.SelectPanel);
        cardList.onClickItem = OnClickItem;
        // A card can be selected only if it is not already exploring and not in the formation. A
        // card whose data has nTag 3 is refused before canSelect is even returned.
        cardList.SetEnableCards((item) =>
        {
            bool canSelect = !UserData.Instance.ExploreCards.Contains(item.Key)
                && !UserData.Instance.IsCardInFormation(item.Key)
                && !UserData.Instance.ExploreCards.Contains(item.Key)
                ;

            if (item.CardData != null
                && item.CardData.nTag == 3)
            {
                return false;
            }

            return canSelect;
            
        });
        simpleCardInfo.onClickSelectBtn = OnClickSelectBtn;
    }

    public override void HidePanel()
    {
        base.HidePanel();
        
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
        
        cardList.onClickItem = null;
        cardList.Clear();
        cardList.SetActive(false);
        simpleCardInfo.onClickSelectBtn = null;
        simpleCardInfo.SetActive(false);

        selectedItem = null;
    }

    void OnClickItem(PlayingCardItem item)
    {
        simpleCardInfo.InitDefault(item);
        simpleCardInfo.SetActive(true);

        selectedItem = item;
    }

    private PlayingCardItem selectedItem = null;
    /// <summary>
    /// Relies on OnClickItem having set selectedItem first; HidePanel clears it again.
    /// </summary>
    void OnClickSelectBtn()
    {
        ExploreTimePanel.SetCard(selectedItem.Key);
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_EXPLORE_TIME);
    }

    /// <summary>
    /// Back first closes the card info view. Next it calls ShowSortPopup while the sort popup is
    /// open. If neither applies, it returns false so the default back handling runs.
    /// </summary>
    public override bool TapBackButton()
    {
        if (simpleCardInfo.isShow == true)
        {
            simpleCardInfo.OnClickBackBtn();
            return true;
        }

        if (cardList.isShow_Popup == true)
        {
            cardList.ShowSortPopup();
            return true;
        }

        return false;
    }
}

/*
 * Drives the hangar tab, which borrows the shared formation list from MainMenuPanelManager and
 * links to the card upgrade, evolve, sale, inventory, dictionary and deck panels. Start localizes
 * the button labels. ShowPanel positions, resets and subscribes to the shared list, then updates
 * the title, the inventory count and the upgrade notice marker. ShowPanelPostProcess queues a
 * tutorial hint pointing at a button, chosen by the current tutorial step. HidePanel unsubscribes
 * and hides the shared list, so ShowPanel must have run first because FormationList is only
 * assigned there.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HangarPanel : BasePanel, ITabPanel {
	/// <summary>
	/// Not owned by this panel; it is fetched from MainMenuPanelManager on each show and stays null
	/// until the first ShowPanel.
	/// </summary>
	private FormationListUI FormationList;
    public UILabel FormationBtnLabel;
    public UILabel UpgradeBtnLabel;
    public UILabel EvolveBtnLabel;
    public UILabel SaleBtnLabel;
    public UILabel InventoryBtnLabel;
    public UILabel DictionaryBtnLabel;
    public UILabel ExpandInventoryBtnLabel;
    public UILabel ItemInventoryBtnLabel;
    public UILabel SetDeckBtnLabel;

    public GameObject cardUpgradeBtn;
    public GameObject cardEvolveBtn;
    public GameObject formationBtn;
    public UILabel CardInvenCountLabel;
    public GameObject noticeUpgradeObj;

    #region Life Cycle

    protected override void Start() {

        FormationBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Formation_Btn);
        UpgradeBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Upgrade_Btn);
        EvolveBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Evolve_Btn);
        SaleBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Sale_Btn);
        InventoryBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Inventory_Btn);
        DictionaryBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Dictionary_Btn);
        ExpandInventoryBtnLabel.text = LanguageData.UIString(LanguageKey.Shop_ExpandInventory_Btn);
        ItemInventoryBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_ItemInventory_Btn);
        SetDeckBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_SetDeck_Btn);

	}

	public override void ShowPanel() {
		base.ShowPanel();

        FormationList = MainMenuPanelManager.Instance.formationList;
        FormationList.transform.parent.localPosition = new Vector3(0, 120, 0);
        FormationList.SetActive(true);
        FormationList.Reset();
		// Plain assignment replaces whatever handlers another panel left on the shared list.
		FormationList.onChangeFormation = new FormationListUI.OnChangeFormationDel(OnChangeFormation);
        FormationList.onClickItem = new FormationListUI.OnClickItemDel(OnClickFormationItem);
        

		// Runs the change handler once for the currently selected formation, the same path a later
		// formation change takes.
		OnChangeFormation(FormationList.formations[FormationList.SelectedFormation]);

		MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Hangar);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Hangar_Title_Label), string.Empty, false);

        int deckMax = UserData.Instance.CardMax;
        int invenCount = UserData.Instance.Cards.Count;
        // Example: 12 cards with a maximum of 10 shows "12 / 10" in red; 10 / 10 stays white.
        CardInvenCountLabel.text = string.Format("{0} / {1}", invenCount, deckMax);
        if(deckMax < invenCount) {
            CardInvenCountLabel.color = Color.red;
        } else {
            CardInvenCountLabel.color = Color.white;
        }

        // The notice appears at or above capacity (>=), while the count label turns red only when
        // strictly over. So 10 / 10 shows a white label with the notice on. The notice also
        // appears when TotalUpgrade is at most 1 and MissionId is at least 2.
        if(UserData.Instance.Cards.Count >= UserData.Instance.CardMax || (UserData.Instance.TotalUpgrade <= 1 && UserData.Instance.MissionId >= 2)) {
            noticeUpgradeObj.SetActive(true);
        } else {
            noticeUpgradeObj.SetActive(false);
        }

    }

	void OnClickFormationItem(int formationIndex, int cardIndex, PlayingCardItem item) {
		// Slots without card data do nothing when clicked.
		if(item.CardData != null) {
			// The card's key, data and exp are stored on CardInfoPanel first, then the panel is
			// switched.
			CardInfoPanel.UpdateInfo(item.Key, item.CardData, item.Exp);
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);
		}
	}

    public override IEnumerator ShowPanelPostProcess() {

        // The last argument is a callback that queues a second hint, a button click pointing at
        // the upgrade button with a 90-unit offset.
        if(TutorialUI.TutorialStep == 3) {
            // カード強化ボタンを指すように
            TutorialUI.Instance.AddTutorial(new TutorialData(
                TutorialType.ShowText,
                false,
                true,
                LanguageData.TutorialString(LanguageKey.Tutor_11_0),
                null,
                Vector3.zero,
                ()=>{
                    TutorialUI.Instance.AddTutorial(new TutorialData(
                        TutorialType.ClickBtn,
                        false,
                        true,
                        LanguageData.TutorialString(LanguageKey.Tutor_12_0),
                        cardUpgradeBtn,
                        new Vector3(0, 90, 0)
                        ));
                }));

        } else if(TutorialUI.TutorialStep == 4) {
            TutorialUI.Instance.AddTutorial(new TutorialData(
                TutorialType.ClickBtn,
                false,
                true,
                LanguageData.TutorialString(LanguageKey.Tutor_18_0),
                cardEvolveBtn,
                new Vector3(0, 90, 0)
                ));

        } else if(TutorialUI.TutorialStep == 10) {
            // Unlike steps 3 and 4, this hint passes false for the third flag.
            TutorialUI.Instance.AddTutorial(new TutorialData(
                TutorialType.ClickBtn,
                false,
                false,
                LanguageData.TutorialString(LanguageKey.Tutor_34_0),
                formationBtn,
                new Vector3(0, 80, 0)
                ));
        }

        // A single yield makes this a coroutine that finishes after one frame.
        yield return null;
    }

    public override void HidePanel() {
		base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);

		// Clearing the delegates stops the shared list from calling into this panel while another
		// panel is using it.
		FormationList.onChangeFormation = null;
        FormationList.onClickItem = null;

        FormationList.SetActive(false);
    }
	#endregion

	#region Button

    void OnChangeFormation(FormationUI formation) {
    }

    /// <summary>
    /// Each button handler only switches to the matching panel by name.
    /// </summary>
    public void OnClickedFormationFlightBtn() {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATIONFLIGHT);
    }

    public void OnClickedCardUpgradeBtn() {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_UPGRADE_SELECT);    
    }

    public void OnClickedCardEvolveBtn() {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_EVOLVE_SELECT);
    }

    public void OnClickedCardDictionaryBtn() {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_DICTIONARY);
    }

    public void OnClickedInventoryBtn() {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_INVENTORY);
    }

    public void OnClickedItemInventoryBtn() {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_ITEM_INVENTORY);
    }

    public void OnClickedCardSaleBtn() {
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_SALE);
    }

    public void OnClickedCardDeckBtn(){
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SET_DECK);
    }

    #endregion

}

/*
 * Lets the player pick one material card for a slot of the evolve panel. The static materialStar,
 * set by CardEvolvePanel through SetStar before switching here, decides which star rank is
 * eligible. ShowPanel borrows the shared card list and simple info UI from MainMenuPanelManager,
 * marks eligible cards and wires callbacks; HidePanel unwires and clears them. Clicking a card
 * shows its info, and the select button hands that card to CardEvolvePanel.SetMaterial and goes
 * back.
 */
using UnityEngine;

public class CardEvolveSelectMaterialPanel : BasePanel
{
    PlayingCardListUI cardList;
    SimpleCardInfoUI simpleCardInfo;
    public UILabel SelectTitleLabel;

    //하고있던 진화 정보를 동일하게 유지하기 위한 데이터(필요한 별 정보만 유지해주면 됨)
    private static int materialStar = 0;

    protected override void Start()
    {
        SelectTitleLabel.text = LanguageData.UIString(LanguageKey.Evolve_MaterialSelect_Title);
    }

    public static int MaterialStar
    {
        get { return materialStar; }
    }

    public static void SetStar(int star)
    {
        materialStar = star;
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        cardList = MainMenuPanelManager.Instance.cardList;
        simpleCardInfo = MainMenuPanelManager.Instance.simpleCardInfo;

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Evolve_Title_Label));
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        cardList.SetActive(true);
        cardList.ResetCard(false);
        cardList.SetSize(CardListSize.SelectPanel);
        cardList.onClickItem = OnClickItem;

        // Eligible only at the card's max level and at level 10 × (nStar + 1) or higher, with the
        // star rank the slot needs, and not in a formation, the base card, exploring or locked.
        // Example: a 2-star card needs level 30 or more and its max level.
        cardList.SetEnableCards(delegate (PlayingCardItem item)
        {
            bool enable = item.Level >= item.CardData.nMaxLevel &&
                item.Level >= 10 * (item.CardData.nStar + 1) &&
                MaterialStar == item.CardData.nStar &&
                UserData.Instance.IsCardInFormation(item.Key) == false &&
                item.Key != CardEvolvePanel.BaseKey &&
                UserData.Instance.ExploreCards.Contains(item.Key) == false &&
                UserData.Instance.IsLockedCard(item.Key) == false;

            return enable;
        });

        simpleCardInfo.onClickSelectBtn = this.OnClickSelectBtn;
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

        // Cleared so a later select cannot act on an item from a previous visit.
        selectedItem = null;
    }

    PlayingCardItem selectedItem = null;

    void OnClickItem(PlayingCardItem item)
    {
        simpleCardInfo.InitDefault(item);
        simpleCardInfo.SetActive(true);

        selectedItem = item;
    }

    void OnClickSelectBtn()
    {
        // The evolve panel is found in the scene; if none exists an error is logged and the player
        // stays here. selectedItem must have been set by an item click.
        CardEvolvePanel evolvePanel = FindObjectOfType<CardEvolvePanel>();
        if (evolvePanel == null)
        {
            DebugEx.LogError("null evolve panel");
            return;
        }

        evolvePanel.SetMaterial(MaterialStar, selectedItem);
        MainMenuPanelManager.Instance.ChangePrevPanel();
    }

    /// <summary>
    /// At tutorial step 5 a guided click is added on the selected item that runs the select action,
    /// so selectedItem must be set; the arrow is placed 5 right and 130 up from the tutorial
    /// object.
    /// </summary>
    void CheckTutorial()
    {
        if (TutorialUI.TutorialStep == 5)
        {
            TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false, LanguageData.TutorialString(LanguageKey.Tutor_19_0), selectedItem.gameObject,
                Vector3.zero, delegate ()
                {
                    OnClickSelectBtn();
                }));

            Vector3 vec = TutorialUI.Instance.Obj.transform.localPosition;
            TutorialUI.Instance.ArrowObj.transform.localPosition = new Vector3(vec.x + 5.0f, vec.y + 130f, vec.z);
            TutorialUI.Instance.ArrowObj.SetActive(true);
        }
    }
}

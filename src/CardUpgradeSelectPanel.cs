/*
 * Base-card picker for the upgrade. ShowPanel borrows the shared card list and info view from
 * MainMenuPanelManager and enables only cards with nTag 0 that are not exploring. Clicking a card
 * shows the upgrade-oriented info view, and the view's select callback is cleared. In tutorial
 * step 3 the filter narrows to three starter cards, and a two-step tutorial coroutine first clicks
 * that card and then points at the info view's basic upgrade button.
 */
using UnityEngine;
using System.Collections;

public class CardUpgradeSelectPanel : BasePanel
{
	private PlayingCardListUI cardList;		// 카드 리스트
	private SimpleCardInfoUI simpleCardInfo; 		// 카드 간략화 정보창
    private PlayingCardItem selectedItem;       // 선택된 카드 아이템

    public UILabel SelectTitleLabel;

    protected override void Start()
    {
        SelectTitleLabel.text = LanguageData.UIString(LanguageKey.Upgrade_BaseSelect_Label);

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
        simpleCardInfo = MainMenuPanelManager.Instance.simpleCardInfo;
        cardList.SetActive(true);
        cardList.ResetCard(false);
        cardList.SetSize(CardListSize.SelectPanel);
        // 카드 리스트 활성화
        cardList.onClickItem = OnClickItem;
        cardList.SetEnableCards((item)=>{
            // By default, every card that is not exploring is enabled.
            bool isEnable = !UserData.Instance.ExploreCards.Contains(item.Key);

            if (TutorialUI.TutorialStep == 3)
            {
                // In step 3 only cards matching one of the three starter indices in
                // GameData.globals are enabled. selectedItem ends as the last matching card the
                // filter visits.
                isEnable = (item.CardData != null && (item.CardData.nIdx == GameData.globals.FireBeginCardInfoIdx || item.CardData.nIdx == GameData.globals.WaterBeginCardInfoIdx || item.CardData.nIdx == GameData.globals.TreeBeginCardInfoIdx)) ? true : false;
                if (isEnable)
                {
                    selectedItem = item;
                }
            }
            // A card needs data with nTag 0 to be enabled, so cards without data are always
            // disabled.
            if (item.CardData != null && item.CardData.nTag == 0) {
                return isEnable;
            }
            else {
                return false;
            }            
        });
        // 정보창 버튼 설정 
        simpleCardInfo.onClickSelectBtn = null;
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        CheckTutorial();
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
        simpleCardInfo.SetActive(false);
        selectedItem = null;
    }

    void OnClickItem(PlayingCardItem item)
    {
        simpleCardInfo.InitUpgrade(item);
        simpleCardInfo.SetActive(true);
        selectedItem = item;
    }

    void CheckTutorial()
    {
        if (TutorialUI.TutorialStep == 3)
        {
            StartCoroutine(Tutorial_Upgrade());
        }
    }

    IEnumerator Tutorial_Upgrade()
    {
        // Stops the tutorial flow if no tutorial UI exists.
        if(TutorialUI.Instance == null ){
            DebugEx.LogError("Critical Error: TutorialUI.Instance is null.");
            yield break;
        }
            
        // The first step targets the card chosen by the filter, and its action calls that card's
        // own click handler.
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false,
        LanguageData.TutorialString(LanguageKey.Tutor_12_1), selectedItem.gameObject, new Vector3(0, 130, 0),
           () => { selectedItem.OnClickCard(); }, null, false));

        // Waits until the first step finishes before the second is registered.
        while (TutorialUI.TutorialNow())
        {
            yield return null;
        }

        // The target is found by the child path UpgradeObj/BasicUpgrade under the info view.
        // Renaming those children makes FindChild return null, which throws on .gameObject.
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, false,
        LanguageData.UIString(LanguageKey.Tutorial_New_7), simpleCardInfo.gameObject.transform.FindChild("UpgradeObj").gameObject.transform.FindChild("BasicUpgrade").gameObject, new Vector3(0, 130, 0),
           () => { simpleCardInfo.OnClickBasicUpgradeBtn(); }, null, false));

        yield return null;
    }
}

/*
 * Panel for entering a recommending friend. Start fills the description and button labels from
 * LanguageData, and showing or hiding the panel toggles the shared title bar, which carries this
 * panel's title.
 */
using UnityEngine;

public class RecommendFriendPanel : BasePanel
{
    public UILabel DescLabel;
    public UILabel Desc2Label;
    public UILabel BtnLabel;
    public UILabel InputLabel;
    
    protected override void Start()
    {
        DescLabel.text = LanguageData.UIString(LanguageKey.RecommendFriend_Desc_Label);
        Desc2Label.text = LanguageData.UIString(LanguageKey.RecommendFriend_Desc2_Label);
        BtnLabel.text = LanguageData.UIString(LanguageKey.RecommendFriend_OK_Btn);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.RecommentFriend_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
    }

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

}

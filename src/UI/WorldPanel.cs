// The game's world (settings) panel: it holds the other-games, language and sound popups and opens them.
using UnityEngine;

public class WorldPanel : BasePanel
{
	public AdOtherGamePopup adOtherGamePopup;
	public LanguageSelectPopup languageSelectPopup;
	public VolumeSettingPopup volumeSettingPopup;

	public override void ShowPanel()
	{
		base.ShowPanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	public void OnClickOtherGameBtn()
	{
		adOtherGamePopup.ShowPopup();
	}

	public void OnClickLanguageBtn()
	{
		languageSelectPopup.ShowPopup();
	}

	public void OnClickVolumeBtn()
	{
		volumeSettingPopup.ShowPopup();
	}

	// The hard dungeons' list (HardDungeonList), whose back returns here.
	public void OnClickHardDungeonBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_HARDDUNGEON_LIST);
	}

	// The Etc panel (EtcPanel: help, serial, rank, inventory, invite).
	public void OnClickEtcBtn()
	{
		MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_ETC);
	}
}

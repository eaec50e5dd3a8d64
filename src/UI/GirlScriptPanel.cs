// Stand-in for the game's girl story panel: the scenario set by SetScenario, one script line of the girl per tap;
// after the last line it goes back.
using UnityEngine;

public class GirlScriptPanel : BasePanel
{
	public UILabel NameLabel;
	public UILabel ScriptLabel;

	static int girlIdx = -1;
	static GirlEventInfozData eventData;
	int line;

	public static void SetScenario(int girl, GirlEventInfozData data)
	{
		girlIdx = girl;
		eventData = data;
	}

	public override void ShowPanel()
	{
		base.ShowPanel();
		NameLabel.text = LanguageData.GirlName(girlIdx);
		// The event's index is where its lines start in the girl's script table.
		line = eventData.nIdx;
		ShowLine();
	}

	public void OnClickScreen()
	{
		line++;
		ShowLine();
	}

	void ShowLine()
	{
		string text = LanguageData.GirlScriptString(girlIdx, line);
		if (string.IsNullOrEmpty(text))
		{
			MainMenuPanelManager.Instance.ChangePrevPanel();
			return;
		}
		ScriptLabel.text = text;
	}
}

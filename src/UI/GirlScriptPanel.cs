// The game's girl story panel: the scenario set by SetScenario, one script line of the girl per tap;
// after the last line the scenario is recorded on the server (MSGCM_Update_Girl) and the panel goes back.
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
			Finish();
			return;
		}
		ScriptLabel.text = text;
	}

	// The scenario seen is recorded in the girl's record ("nIdx{n}", as UserData.GirlScenarioData looks it up) and
	// sent whole with MSGCM_Update_Girl (type 0: event); once the server accepts it the record is the player's and
	// the panel goes back.
	void Finish()
	{
		_Girl girl;
		if (!UserData.Instance.Girls.TryGetValue(girlIdx, out girl))
			girl = new _Girl { nGirlIdx = girlIdx };
		string key = string.Format("nIdx{0}", eventData.nIdx);
		_GirlEvent seen;
		if (!girl.GirlEvent.TryGetValue(key, out seen))
			girl.GirlEvent[key] = seen = new _GirlEvent { nEventIdx = eventData.nIdx };
		seen.nCount++;
		girl.nLastEventIdx = eventData.nIdx;

		LoadingSpinner.Instance.Show();
		NetworkManager.UpdateGirl(0, girlIdx, 0, false, girl, delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();
			MSGSM_Update_Girl msg = p as MSGSM_Update_Girl;
			if (msg == null || !msg.MSGHeader.bResult)
				return;
			UserData.Instance.Girls[girlIdx] = girl;
			MainMenuPanelManager.Instance.ChangePrevPanel();
		});
	}
}

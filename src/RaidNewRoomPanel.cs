/*
 * Lists the raids that can be started as a new room. ShowPanel sets the title and empties the drag
 * panel. ShowPanelPostProcess then shows a spinner and requests the raid info list; its callback
 * keeps only raids whose window contains the server-adjusted time, sorts them and fills the drag
 * panel. The coroutine yields once and does not wait for the response, so the list fills whenever
 * the callback runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RaidNewRoomPanel : BasePanel
{
	public CustomDraggablePanel dragPanel;
    public UILabel ListTitleLabel;

	private List<_RaidInfo> RaidInfoList = new List<_RaidInfo>();

	protected override void Start()
	{
		ListTitleLabel.text = LanguageData.UIString(LanguageKey.RaidNewRoom_ListTitle_Label);
	}
	
	public override IEnumerator ShowPanelPostProcess()
	{
		LoadingSpinner.Instance.Show();

		RaidInfoList.Clear();

		NetworkManager.RaidInfoList(delegate(Protocol p)
		{
			LoadingSpinner.Instance.Hide();
			
			MSGSM_Raid_Info_List resInfoList = p as MSGSM_Raid_Info_List;
			if (resInfoList == null || resInfoList.MSGHeader.bResult == false)
			{
				return;
			}

			foreach (_RaidInfo raidInfo in resInfoList.m_Data.RaidInfo.Values)
			{
				if (IsAvailableTime(raidInfo))
					RaidInfoList.Add(raidInfo);
			}

            RaidInfoList.Sort((a, b) =>
            {
                RaidInfozData raidA = GameData.raids.GetRaid(a.nRaidInfoIdx);
                RaidInfozData raidB = GameData.raids.GetRaid(b.nRaidInfoIdx);
                // Each key is the raid index minus 9999 times its tag, so higher tags sort first
                // and equal tags sort by index. For index 5 with tag 1 against index 3 with tag 0,
                // the keys are -9994 and 3, so the first raid comes first.
                return a.nRaidInfoIdx - 9999 * raidA.nTag - (b.nRaidInfoIdx - 9999 * raidB.nTag);
            });
			
			dragPanel.Init(RaidInfoList.Count, delegate(UIListItem item, int index)
			{
				RaidRoomItem raidRoomItem = item.Target.GetComponent<RaidRoomItem>();
                raidRoomItem.UpdateInfoNewRoom(GameData.raids.GetRaid(RaidInfoList[index].nRaidInfoIdx));
			});
			
			dragPanel.ResetPosition();
		});
		
		yield return null;
	}

	// 운영체제에서 인식하는 지역시간 보정 엄수
	private bool IsAvailableTime(_RaidInfo raidInfo)
	{
		try
		{
			System.DateTime dtStart = new System.DateTime(raidInfo.nStart_Year, raidInfo.nStart_Month, raidInfo.nStart_Day, raidInfo.nStart_Hour, raidInfo.nStart_Minute, raidInfo.nStart_Second);
			System.DateTime dtEnd = new System.DateTime(raidInfo.nEnd_Year, raidInfo.nEnd_Month, raidInfo.nEnd_Day, raidInfo.nEnd_Hour, raidInfo.nEnd_Minute, raidInfo.nEnd_Second);
			// The current time is local time plus the server offset. A raid passes only when this
			// time lies strictly between start and end, so the exact start or end second excludes
			// it.
			System.DateTime dtClient = System.DateTime.Now + NetworkManager.ServerTimeOffset;

			if (dtStart < dtClient && dtClient < dtEnd)
				return true;

			return false;
		}
		catch (System.ArgumentOutOfRangeException e)
		{
			// A stored field that is out of range for DateTime, such as a month of 0, throws when
			// the date is built; the raid is then logged and left out.
			DebugEx.LogError("Raid Time Error : " + e.ToString());
			return false;
		}
	}
	
	public override void ShowPanel()
	{
		base.ShowPanel();
		
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.RaidNewRoom_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		ResetDragPanel();
	}
	
	public override void HidePanel()
	{
		base.HidePanel();
		MainMenuPanelManager.Instance.CommonTitle.Show(false);
	}

	private void ResetDragPanel()
	{
		dragPanel.Init(0, delegate(UIListItem item, int index) { });
		dragPanel.ResetPosition();
	}
}

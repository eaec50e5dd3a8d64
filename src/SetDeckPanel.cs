/*
 * Lists set-deck skills in a scrolling panel. On Start it sorts the skills and binds each list row
 * to a SetDeckItem. Hiding the panel empties the list and hides the shared title.
 */
using UnityEngine;

public class SetDeckPanel : BasePanel
{
	#region - Variables -

	public CustomDraggablePanel dragPanel = null;
	public int nDragEnableCount = 4;

	#endregion


	#region - MonoBehaviour if any -

	protected override void Start()
	{
		Reset();
	}

	#endregion


	private void Reset()
	{
		GameData.setDeckGameData.Sorting_SetDeckSkill();

		// Dragging is enabled only when there are more entries than nDragEnableCount. With the
		// default 4, four entries stay fixed and five can scroll.
		dragPanel.enabled = (GameData.setDeckGameData.Size <= nDragEnableCount) ? false : true;

		dragPanel.Init(GameData.setDeckGameData.NumSetDeckItem, delegate(UIListItem item, int idx) {
			SetDeckItem setDeckItem = item.Target.GetComponent<SetDeckItem>();
			// Rows are zero-based, but the lookup is given idx + 1, so row 0 requests entry 1.
			setDeckItem.UpdateInfo(GameData.setDeckGameData.GetSortedSetDeckSkill(idx + 1));
			
			UIDragScrollView uIDragScrollView = setDeckItem.GetComponent<UIDragScrollView>();
			if (uIDragScrollView == null)
			{
				uIDragScrollView = setDeckItem.gameObject.AddComponent<UIDragScrollView>();
			}
			uIDragScrollView.scrollView = dragPanel;
		});
		
		dragPanel.ResetPosition();
	}
	
	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle( LanguageData.UIString( LanguageKey.HangarSetDeck_Title_Label ), string.Empty, true );
		MainMenuPanelManager.Instance.CommonTitle.Show( true );
	}

	public override void HidePanel()
	{		
		base.HidePanel();

		MainMenuPanelManager.Instance.CommonTitle.Show( false );

		// Re-initialising with a zero count and an empty callback clears the rows.
		dragPanel.Init(0, delegate(UIListItem item, int index)
		{			
		});
		dragPanel.ResetPosition();
	}
}

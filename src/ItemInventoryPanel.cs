/*
 * Shows the user's items in a scrolling list while the panel is open. Each row gets SetUserItems
 * as its use callback, so using an item rebuilds the whole list from UserData.
 */
using UnityEngine;

public class ItemInventoryPanel : BasePanel {
	public CustomDraggablePanel dragPanel;
	
	public void SetUserItems()
	{
		dragPanel.Init(UserData.Instance.Items.Count, delegate(UIListItem item, int index) 
		{
			UserItem userItem = item.Target.GetComponent<UserItem>();
			userItem.Init(UserData.Instance.Items[index]);
			userItem.OnUseItem = SetUserItems;
		});
		
		dragPanel.ResetPosition();

	}
	
	public override void ShowPanel ()
	{
		base.ShowPanel ();
		
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.ItemInventory_Title_Label), string.Empty, true);
		MainMenuPanelManager.Instance.CommonTitle.Show(true);
		
		SetUserItems();
	}
	
	public override void HidePanel ()
	{
		base.HidePanel ();

		MainMenuPanelManager.Instance.CommonTitle.Show(false);

		// Re-initialising with zero rows empties the list when the panel hides.
		dragPanel.Init(0, delegate(UIListItem item, int index) 
			{

			});
		
		dragPanel.ResetPosition();
	}
}

// The game's scrolled list (an NGUI UIScrollView): Init makes one row per item from TemplatePrefab,
// lays the rows out under the panel and calls the callback with (row, index) to fill each.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CustomDraggablePanel : UIScrollView
{
	public GameObject TemplatePrefab;
	public float ItemSpacing = 120f;
	public bool Horizontal = false;

	List<UIListItem> list = new List<UIListItem>();
	public List<UIListItem> List { get { return list; } }

	public void Init(int count, Action<UIListItem, int> onItem)
	{
		RemoveAll();
		if (TemplatePrefab == null)
			return;
		// A template kept under the panel stays hidden; only its copies are rows.
		if (TemplatePrefab.transform.parent == transform)
			TemplatePrefab.SetActive(false);

		for (int i = 0; i < count; i++)
		{
			GameObject row = Instantiate(TemplatePrefab);
			row.transform.parent = transform;
			row.transform.localScale = Vector3.one;
			row.name = i.ToString("000");
			row.transform.localPosition = Horizontal ? new Vector3(ItemSpacing * i, 0f, 0f) : new Vector3(0f, -ItemSpacing * i, 0f);
			row.SetActive(true);

			// Each row passes its drags on to this panel, as the rows of an NGUI scroll view do.
			UIDragScrollView drag = row.GetComponent<UIDragScrollView>();
			if (drag == null)
				drag = row.AddComponent<UIDragScrollView>();
			drag.scrollView = this;

			UIListItem item = new UIListItem(row);
			list.Add(item);
			if (onItem != null)
				onItem(item, i);
		}
	}

	public void RemoveAll()
	{
		foreach (UIListItem item in list)
		{
			if (item.Target != null)
			{
				item.Target.SetActive(false);
				Destroy(item.Target);
			}
		}
		list.Clear();
	}
}

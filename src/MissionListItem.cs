/*
 * A selectable row in a mission list. Clicking an unselected row tints it white and reports its
 * index to the OnChange handler, along with a callback that deselects it again.
 */
using UnityEngine;
using System;

public class MissionListItem : MonoBehaviour {
    public UILabel missionNameLabel;
    public delegate void OnChangeListItem(int _idx, OnSelectedCallback _isUnSelectedCallback);
    public delegate void OnSelectedCallback();
    public OnChangeListItem OnChange;
    public UISprite btnSprite;

    bool isSelected = false;
    bool isInActive = false;

    int prevIndex = -1;

    public bool IsSelected {
        get { return isSelected; }
        set {
            isSelected = value;
            Color c = Color.gray;
            if (isSelected) {
                c = Color.white;
            }
            btnSprite.color = c;
        }
    }

    public bool IsInActive {
        get { return isInActive; }
        set { isInActive = value; }
    }
    
    public int Index { get; private set; }


    public void Init(int _idx) {
        // Re-initializing with the same index is skipped, which keeps the current selection. The
        // name 99999 minus the index makes higher indexes sort first by name; index 3 becomes
        // 99996.
        if (prevIndex == _idx) return;
        prevIndex = _idx;

       this.Index = _idx;

        gameObject.name = (99999 - _idx).ToString();

       string _name = string.Format("미션 {0}", _idx);
        missionNameLabel.text = _name;             

        IsSelected = false;
    }

    public void OnClickListItem() {
        if (IsSelected)
            return;
        
        // Without a handler the click is ignored and the row stays unselected.
        if (OnChange != null) {
            this.IsSelected = true;
            OnChange.Invoke(Index, SetUnselected);
        }
    }

    public void SetUnselected() {
        this.IsSelected = false;
    }
}

/*
 * Runs a popup in which the player picks a display title from a recycled list, with TitleItem as
 * each row. Show plays the opening animation and then builds the list: a 0 entry first, then each
 * positive title the user owns. A click moves the highlight and records the chosen id, and Confirm
 * sends it to the server only when it differs from the current title.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleItem : cUIScrollListBase
{
    public UILabel TitleLabel;
    public UILabel DescLabel;

    public GameObject selectObj;

    public int TitleIdx { get; private set; }

    /// <summary>
    /// Set by TitlePopup's binder to OnClickTitleItem; OnClicked passes this row to it when one is
    /// assigned.
    /// </summary>
    public delegate void OnClickDel(TitleItem item);
    public OnClickDel onClickDel;

    public void Init(int titleInfoIdx)
    {
        TitleIdx = titleInfoIdx;

        TitleLabel.text = LanguageData.PlayerTitle(titleInfoIdx);
        DescLabel.text = LanguageData.PlayerTitleDesc(titleInfoIdx);
    }

    public void SetSelect(bool select)
    {
        selectObj.SetActive(select);
    }

    public void OnClicked()
    {
        if(onClickDel != null)
        {
            onClickDel.Invoke(this);
        }
    }
}

public class TitlePopup : MonoBehaviour
{
    public UILabel titleLabel;

    public UILabel CancelBtnLabel;
    public UILabel OKBtnLabel;

    public AudioClip PopupShowClip;

    public CustomDraggablePanel dragPanel;

    private static readonly Vector3 panelPosition = new Vector3(0f, 134f, 0f);

    /// <summary>
    /// Title ids in row order; 0 always comes first and stands for the no-title row, which Confirm
    /// sends as -1.
    /// </summary>
    private List<int> titles = new List<int>();

    private TitleItem selectedItem = null;
    /// <summary>
    /// Id of the highlighted title, kept apart from selectedItem because rows are recycled and
    /// rebound.
    /// </summary>
    private int selectedTitleIdx = 0;

    private static readonly int TutoTitleIdx = 2;
    public TitleItem tutoItem = null;

    /// <summary>
    /// Stops Show from starting a second opening while the popup is shown; Hide clears it.
    /// </summary>
    public bool isShow = false;

    void Start()
    {
        SetLabel();

        // Registration uses a fixed key, so only one instance registers SetLabel; OnDestroy
        // removes the key.
        if (!GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("TitlePopup"))
        {
            GlobalVariables.Instance.LabelUpdateDelegate.Add("TitlePopup", new GlobalVariables.voidDelNoArg(SetLabel));
        }

        isShow = false;
    }

    void OnDestroy()
    {
        GlobalVariables.Instance.LabelUpdateDelegate.Remove("TitlePopup");
    }

    private void SetLabel()
    {
        titleLabel.SetFont();
        OKBtnLabel.SetFont();
        CancelBtnLabel.SetFont();

        titleLabel.text = LanguageData.UIString(LanguageKey.TitlePopup_Title_Label);
        OKBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
        CancelBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Cancel_Btn);
    }

    private void Init()
    {
        dragPanel.transform.localPosition = panelPosition;
        titles.Clear();
        titles.Add(0);
        for (int i = 0; i < UserData.Instance.PlayerTitles.Count; ++i)
        {
            // Ids of 0 or less are dropped, so the leading 0 appears only once.
            if (UserData.Instance.PlayerTitles[i] <= 0)
            {
                continue;
            }

            titles.Add(UserData.Instance.PlayerTitles[i]);
        }

        selectedItem = null;
        
        // Rows are bound lazily and recycled. selectedItem is set only when the row of the selected
        // title is bound, so it may be null until that row is filled.
        dragPanel.Init(titles.Count, (item, idx) =>
        {
            TitleItem titleItem = item.Target.GetComponent<TitleItem>();
            if(titles[idx] == TutoTitleIdx)
            {
                tutoItem = titleItem;
            }
            titleItem.Init(titles[idx]);
            if (selectedTitleIdx == titles[idx])
            {
                titleItem.SetSelect(true);
                selectedItem = titleItem;
            }
            else
            {
                titleItem.SetSelect(false);
                // A recycled row that held the selection now shows another title, so the reference
                // to it is dropped.
                if (selectedItem == titleItem)
                    selectedItem = null;
            }

            titleItem.onClickDel = OnClickTitleItem;
        });
    }

    /// <summary>
    /// Clears the highlight of the previous row, if it is bound, before highlighting the clicked
    /// one.
    /// </summary>
    private void OnClickTitleItem(TitleItem item)
    {
        if(selectedItem != null)
        {
            selectedItem.SetSelect(false);
        }
        
        selectedItem = item;
        selectedTitleIdx = item.TitleIdx;
        selectedItem.SetSelect(true);
    }

    public void Show()
    {
        if (isShow == true)
            return;

        isShow = true;
        selectedTitleIdx = UserData.Instance.PlayerTitleIdx;

        StartCoroutine(ShowEnumerator());
    }

    private IEnumerator ShowEnumerator()
    {
        ActiveAnimation animation = ActiveAnimation.Play(GetComponent<Animation>(), AnimationOrTween.Direction.Forward);

        AudioManager.Instance.playSoundEffect(PopupShowClip, 1f);

        // The list is built only once the opening animation has stopped.
        while (animation.isPlaying)
        {
            yield return null;
        }

        Init();
    }

    public void Hide()
    {
        // Re-initing with zero rows empties the list before the closing animation plays.
        dragPanel.Init(0, (item, idx) =>
        {
        });
        ActiveAnimation.Play(GetComponent<Animation>(), AnimationOrTween.Direction.Reverse);
        isShow = false;
    }
    

    public void OnClickConfirmBtn()
    {
        // For example, picking the 0 row while title 3 is active sends -1; the popup hides in the
        // reply callback whatever the reply says.
        if (selectedTitleIdx != UserData.Instance.PlayerTitleIdx)
        {
            LoadingSpinner.Instance.Show();

            int idx = selectedTitleIdx;
            if (idx == 0)
                idx = -1;

            NetworkManager.SetPlayerTitle(idx, (p) =>
            {
                LoadingSpinner.Instance.Hide();
                Hide();
            });
        }
        else
        {
            Hide();
        }
    }

    public void OnClickCancelBtn()
    {
        Hide();
    }
}

/*
 * Lists other apps from the AdCrossShock ad list in a scrolling popup. Opening requests the list
 * and waits while WaitResponse is set. It then initializes the panel so each row copies its icon,
 * name, description, index and app key from the matching ad entry. A row's install button sends a
 * click for its app key and keeps the spinner up until the response arrives.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AdOtherGameItem : cUIScrollListBase {
    public UITexture textureIcon;
    public UILabel labelName;
    public UILabel labelDesc;
    public UIButton btnInstall;
    public UISprite spriteBtnIcon;
    public UILabel labelBtnValue;

    [HideInInspector]
    public int idx;
    [HideInInspector]
    public string appKey;

    /// <summary>
    /// Retries each frame while the icon is empty, so a texture that becomes available after the
    /// row was filled is still picked up.
    /// </summary>
    void Update() {
        if (textureIcon.mainTexture == null) {
            if (idx >= 0 && idx < AdCrossShock.Instance.adList.Count) {
                textureIcon.mainTexture = AdCrossShock.Instance.adList[idx].Texture;
            }
        }
    }

    public void OnClickInstall() {
        DebugEx.Log("OnClickInstall");
        if (idx < 0 || idx >= AdCrossShock.Instance.adList.Count) {
            DebugEx.Log("Invalid AdItem index.");
            return;
        }

        StartCoroutine(InstallEnumerator());
    }

    /// <summary>
    /// The spinner stays up for as long as WaitResponse remains set after the click request.
    /// </summary>
    IEnumerator InstallEnumerator() {
        LoadingSpinner.Instance.Show();
        AdCrossShock.Instance.Get_Click(appKey);
        while (AdCrossShock.Instance.WaitResponse) {
            yield return new WaitForEndOfFrame();
        }
        LoadingSpinner.Instance.Hide();
        yield return null;
    }
}

public class AdOtherGamePopup : MonoBehaviour {
    public UILabel TitleLabel;
    public UILabel CloseBtnLabel;

    public GameObject AnimObj;
    private AdOtherGameItem itemOtherGame;

    public CustomDraggablePanel dragPanel;

    public UILabel labelNoListInfo;

    public bool IsShow { get; private set; }

    void Start() {
        TitleLabel.text = LanguageData.UIString(LanguageKey.FreeCharge_Title);
        CloseBtnLabel.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);

        AnimObj.SetActive(false);
        IsShow = false;
    }

    public void ShowPopup() {
        // Cleared before the IsShow check, so calling this on an open popup still erases the
        // empty-list message.
        labelNoListInfo.text = string.Empty;

        if (IsShow)
            return;

        StartCoroutine(ShowEnumerator());
        IsShow = true;

        StartCoroutine(BuildGameList());
    }

    public void HidePopup() {
        if (!IsShow)
            return;

        StartCoroutine(HideEnumerator());
        IsShow = false;
    }

    void Update() {

    }

    IEnumerator ShowEnumerator() {
        AnimObj.SetActive(true);

        yield return null;
    }

    /// <summary>
    /// Closing only deactivates the object; unlike opening, it starts no list request.
    /// </summary>
    IEnumerator HideEnumerator() {
        AnimObj.SetActive(false);
        yield return null;
    }

    IEnumerator BuildGameList() {
        LoadingSpinner.Instance.Show();
        AdCrossShock.Instance.Get_GetList();
        while (AdCrossShock.Instance.WaitResponse) {
            yield return new WaitForEndOfFrame();
        }

        // An empty list shows a message, but the panel is still initialized, with zero rows.
        if (AdCrossShock.Instance.adList.Count < 1) {
            labelNoListInfo.text = LanguageData.UIString(LanguageKey.Error_No_App_List);
        }

        dragPanel.Init(AdCrossShock.Instance.adList.Count, delegate(UIListItem item, int idx) {
            var itemGame = item.Target.GetComponent<AdOtherGameItem>();
            itemGame.textureIcon.mainTexture = AdCrossShock.Instance.adList[idx].Texture;
            itemGame.labelName.text = AdCrossShock.Instance.adList[idx].Name;
            itemGame.labelDesc.text = AdCrossShock.Instance.adList[idx].Introduce;
            itemGame.idx = idx;
            itemGame.appKey = AdCrossShock.Instance.adList[idx].AppKey;
            itemGame.spriteBtnIcon.spriteName = "ms_item_ghem50000";
            // Every row shows the same reward value, taken from ad reward entry 0.
            itemGame.labelBtnValue.text = GameData.AdRewards.GetAdReward(0).nEventValue.ToString();
        });

        LoadingSpinner.Instance.Hide();
        yield return null;
    }

    void OnClickedCloseBtn() {
        HidePopup();
    }
}

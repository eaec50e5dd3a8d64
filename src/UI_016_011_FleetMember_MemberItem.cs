/*
 * Draws one fleet member row in a scrollable list and handles its single action button. In Awake
 * it fills its private NGUI widget fields by reflection, pairing each field with a child object
 * whose name contains the type-name prefix and shares the second underscore-separated token with
 * the field name. SetData stores the member info and the isMaster flag, then redraws the labels,
 * the button's enabled state and the sprites; Start redraws once more from whatever data is held.
 * Clicking the button either answers a pending join request over the network and returns to the
 * fleet main panel, or passes the member to the parent fleet member panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class UI_016_011_FleetMember_MemberItem : cUIScrollListBase
{
    /// <summary>
    /// Last '_'-separated token of the runtime type name, set in Awake; a child object takes part
    /// in binding only if its name contains this text.
    /// </summary>
    string prefix;

    private Hashtable hash = new Hashtable();
    /// <summary>
    /// Per-widget-type lists of this class's fields, filled by Initialize_FieldsInfo and matched
    /// against the objList_ lists below; both lists of a type are cleared after binding when their
    /// counts agree.
    /// </summary>
    private List<System.Reflection.FieldInfo> valList_Label = new List<System.Reflection.FieldInfo>();
    private List<System.Reflection.FieldInfo> valList_Button = new List<System.Reflection.FieldInfo>();
    private List<System.Reflection.FieldInfo> valList_Sprite = new List<System.Reflection.FieldInfo>();
    private List<System.Reflection.FieldInfo> valList_Texture = new List<System.Reflection.FieldInfo>();
    private List<System.Reflection.FieldInfo> valList_Toggle = new List<System.Reflection.FieldInfo>();
    private List<System.Reflection.FieldInfo> valList_DragPanel = new List<System.Reflection.FieldInfo>();
    private List<System.Reflection.FieldInfo> valList_Input = new List<System.Reflection.FieldInfo>();

    /// <summary>
    /// Child transforms whose names contain the matching Suffix text; one child can land in several
    /// lists because each suffix is tested on its own, not in an else-if chain.
    /// </summary>
    private List<Transform> objList_Label = new List<Transform>();
    private List<Transform> objList_Button = new List<Transform>();
    private List<Transform> objList_Sprite = new List<Transform>();
    private List<Transform> objList_Texture = new List<Transform>();
    private List<Transform> objList_Toggle = new List<Transform>();
    private List<Transform> objList_DragPanel = new List<Transform>();
    private List<Transform> objList_Input = new List<Transform>();

    //  Child
    private UILabel lbl_Name;
    private UILabel lbl_Rank;
    private UILabel lbl_RecentConnet;
    private UILabel lbl_ManageBtn;
    private UIButton btn_Manage;
    private UISprite spr_Manage;
    private UISprite spr_Medal;

    /// <summary>
    /// Starts as an empty instance so Start can draw a row before SetData supplies real member
    /// data.
    /// </summary>
    private _FleetPCInfo _info = new _FleetPCInfo();
    /// <summary>
    /// Set from SetData's isMaster; together with whether _info is the local player's own entry, it
    /// decides whether the manage button is enabled and how its sprite is tinted.
    /// </summary>
    private bool bIsMaster = false;

    void Awake()
    {
        // Example: UI_016_011_FleetMember_MemberItem splits into five tokens, and the last one,
        // MemberItem, becomes prefix. GetType returns the runtime type, so a subclass would use
        // the last token of its own name.
        string[] arr = GetType().ToString().Split('_');
        prefix = arr[arr.Length - 1];

        // Binding runs in Awake so the widget fields are set before SetData or Start touch them.
        Initialize();
    }

    void Start()
    {
        // Draws from the held _info; if SetData already ran, this redraws the same data.
        SettingData();
    }

    #region Init
    private void Initialize()
    {
        // Reflection and the child scan must run before the binders, which walk these lists;
        // Initialize_CheckList comes last because it clears the lists the binders use.
        Initialize_FieldsInfo();

        Initialize_ObjectsInfo();

        Initialize_Label();
        Initialize_Button();
        Initialize_Sprite();
        Initialize_Texture();
        Initialize_Toggle();
        Initialize_Input();
        Initialize_DragPanel();

        Initialize_CheckList();
    }

    private void Initialize_FieldsInfo()
    {
        // Public and private instance fields are both read, so the private widget fields declared
        // above are found. Field types are compared exactly, so a field typed as a subclass of a
        // widget type is not collected.
        System.Reflection.FieldInfo[] objs = GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
        foreach (System.Reflection.FieldInfo obj in objs)
        {
            if (obj.FieldType == typeof(UILabel))
            {
                valList_Label.Add(obj);
            }
            else if (obj.FieldType == typeof(UIButton))
            {
                valList_Button.Add(obj);
            }
            else if (obj.FieldType == typeof(UISprite))
            {
                valList_Sprite.Add(obj);
            }
            else if (obj.FieldType == typeof(UITexture))
            {
                valList_Texture.Add(obj);
            }
            else if (obj.FieldType == typeof(UIToggle))
            {
                valList_Toggle.Add(obj);
            }
            else if (obj.FieldType == typeof(UIInput))
            {
                valList_Input.Add(obj);
            }
            else if (obj.FieldType == typeof(CustomDraggablePanel))
            {
                valList_DragPanel.Add(obj);
            }
        }
    }

    private void Initialize_ObjectsInfo()
    {
        // With no argument, GetComponentsInChildren returns this object's own transform as well as
        // the active children only.
        Transform[] objs = GetComponentsInChildren<Transform>();
        foreach (Transform obj in objs)
        {
            if (obj.name.Contains(Suffix.Label))
            {
                objList_Label.Add(obj);
            }
            if (obj.name.Contains(Suffix.Button))
            {
                objList_Button.Add(obj);
            }
            if (obj.name.Contains(Suffix.Sprite))
            {
                objList_Sprite.Add(obj);
            }
            if (obj.name.Contains(Suffix.Texture))
            {
                objList_Texture.Add(obj);
            }
            if (obj.name.Contains(Suffix.Toggle))
            {
                objList_Toggle.Add(obj);
            }
            if (obj.name.Contains(Suffix.Input))
            {
                objList_Input.Add(obj);
            }
            if (obj.name.Contains(Suffix.DragPanel))
            {
                objList_DragPanel.Add(obj);
            }
        }
    }

    private void Initialize_CheckList()
    {
        // Equal counts just mean the lists are no longer needed, so both are dropped; a mismatch
        // is only logged, and both lists are kept. Only counts are compared, not which field
        // received which object.
        if (valList_Label.Count == objList_Label.Count)
        {
            valList_Label.Clear();
            objList_Label.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UILabel : Value[{0}] / Object[{1}]", valList_Label.Count, objList_Label.Count);
        }

        if (valList_Button.Count == objList_Button.Count)
        {
            valList_Button.Clear();
            objList_Button.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UIButton : Value[{0}] / Object[{1}]", valList_Button.Count, objList_Button.Count);
        }

        if (valList_Sprite.Count == objList_Sprite.Count)
        {
            valList_Sprite.Clear();
            objList_Sprite.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UISprite : Value[{0}] / Object[{1}]", valList_Sprite.Count, objList_Sprite.Count);
        }

        if (valList_Texture.Count == objList_Texture.Count)
        {
            valList_Texture.Clear();
            objList_Texture.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UITexture : Value[{0}] / Object[{1}]", valList_Texture.Count, objList_Texture.Count);
        }

        if (valList_Toggle.Count == objList_Toggle.Count)
        {
            valList_Toggle.Clear();
            objList_Toggle.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UIToggle : Value[{0}] / Object[{1}]", valList_Toggle.Count, objList_Toggle.Count);
        }

        if (valList_Input.Count == objList_Input.Count)
        {
            valList_Input.Clear();
            objList_Input.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UIInput : Value[{0}] / Object[{1}]", valList_Input.Count, objList_Input.Count);
        }

        if (valList_DragPanel.Count == objList_DragPanel.Count)
        {
            valList_DragPanel.Clear();
            objList_DragPanel.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch DragPanel : Value[{0}] / Object[{1}]", valList_DragPanel.Count, objList_DragPanel.Count);
        }
    }

    private void Initialize_Label()
    {
        // For each candidate child, the second '_' token of its name is compared case-sensitively
        // with the second token of each UILabel field name, and the first equal field receives the
        // component. Example: field lbl_RecentConnet has token RecentConnet, so a child whose name
        // contains prefix and whose second token is RecentConnet fills it. Both names need at
        // least one underscore, because index 1 is read.
        foreach (Transform obj in objList_Label)
        {
            if (obj.name.Contains(prefix))
            {
                UILabel com = obj.GetComponent<UILabel>();
                if (com != null)
                {
                    string[] arr = obj.name.Split('_');
               
                    // b records whether any field took the component, so that an unmatched child
                    // can be logged.
                    bool b = false;
                    foreach (System.Reflection.FieldInfo value in valList_Label)
                    {
                        string[] arrValue = value.Name.Split('_');
                        if (arr[1] == arrValue[1])
                        {
                            value.SetValue(this, com);
                            b = true;
                            break;
                        }
                    }
                    if (!b)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
                    }
                }
                else
                {
                    // A child without a UILabel leaves its field unset; it is logged as an error,
                    // and binding continues with the next child.
                    DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
                }
            }
        }
    }

    private void Initialize_Button()
    {
        foreach (Transform obj in objList_Button)
        {
            if (obj.name.Contains(prefix))
            {
                UIButton com = obj.GetComponent<UIButton>();
                // Unlike labels, a missing UIButton is created rather than reported. A BoxCollider
                // is added first when absent so that the new button has a collider for NGUI input.
                if (com == null)
                {
                    if (obj.GetComponent<BoxCollider>() == null)
                    {
                        obj.gameObject.AddComponent<BoxCollider>();
                    }

                    com = obj.gameObject.AddComponent<UIButton>();
                    DebugEx.LogWarningF("Set Components : {0}", obj.name);
                }

                string[] arr = obj.name.Split('_');

                bool b = false;
                foreach (System.Reflection.FieldInfo value in valList_Button)
                {
                    string[] arrValue = value.Name.Split('_');
                    // Same token match as in Initialize_Label. btn_Manage matches on Manage, which
                    // does not clash with spr_Manage because sprites are matched from a separate
                    // list.
                    if (arr[1] == arrValue[1])
                    {
                        value.SetValue(this, com);
                        b = true;
                        break;
                    }
                }
                if (!b)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
                }
            }
        }
    }

    private void Initialize_Sprite()
    {
        foreach (Transform obj in objList_Sprite)
        {
            if (obj.name.Contains(prefix))
            {
                // Sprites follow the label rule: a missing component is logged as an error and is
                // not added.
                UISprite com = obj.GetComponent<UISprite>();
                if (com != null)
                {
                    string[] arr = obj.name.Split('_');
                
                    bool b = false;
                    foreach (System.Reflection.FieldInfo value in valList_Sprite)
                    {
                        string[] arrValue = value.Name.Split('_');
                        if (arr[1] == arrValue[1])
                        {
                            value.SetValue(this, com);
                            b = true;
                            break;
                        }
                    }
                    if (!b)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
                }
            }
        }
    }

    private void Initialize_Texture()
    {
        foreach (Transform obj in objList_Texture)
        {
            if (obj.name.Contains(prefix))
            {
                UITexture com = obj.GetComponent<UITexture>();
                // A missing UITexture is added in place, as with buttons, but no collider is
                // added.
                if (com == null)
                {
                    com = obj.gameObject.AddComponent<UITexture>();
                    DebugEx.LogWarningF("Set Components : {0}", obj.name);
                }

                string[] arr = obj.name.Split('_');

                bool b = false;
                foreach (System.Reflection.FieldInfo value in valList_Texture)
                {
                    string[] arrValue = value.Name.Split('_');
                    if (arr[1] == arrValue[1])
                    {
                        value.SetValue(this, com);
                        b = true;
                        break;
                    }
                }
                if (!b)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
                }
            }
        }
    }

    private void Initialize_Toggle()
    {
        foreach (Transform obj in objList_Toggle)
        {
            if (obj.name.Contains(prefix))
            {
                // Toggles, inputs and drag panels use the same look-up-or-log rule as labels, each
                // against its own field list.
                UIToggle com = obj.GetComponent<UIToggle>();
                if (com != null)
                {
                    string[] arr = obj.name.Split('_');

                    bool b = false;
                    foreach (System.Reflection.FieldInfo value in valList_Toggle)
                    {
                        string[] arrValue = value.Name.Split('_');
                        if (arr[1] == arrValue[1])
                        {
                            value.SetValue(this, com);
                            b = true;
                            break;
                        }
                    }
                    if (!b)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
                }
            }
        }
    }

    private void Initialize_Input()
    {
        foreach (Transform obj in objList_Input)
        {
            if (obj.name.Contains(prefix))
            {
                UIInput com = obj.GetComponent<UIInput>();
                if (com != null)
                {
                    string[] arr = obj.name.Split('_');
                  
                    bool b = false;
                    foreach (System.Reflection.FieldInfo value in valList_Input)
                    {
                        string[] arrValue = value.Name.Split('_');
                        if (arr[1] == arrValue[1])
                        {
                            value.SetValue(this, com);
                            b = true;
                            break;
                        }
                    }
                    if (!b)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
                }
            }
        }
    }

    private void Initialize_DragPanel()
    {
        foreach (Transform obj in objList_DragPanel)
        {
            if (obj.name.Contains(prefix))
            {
                CustomDraggablePanel com = obj.GetComponent<CustomDraggablePanel>();
                if (com != null)
                {
                    string[] arr = obj.name.Split('_');

                    bool b = false;
                    foreach (System.Reflection.FieldInfo value in valList_DragPanel)
                    {
                        string[] arrValue = value.Name.Split('_');
                        if (arr[1] == arrValue[1])
                        {
                            value.SetValue(this, com);
                            b = true;
                            break;
                        }
                    }
                    if (!b)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", obj.name);
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", obj.name);
                }
            }
        }
    }
    #endregion

    /// <summary>
    /// Called from Start and from SetData. Each call redraws every part from _info and bIsMaster,
    /// so each step must tolerate running more than once.
    /// </summary>
    private void SettingData()
    {
        Setting_Label();
        Setting_Button();
        Setting_Sprite();
        Setting_Texture();
        Setting_Toggle();
        Setting_Input();
        Setting_DragPanel();
    }

    private void Setting_Label()
    {
        lbl_Name.text = _info.szNickName;
        // The member's level is formatted into the Friend_Rank_Format string.
        lbl_Rank.text = LanguageData.UIString(LanguageKey.Friend_Rank_Format, _info.m_Data.nLevel);

        // The recent connection text is always blanked here.
        lbl_RecentConnet.text = string.Empty;
        // Pending members show the waiting text and all others show the manage text; this label
        // does not depend on bIsMaster.
        if (_info.nMemberType != (int)Fleet_MemberType.Fleet_MemberType_Waiting)
        {
            lbl_ManageBtn.text = LanguageData.UIString(LanguageKey.Fleet_Member_Manage);
        }
        else
        {
            lbl_ManageBtn.text = LanguageData.UIString(LanguageKey.Fleet_Member_Waiting);
        }
    }

    private void Setting_Button()
    {
        // Clearing first keeps the repeated SettingData calls from Start and SetData from stacking
        // the same handler, which would otherwise run the click logic more than once per tap.
        btn_Manage.onClick.Clear();
        EventDelegate.Add(btn_Manage.onClick, new EventDelegate.Callback(OnClicked_ManagerBtn));

        // The click handler is registered in every case; only the component's enabled flag changes
        // below.
        if (_info != null)
        {
            // Enabled cases: bIsMaster on another member's row, a non-master on their own row, or
            // bIsMaster on their own row while the member list count is exactly 1. Example:
            // bIsMaster, own row, count 3 gives disabled; bIsMaster, another row gives enabled;
            // not master, another row gives disabled.
            if (bIsMaster || _info._id == UserData.Instance.PCInfo._id)
            {
                if (bIsMaster && _info._id == UserData.Instance.PCInfo._id)
                {
                    //  함대장인경우
                    if (UserData.Instance.m_FleetMemeberList.Count == 1)
                    {
                        btn_Manage.enabled = true;
                    }
                    else
                    {
                        btn_Manage.enabled = false;
                    }
                }
                else
                {
                    btn_Manage.enabled = true;
                }
            }
            else
            {
                btn_Manage.enabled = false;
            }
        }
    }

    private void Setting_Sprite()
    {
        if (_info != null)
        {
            if (spr_Medal != null)
            {
                // The medal sprite name comes from the member type cast to Fleet_MemberType.
                spr_Medal.spriteName = GlobalVariables.Instance.GetFleetGrade_SpriteName((Fleet_MemberType)_info.nMemberType);
            }
            if (spr_Manage != null)
            {
                // Tints follow the same cases as Setting_Button: DisableColor where the button is
                // disabled and SelectColor where it is enabled. The exception is an enabled row
                // whose member is still waiting, which turns green. A master's own row is handled
                // in the branch before the waiting check, so it never turns green.
                if (bIsMaster || _info._id == UserData.Instance.PCInfo._id)
                {
                    if (bIsMaster && _info._id == UserData.Instance.PCInfo._id)
                    {
                        //  함대장인경우
                        if (UserData.Instance.m_FleetMemeberList.Count == 1)
                        {
                            spr_Manage.color = GlobalVariables.SelectColor;
                        }
                        else
                        {
                            spr_Manage.color = GlobalVariables.DisableColor;
                        }
                    }
                    else
                    {
                        if (_info.nMemberType != (int)Fleet_MemberType.Fleet_MemberType_Waiting)
                        {
                            spr_Manage.color = GlobalVariables.SelectColor;
                        }
                        else
                        {
                            spr_Manage.color = Color.green;
                        }
                    }
                }
                else
                {
                    spr_Manage.color = GlobalVariables.DisableColor;
                }
            }
        }
    }

    private void Setting_Texture()
    {

    }

    private void Setting_Toggle()
    {

    }

    private void Setting_Input()
    {

    }

    private void Setting_DragPanel()
    {

    }

    #region Event
    /// <summary>
    /// Entry point for the owning list: it stores the row's data and flag and redraws at once, so
    /// the row is correct even if Start has already run.
    /// </summary>
    public void SetData(_FleetPCInfo info, bool isMaster)
    {
        _info = info;
        bIsMaster = isMaster;
        SettingData();
    }

    private void OnClicked_ManagerBtn()
    {
        // A pending join request opens a two-callback popup; any other member type goes to the
        // parent panel's management view.
        if (_info.nMemberType == (int)Fleet_MemberType.Fleet_MemberType_Waiting)
        {
            //  수락 / 거부
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_JoinRequest), LanguageData.UIString(LanguageKey.Fleet_Allow_JoinRequest, _info.szNickName), new CommonPopup.OnCallBack(() =>
            {
                // The first callback accepts the request. The spinner stays up until the server
                // response handler runs, then a result popup's callback switches to the fleet main
                // panel.
                LoadingSpinner.Instance.Show();
                NetworkManager.ApplyFleetJoinRequest(_info._id, true, (Protocol p) =>
                {
                    LoadingSpinner.Instance.Hide();

                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_JoinRequest), LanguageData.UIString(LanguageKey.Fleet_NewMember_Accepet, _info.szNickName), null, new CommonPopup.OnCallBack(() =>
                    {
                        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FLEET_MAIN);
                    }), false);
                });
            }), new CommonPopup.OnCallBack(() =>
            {
                // The second callback sends the same request with false to reject it, using the
                // same spinner and return-to-panel flow.
                LoadingSpinner.Instance.Show();
                NetworkManager.ApplyFleetJoinRequest(_info._id, false, (Protocol p) =>
                {
                    LoadingSpinner.Instance.Hide();

                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_JoinRequest), LanguageData.UIString(LanguageKey.Fleet_NewMember_Reject, _info.szNickName), null, new CommonPopup.OnCallBack(() =>
                    {
                        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FLEET_MAIN);
                    }), false);
                });
            }), false);
        }
        else
        {
            //  관리
            UI_016_010_FleetMember parent = GetComponentInParent<UI_016_010_FleetMember>();
            // GetComponentInParent searches upward from this object, so the row must sit under a
            // UI_016_010_FleetMember; SelectMember receives the same _info that SetData stored.
            parent.SelectMember(_info);
        }
    }
    #endregion
}

/*
 * Builds the fleet-creation screen. On Awake it binds its private NGUI widget fields by reflection
 * to child objects whose names contain the class-name suffix, and it loads two selection popups.
 * On Start it fills the widgets with preview values. The insignia and country picked in the popups
 * come back through SetInsignia and SetCountry, which store the index and rerun SettingData; after
 * that, the chosen sprites' names are the only record of the choice that OnClicked_ConfirmBtn
 * reads. Confirm checks the name, insignia and country, asks for confirmation, then sends a create
 * request and moves to the main panel on success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using UnityEngine;

public class UI_016_300_FleetCreate : BasePanel
{
    /// <summary>
    /// Set in Awake to the last underscore-separated segment of the type name. Only child objects
    /// whose names contain it are bound to fields.
    /// </summary>
    private string prefix = string.Empty;

    // UILabel
    private UILabel        lbl_FleetName;
    private UILabel        lbl_LeaderName;
    private UILabel        lbl_Level;
    private UILabel        lbl_Score;
    private UILabel        lbl_Fund;
    private UILabel        lbl_MemberCount;
    private UILabel        lbl_FreeJoin;
    private UILabel        lbl_FreeExplain;
    private UILabel        lbl_ApprovalJoin;
    private UILabel        lbl_ApprovalExplain;
    private UILabel        lbl_ConfrimBtn;
    private UILabel        lbl_CancelBtn;
    
    // UIButton
    private UIButton       btn_Mark;
    private UIButton       btn_Country;
    private UIButton       btn_FreeJoin;
    private UIButton       btn_ApprovalJoin;
    private UIButton       btn_Confirm;
    private UIButton       btn_Cancel;
    private UIButton       btn_PopupBlock;
    
    // UISprite
    private UISprite       spr_Mark;
    private UISprite       spr_Country;
    private UISprite       spr_Level;
    
    // UIToggle
    private UIToggle       tog_FreeJoin;
    private UIToggle       tog_ApprovalJoin;
    
    // UIInput
    private UIInput        ipt_FleetName;

    // Popup
    private UI_016_920_FleetPopup_Insignia pop_Insignia;
    private UI_016_930_FleetPopup_Country pop_Country;
    

    // System
    private Hashtable hash = new Hashtable();
    
    /// <summary>
    /// Fields found by reflection, sorted by widget type. Each list pairs with the matching
    /// objList_ list of child transforms, and Initialize_CheckList clears both when their counts
    /// agree.
    /// </summary>
    private List<FieldInfo> valList_Label = new List<FieldInfo>();
    private List<FieldInfo> valList_Button = new List<FieldInfo>();
    private List<FieldInfo> valList_Sprite = new List<FieldInfo>();
    private List<FieldInfo> valList_Texture = new List<FieldInfo>();
    private List<FieldInfo> valList_Toggle = new List<FieldInfo>();
    private List<FieldInfo> valList_DragPanel = new List<FieldInfo>();
    private List<FieldInfo> valList_Input = new List<FieldInfo>();
    
    /// <summary>
    /// Child transforms collected by name suffix. A name containing several suffixes lands in
    /// several of these lists.
    /// </summary>
    private List<Transform> objList_Label = new List<Transform>();
    private List<Transform> objList_Button = new List<Transform>();
    private List<Transform> objList_Sprite = new List<Transform>();
    private List<Transform> objList_Texture = new List<Transform>();
    private List<Transform> objList_Toggle = new List<Transform>();
    private List<Transform> objList_DragPanel = new List<Transform>();
    private List<Transform> objList_Input = new List<Transform>();

    // Temp
    private int nSelected_Mark = -1;
    private int nSelected_Country = -1;
    /// <summary>
    /// Keeps the typed name between SettingData calls, because Setting_Label copies it into
    /// lbl_FleetName.
    /// </summary>
    private string szFleetName = string.Empty;

    /// <summary>
    /// True while btn_PopupBlock is active. OnClicked_CountryBtn and OnClicked_MarkBtn switch it
    /// on; ClosePopup, SetInsignia, SetCountry and Setting_Button switch it off. activeInHierarchy
    /// is also false whenever the panel itself is inactive.
    /// </summary>
    public bool isPopupOpen
    {
        get { return btn_PopupBlock.gameObject.activeInHierarchy; }
    }

    // Building Components
    #region Initialize
    protected override void Awake()
    {
        // Example: "UI_016_300_FleetCreate" splits into UI, 016, 300 and FleetCreate, so prefix
        // becomes "FleetCreate".
        string[] split = this.GetType().ToString().Split('_');
        prefix = split[split.Length - 1];

        // Fields are bound here so that Start, which runs later, can fill them.
        Initialize();

        RequestData();
    }

    protected override void Start()
    {
        base.Start();

        // Every bound field must be non-null by now. A missing child leaves its field null, and
        // the first Setting_ step that touches it throws NullReferenceException.
        SettingData();
    }

    public override void ShowPanel()
    {
        base.ShowPanel();
        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);

        // The title comes from the localized create-fleet key, and the VIP button is hidden while
        // this panel shows.
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Fleet_Title_Create), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        MainMenuPanelManager.Instance.VIPBtn.HideVIPBtn();
    }

    public override void HidePanel()
    {
        base.HidePanel();
        // Only the title is hidden again; the tab selection and the VIP button are left as they
        // are.
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    private void Initialize()
    {
        // Must run before Initialize_Popup, which parents the popups under the Popups_Parent found
        // here.
        Initialize_BasePanelScript();

        // Both collections are built before any binding. Initialize_CheckList runs last because it
        // clears the lists that the binders iterate.
        Initialize_FieldsInfo();
        Initialize_ObjectsInfo();

        Initialize_Label();
        Initialize_Button();
        Initialize_Sprite();
        Initialize_Texture();
        Initialize_Toggle();
        Initialize_Input();
        Initialize_DragPanel();

        Initialize_Popup();
        
        Initialize_CheckList();
    }

    private void Initialize_BasePanelScript()
    {
        // Falls back to the "BGM_Main" clip only when no clip was set beforehand.
        if (BGM == null) { BGM = new AudioClipName(); BGM.clipName = "BGM_Main"; }

        // The search runs only when UIObj is unset. If UIObj was already assigned, Popups_Parent
        // is not looked up here.
        if (UIObj == null)
        {
            UIPanel[] objUIPanel = this.transform.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel _uiPanel in objUIPanel)
            {
                if (_uiPanel.name == "UI") { UIObj = _uiPanel.gameObject; }
                else if (_uiPanel.name == "Popup") { Popups_Parent = _uiPanel.transform; }

                // Stops once it has the first UIPanel named "UI" and the first named "Popup", in
                // hierarchy order.
                if (UIObj != null && Popups_Parent != null)
                { break; }
            }
        }
    }

    private void Initialize_FieldsInfo()
    {
        // Collects instance fields of the runtime type, both public and non-public. GetFields does
        // not return private fields declared on a base class.
        FieldInfo[] fieldInfo_UIPanel = this.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

        for (int i = 0; i < fieldInfo_UIPanel.Length; ++i)
        {
            // The match is on the exact type, so a field typed as a subclass or base class of
            // these widgets is ignored.
            if (fieldInfo_UIPanel[i].FieldType == typeof(UILabel))
            { valList_Label.Add(fieldInfo_UIPanel[i]); }
            else if (fieldInfo_UIPanel[i].FieldType == typeof(UIButton))
            { valList_Button.Add(fieldInfo_UIPanel[i]); }
            else if (fieldInfo_UIPanel[i].FieldType == typeof(UISprite))
            { valList_Sprite.Add(fieldInfo_UIPanel[i]); }
            else if (fieldInfo_UIPanel[i].FieldType == typeof(UITexture))
            { valList_Texture.Add(fieldInfo_UIPanel[i]); }
            else if (fieldInfo_UIPanel[i].FieldType == typeof(UIToggle))
            { valList_Toggle.Add(fieldInfo_UIPanel[i]); }
            else if (fieldInfo_UIPanel[i].FieldType == typeof(UIInput))
            { valList_Input.Add(fieldInfo_UIPanel[i]); }
            else if (fieldInfo_UIPanel[i].FieldType == typeof(CustomDraggablePanel))
            { valList_DragPanel.Add(fieldInfo_UIPanel[i]); }
        }
    }

    private void Initialize_ObjectsInfo()
    {
        // The parameterless overload skips inactive children and includes this object's own
        // transform.
        Transform[] transformAll = this.transform.GetComponentsInChildren<Transform>();

        foreach (Transform childs in transformAll)
        {
            // These are independent ifs, not else-if, so a name containing two suffixes is counted
            // in both lists.
            if (childs.name.Contains(Suffix.Label))
            { objList_Label.Add(childs.transform); }
            if (childs.name.Contains(Suffix.Button))
            { objList_Button.Add(childs.transform); }
            if (childs.name.Contains(Suffix.Sprite))
            { objList_Sprite.Add(childs.transform); }
            if (childs.name.Contains(Suffix.Texture))
            { objList_Texture.Add(childs.transform); }
            if (childs.name.Contains(Suffix.Toggle))
            { objList_Toggle.Add(childs.transform); }
            if (childs.name.Contains(Suffix.Input))
            { objList_Input.Add(childs.transform); }
            if (childs.name.Contains(Suffix.DragPanel))
            { objList_DragPanel.Add(childs.transform); }
        }
    }

    private void Initialize_CheckList()
    {
        // Lists are cleared only when counts match; on a mismatch they stay filled after the
        // warning. The object counts include children without the prefix, while binding uses only
        // prefixed ones.
        if (valList_Label.Count == objList_Label.Count) { valList_Label.Clear(); objList_Label.Clear(); }
        else { DebugEx.LogWarningF("Missmatch UILabel : Value[{0}] / Object[{1}]", valList_Label.Count, objList_Label.Count); }

        if (valList_Button.Count == objList_Button.Count) { valList_Button.Clear(); objList_Button.Clear(); }
        else { DebugEx.LogWarningF("Missmatch UIButton : Value[{0}] / Object[{1}]", valList_Button.Count, objList_Button.Count); }

        if (valList_Sprite.Count == objList_Sprite.Count) { valList_Sprite.Clear(); objList_Sprite.Clear(); }
        else { DebugEx.LogWarningF("Missmatch UISprite : Value[{0}] / Object[{1}]", valList_Sprite.Count, objList_Sprite.Count); }

        if (valList_Texture.Count == objList_Texture.Count) { valList_Texture.Clear(); objList_Texture.Clear(); }
        else { DebugEx.LogWarningF("Missmatch UITexture : Value[{0}] / Object[{1}]", valList_Texture.Count, objList_Texture.Count); }

        if (valList_Toggle.Count == objList_Toggle.Count) { valList_Toggle.Clear(); objList_Toggle.Clear(); }
        else { DebugEx.LogWarningF("Missmatch UIToggle : Value[{0}] / Object[{1}]", valList_Toggle.Count, objList_Toggle.Count); }

        if (valList_Input.Count == objList_Input.Count) { valList_Input.Clear(); objList_Input.Clear(); }
        else { DebugEx.LogWarningF("Missmatch UIInput : Value[{0}] / Object[{1}]", valList_Input.Count, objList_Input.Count); }

        if (valList_DragPanel.Count == objList_DragPanel.Count) { valList_DragPanel.Clear(); objList_DragPanel.Clear(); }
        else { DebugEx.LogWarningF("Missmatch DragPanel : Value[{0}] / Object[{1}]", valList_DragPanel.Count, objList_DragPanel.Count); }
    }

    private void Initialize_Label()
    {
        foreach (Transform localValueObj in objList_Label)
        {
            // Children whose names lack the prefix are skipped silently.
            if (localValueObj.name.Contains(prefix))
            {
                // A prefixed child that lacks the component is reported as an error, and its field
                // stays null.
                UILabel localValue = localValueObj.GetComponent<UILabel>();

                if (localValue != null)
                {
                    // Matching uses the second underscore-separated token of both names. For
                    // example, field lbl_FleetName yields "FleetName", so any prefixed child whose
                    // second token is "FleetName" binds to it. A child name with no underscore
                    // makes index 1 throw IndexOutOfRangeException.
                    string[] localValueName = localValueObj.name.Split('_');
                    bool isSuccess = false;

                    foreach (FieldInfo globalValue in valList_Label)
                    {
                        string[] globalValueName = globalValue.Name.Split('_');

                        if (localValueName[1] == globalValueName[1])
                        {
                            // The first field whose token matches wins, and SetValue stores the
                            // component into this instance.
                            globalValue.SetValue(this, localValue);
                            isSuccess = true;
                            break;
                        }
                    }

                    if (isSuccess == false) { DebugEx.LogWarningF("Failed Set Value : {0}", localValueObj.name); }
                }
                else { DebugEx.LogErrorF("Failed Get Component : {0}", localValueObj.name); }
            }
        }
    }

    private void Initialize_Button()
    {
        foreach (Transform localValueObj in objList_Button)
        {
            if (localValueObj.name.Contains(prefix))
            {
                // Unlike labels, a missing UIButton is added at runtime rather than reported as an
                // error.
                UIButton localValue = localValueObj.GetComponent<UIButton>();

                if (localValue == null)
                {
                    // A BoxCollider is added first so the new button has a collider for NGUI to
                    // raycast against.
                    if (localValueObj.GetComponent<BoxCollider>() == null) { localValueObj.gameObject.AddComponent<BoxCollider>(); }

                    localValue = localValueObj.gameObject.AddComponent<UIButton>();
                    DebugEx.LogWarningF("Set Components : {0}", localValueObj.name);
                }

                string[] localValueName = localValueObj.name.Split('_');
                bool isSuccess = false;

                foreach (FieldInfo globalValue in valList_Button)
                {
                    string[] globalValueName = globalValue.Name.Split('_');

                    if (localValueName[1] == globalValueName[1])
                    {
                        globalValue.SetValue(this, localValue);
                        isSuccess = true;
                        break;
                    }
                }

                if (isSuccess == false) { DebugEx.LogWarningF("Failed Set Value : {0}", localValueObj.name); }
            }
        }
    }

    private void Initialize_Sprite()
    {
        foreach (Transform localValueObj in objList_Sprite)
        {
            if (localValueObj.name.Contains(prefix))
            {
                UISprite localValue = localValueObj.GetComponent<UISprite>();

                if (localValue != null)
                {
                    string[] localValueName = localValueObj.name.Split('_');
                    bool isSuccess = false;

                    foreach (FieldInfo globalValue in valList_Sprite)
                    {
                        string[] globalValueName = globalValue.Name.Split('_');

                        if (localValueName[1] == globalValueName[1])
                        {
                            globalValue.SetValue(this, localValue);
                            isSuccess = true;
                            break;
                        }
                    }

                    if (isSuccess == false) { DebugEx.LogWarningF("Failed Set Value : {0}", localValueObj.name); }
                }
                else { DebugEx.LogErrorF("Failed Get Component : {0}", localValueObj.name); }
            }
        }
    }

    private void Initialize_Texture()
    {
        foreach (Transform localValueObj in objList_Texture)
        {
            if (localValueObj.name.Contains(prefix))
            {
                UITexture localValue = localValueObj.GetComponent<UITexture>();

                // A missing UITexture is likewise created instead of skipped. This class declares
                // no UITexture field, so such a child still ends with the "Failed Set Value"
                // warning.
                if (localValue == null)
                {
                    localValue = localValueObj.gameObject.AddComponent<UITexture>();
                    DebugEx.LogWarningF("Set Components : {0}", localValueObj.name);
                }

                string[] localValueName = localValueObj.name.Split('_');
                bool isSuccess = false;

                foreach (FieldInfo globalValue in valList_Texture)
                {
                    string[] globalValueName = globalValue.Name.Split('_');

                    if (localValueName[1] == globalValueName[1])
                    {
                        globalValue.SetValue(this, localValue);
                        isSuccess = true;
                        break;
                    }
                }

                if (isSuccess == false) { DebugEx.LogWarningF("Failed Set Value : {0}", localValueObj.name); }
            }
        }
    }

    private void Initialize_Toggle()
    {
        foreach (Transform localValueObj in objList_Toggle)
        {
            if (localValueObj.name.Contains(prefix))
            {
                UIToggle localValue = localValueObj.GetComponent<UIToggle>();

                if (localValue != null)
                {
                    string[] localValueName = localValueObj.name.Split('_');
                    bool isSuccess = false;

                    foreach (FieldInfo globalValue in valList_Toggle)
                    {
                        string[] globalValueName = globalValue.Name.Split('_');

                        if (localValueName[1] == globalValueName[1])
                        {
                            globalValue.SetValue(this, localValue);
                            isSuccess = true;
                            break;
                        }
                    }

                    if (isSuccess == false) { DebugEx.LogWarningF("Failed Set Value : {0}", localValueObj.name); }
                }
                else { DebugEx.LogErrorF("Failed Get Component : {0}", localValueObj.name); }
            }
        }
    }
    
    private void Initialize_Input()
    {
        foreach (Transform localValueObj in objList_Input)
        {
            if (localValueObj.name.Contains(prefix))
            {
                UIInput localValue = localValueObj.GetComponent<UIInput>();

                if (localValue != null)
                {
                    string[] localValueName = localValueObj.name.Split('_');
                    bool isSuccess = false;

                    foreach (FieldInfo globalValue in valList_Input)
                    {
                        string[] globalValueName = globalValue.Name.Split('_');

                        if (localValueName[1] == globalValueName[1])
                        {
                            globalValue.SetValue(this, localValue);
                            isSuccess = true;
                            break;
                        }
                    }

                    if (isSuccess == false) { DebugEx.LogWarningF("Failed Set Value : {0}", localValueObj.name); }
                }
                else { DebugEx.LogErrorF("Failed Get Component : {0}", localValueObj.name); }
            }
        }
    }

    private void Initialize_DragPanel()
    {
        foreach (Transform localValueObj in objList_DragPanel)
        {
            if (localValueObj.name.Contains(prefix))
            {
                CustomDraggablePanel localValue = localValueObj.GetComponent<CustomDraggablePanel>();

                if (localValue != null)
                {
                    string[] localValueName = localValueObj.name.Split('_');
                    bool isSuccess = false;

                    // No CustomDraggablePanel field is declared here, so this list is empty and
                    // any prefixed drag-panel child that has the component gets the "Failed Set
                    // Value" warning.
                    foreach (FieldInfo globalValue in valList_DragPanel)
                    {
                        string[] globalValueName = globalValue.Name.Split('_');

                        if (localValueName[1] == globalValueName[1])
                        {
                            globalValue.SetValue(this, localValue);
                            isSuccess = true;
                            break;
                        }
                    }

                    if (isSuccess == false) { DebugEx.LogWarningF("Failed Set Value : {0}", localValueObj.name); }
                }
                else { DebugEx.LogErrorF("Failed Get Component : {0}", localValueObj.name); }
            }
        }
    }
    

    private void Initialize_Popup()
    {

        GameObject popup_obj;
        // Each prefab is loaded through GlobalVariables and deactivated at once, so the popups
        // stay hidden until a selection button turns them on.
        popup_obj = GlobalVariables.Instance.Load_MainMenuPrefabs("UI_016_920_FleetPopup_Insignia");
        pop_Insignia = popup_obj.GetComponent<UI_016_920_FleetPopup_Insignia>();
        // Setting transform.parent keeps world position. Popups_Parent must already be set by
        // Initialize_BasePanelScript.
        pop_Insignia.transform.parent = Popups_Parent;
        pop_Insignia.gameObject.SetActive(false);

        popup_obj = GlobalVariables.Instance.Load_MainMenuPrefabs("UI_016_930_FleetPopup_Country");
        pop_Country = popup_obj.GetComponent<UI_016_930_FleetPopup_Country>();
        pop_Country.transform.parent = Popups_Parent;
        pop_Country.gameObject.SetActive(false);
    }

    #endregion

    #region Setting Data
    private void SettingData()
    {
        // Called from Start and again after each popup selection, so every step has to tolerate
        // running more than once.
        Setting_Label();
        Setting_Button();
        Setting_Sprite();
        Setting_Texture();
        Setting_Toggle();
        Setting_Input();
        Setting_DragPanel();
        Setting_Popup();
    }

    private void Setting_Label()
    {
        // Shows the last captured name; the input field itself is not rewritten.
        lbl_FleetName.text = szFleetName;
        lbl_LeaderName.text = UserData.Instance.PCInfo.szNickName;
        // Fixed preview values for a fleet that does not exist yet: level 1, score and fund 0, and
        // a member line formatted as "1 / 99". The leader is the current user's nickname.
        lbl_Level.text = LanguageData.UIString(LanguageKey.Main_Level_Format, 1);
        lbl_Score.text = "0";
        lbl_Fund.text = "0";
        lbl_MemberCount.text = string.Format("{0} / {1}", 1, 99);
        lbl_FreeJoin.text = LanguageData.UIString(LanguageKey.Fleet_JoinType_Free); 
        lbl_FreeExplain.text = LanguageData.UIString(LanguageKey.Fleet_JoinFree_Explain);
        lbl_ApprovalJoin.text = LanguageData.UIString(LanguageKey.Fleet_JoinType_Approval);
        lbl_ApprovalExplain.text = LanguageData.UIString(LanguageKey.Fleet_JoinApproval_Explain);
        lbl_ConfrimBtn.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
        lbl_CancelBtn.text = LanguageData.UIString(LanguageKey.Common_Cancel_Btn);
    }

    private void Setting_Button()
    {
        // Clear comes before Add because SettingData runs repeatedly, and Add alone would register
        // the handler again on each popup selection.
        btn_Confirm.onClick.Clear();
        EventDelegate.Add(btn_Confirm.onClick, OnClicked_ConfirmBtn);

        btn_Cancel.onClick.Clear();
        EventDelegate.Add(btn_Cancel.onClick, OnClicked_CancelBtn);

        btn_Country.onClick.Clear();
        EventDelegate.Add(btn_Country.onClick, OnClicked_CountryBtn);

        btn_Mark.onClick.Clear();
        EventDelegate.Add(btn_Mark.onClick, OnClicked_MarkBtn);

        // These two buttons are left with no click handler.
        btn_FreeJoin.onClick.Clear();

        btn_ApprovalJoin.onClick.Clear();

        btn_PopupBlock.onClick.Clear();
        EventDelegate.Add(btn_PopupBlock.onClick, OnClicked_PopupBlockBtn);
        // Hiding the blocker here means every SettingData call also clears the popup-open state.
        btn_PopupBlock.gameObject.SetActive(false);
    }

    private void Setting_Sprite()
    {
        // With the initial -1 indices, the sprite names are whatever FleetData returns for -1.
        // OnClicked_ConfirmBtn later maps these names back to indices.
        spr_Country.spriteName = FleetData.GetCountry(nSelected_Country);
        spr_Mark.spriteName = FleetData.GetInsignia(nSelected_Mark);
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

    private void Setting_Popup()
    {
    }
    #endregion

    #region Request Data
    private void RequestData()
    {
    }
    #endregion

    #region Clicked Event
    private void OnClicked_ConfirmBtn()
    {
        // Validation reads the label text, which is first refreshed from ipt_FleetName so that a
        // name typed after the last pick is seen here and sent below.
        szFleetName = ipt_FleetName.value;
        lbl_FleetName.text = szFleetName;
        // An empty name shows an error popup and stops, so nothing is sent.
        if (lbl_FleetName.text == string.Empty)
        { CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.Fleet_Create_NoName), null, null, false); return; }

        // Insignia and country are recovered from the sprite names. A reverse lookup that yields
        // -1 blocks creation with its own error message.
        if (FleetData.GetInsignia(spr_Mark.spriteName) == -1)
        { CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.Fleet_Create_NoInsignina), null, null, false); return; }

        if (FleetData.GetCountry(spr_Country.spriteName) == -1)
         { CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.Fleet_Create_NoCountry), null, null, false); return; }

        // Only the callback of this confirmation popup sends the request. Closing the popup any
        // other way sends nothing.
        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_Create), LanguageData.UIString(LanguageKey.Fleet_Check_Create), new CommonPopup.OnCallBack(() =>
        {
            LoadingSpinner.Instance.Show();
            // Name, insignia and country are reread from the label and sprites when the callback
            // runs, not when Confirm was clicked. The join type is sent as the free-join toggle's
            // value.
            NetworkManager.CreateFleet(lbl_FleetName.text, FleetData.GetInsignia(spr_Mark.spriteName), FleetData.GetCountry(spr_Country.spriteName), tog_FreeJoin.value, new NetworkManager.EventHandler((Protocol p) =>
                {
                    LoadingSpinner.Instance.Hide();
                    // A response that is not an MSGSM_Fleet_Make, or that has a false result flag,
                    // leaves this panel open with the spinner hidden.
                    var res = p as MSGSM_Fleet_Make;

                    if (res != null && res.MSGHeader.bResult)
                    {
                        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
                    }   
                })
            );
        }), null, false);
    }

    private void OnClicked_CancelBtn()
    {
        // Cancel discards the entered values and returns to the fleet list panel.
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FLEET_LIST);
    }

    private void OnClicked_CountryBtn()
    {
        // The blocker is shown together with the popup, so isPopupOpen reports true while the
        // popup is up.
        btn_PopupBlock.gameObject.SetActive(true);
        pop_Country.gameObject.SetActive(true);
        // The current selection is passed in as an index recovered from the sprite name, so
        // reopening the popup starts from the last pick.
        pop_Country.SetData(FleetData.GetCountry(spr_Country.spriteName));
    }

    private void OnClicked_MarkBtn()
    {
        btn_PopupBlock.gameObject.SetActive(true);
        pop_Insignia.gameObject.SetActive(true);
        pop_Insignia.SetData(FleetData.GetInsignia(spr_Mark.spriteName));
    }

    private void OnClicked_PopupBlockBtn()
    {
    }

    public void ClosePopup()
    {
        // Hides both popups and the blocker, whichever one was open.
        pop_Insignia.gameObject.SetActive(false);
        pop_Country.gameObject.SetActive(false);

        btn_PopupBlock.gameObject.SetActive(false);
    }

    public void SetInsignia(int index)
    {
        // Called with the index picked in the insignia popup. It is stored before SettingData
        // turns it into spr_Mark's sprite name.
        nSelected_Mark = index;
        btn_PopupBlock.gameObject.SetActive(false);
        // The typed name is captured first because SettingData rewrites lbl_FleetName from
        // szFleetName; without this, the label would go back to the older name.
        szFleetName = ipt_FleetName.value;
        SettingData();
    }

    public void SetCountry(int index)
    {
        // Same steps as SetInsignia, for the country choice that SettingData turns into
        // spr_Country's sprite name.
        nSelected_Country = index;
        btn_PopupBlock.gameObject.SetActive(false);
        szFleetName = ipt_FleetName.value;
        SettingData();
    }


    #endregion
}

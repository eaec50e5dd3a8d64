/*
 * Builds and runs the fleet member list screen: it binds its UI fields, loads the member data,
 * shows the members in a scrolling list, and handles sorting, grade changes, dismissal and leaving
 * the fleet. Awake binds every widget field by reflection, matching child object names against
 * field names. It then sends the fleet-info request. Start and each successful request, re-sort or
 * reload call SettingData, which rebuilds the list from UserData.Instance.m_FleetMemeberList. The
 * sort and grade popups report back through the public methods, and the shared block button marks
 * whether a popup is open. Grade, fire and leave requests only go out after the user confirms in a
 * CommonPopup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;


public class UI_016_010_FleetMember : BasePanel
{
    //##//==========Variable Section==========//##//

    #region Variables.

    private System.Collections.Hashtable hash = new Hashtable();

    //===== Prefix =====
    private string prefix;

    //===== GameObjects =====
    #region Add Fields.

    // Label.
    private UILabel lbl_SortBtn;

    // Button.
    private UIButton btn_Sort;
    /// <summary>
    /// Shown with every popup and hidden by ClosePopup, so its active state also drives
    /// isPopupOpen.
    /// </summary>
    private UIButton btn_PopupBlock;

    #region Misc.
    // DragPanel.
    private CustomDraggablePanel drg_MemberList;

    #endregion Misc.
    #endregion Add Fields.

    #region Popup.

    /// <summary>
    /// Opened by SelectMember, which passes both the tapped member and the current user's own
    /// entry.
    /// </summary>
    private UI_016_910_FleetPopup_Grade pop_Grade;
    /// <summary>
    /// Opened by OnClicked_SortBtn; the chosen sort index is expected back through SetSortOption.
    /// </summary>
    private UI_016_940_FleetPopup_MemberSort pop_FleetMemberSort;
    #endregion Popup.

    #region Reflection Info.
    // FieldsInfo.
    List<FieldInfo> valList_Label = new List<FieldInfo>();
    /// <summary>
    /// Reflection lists for each widget type that Initialize_FieldsInfo fills. Initialize_Label and
    /// its siblings search them by the text after the first underscore in each field name, such as
    /// "SortBtn" in lbl_SortBtn.
    /// </summary>
    List<FieldInfo> valList_Button = new List<FieldInfo>();
    List<FieldInfo> valList_Sprite = new List<FieldInfo>();
    List<FieldInfo> valList_Texture = new List<FieldInfo>();
    List<FieldInfo> valList_Toggle = new List<FieldInfo>();
    List<FieldInfo> valList_DragPanel = new List<FieldInfo>();
    List<FieldInfo> valList_Input = new List<FieldInfo>();

    // ObjectInfo.
    List<Transform> objList_Label = new List<Transform>();
    /// <summary>
    /// Child transforms found by name suffix, one list per widget type. One object can appear in
    /// several lists, because each suffix is tested on its own.
    /// </summary>
    List<Transform> objList_Button = new List<Transform>();
    List<Transform> objList_Sprite = new List<Transform>();
    List<Transform> objList_Texture = new List<Transform>();
    List<Transform> objList_Toggle = new List<Transform>();
    List<Transform> objList_DragPanel = new List<Transform>();
    List<Transform> objList_Input = new List<Transform>();
    #endregion Reflection Info.
    #endregion Variables.

    //##//==========Property Section==========//##//
    #region Property.

    public bool isPopupOpen { get { return btn_PopupBlock.gameObject.activeInHierarchy; } }

    #endregion Property.

    //##//==========Method Section==========//##//

    #region MonoBehaviour Method.
    protected override void Awake()
    {
        // GetType().ToString() gives "UI_016_010_FleetMember", so the last part after splitting on
        // '_' is "FleetMember". Only child objects whose names contain that text get bound to
        // fields.
        string[] trans = this.GetType().ToString().Split('_');
        prefix = trans[trans.Length - 1];

        // Binding has to finish here, before Start, because SettingData dereferences lbl_SortBtn,
        // btn_Sort and btn_PopupBlock directly.
        this.Initialize();

        // The request is asynchronous. Start fills the list from whatever UserData already holds,
        // and the callback fills it again once the response arrives.
        RequestData();
    }

    protected override void Start()
    {
        base.Start();
        // The first pass of SettingData, on the UserData lists as they stand before RequestData's
        // reply.
        SettingData();
    }
    #endregion MonoBehaviour Method.

    #region Override Method.
    public override void ShowPanel()
    {
        base.ShowPanel();
        // This panel marks the Friend tab as the selected main-menu tab.
        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);
        // Empty subtitle with the member title; the meaning of the trailing true depends on
        // SetTitle.
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Fleet_Title_Member), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);
        MainMenuPanelManager.Instance.VIPBtn.HideVIPBtn();
    }

    public override void HidePanel()
    {
        base.HidePanel();
        // Only the shared title is hidden here; the tab selection and VIP button state set in
        // ShowPanel are left as they are.
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }
    #endregion Override Method.

    #region Initialize Method.
    /// <summary>
    /// Initialize Object and Value.
    /// </summary>
    void Initialize()
    {
        // Must come before Initialize_Popup, which parents the popups under the Popups_Parent
        // found here.
        this.Initialize_BasePanelScript();

        // The field lists and object lists must both be filled before any of the
        // Initialize_Label…Initialize_DragPanel binders run, because the binders only read them.
        this.Initialize_FieldsInfo();
        this.Initialize_ObjectsInfo();

        this.Initialize_Label();
        this.Initialize_Button();
        this.Initialize_Sprite();
        this.Initialize_Texture();
        this.Initialize_Toggle();
        this.Initialize_Input();
        this.Initialize_DragPanel();
        this.Initialize_Popup();
        // Runs last, after every binder has used the lists, so clearing them here only frees
        // memory.
        this.Initialize_CheckList();
    }

    void Initialize_BasePanelScript()
    {
        // Defaults are only applied when the inspector left these base-panel members unset.
        if (BGM == null)
        {
            BGM = new AudioClipName();
            BGM.clipName = "BGM_Main";
        }

        // Popups_Parent is only searched while UIObj is null, so a panel with UIObj preassigned
        // keeps whatever Popups_Parent it already had.
        if (UIObj == null)
        {
            UIPanel[] uiChild = transform.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel ui in uiChild)
            {
                if (ui.gameObject.name == "UI")
                {
                    UIObj = ui.gameObject;
                }
                else if (ui.gameObject.name == "Popup")
                {
                    Popups_Parent = ui.transform;
                }

                // The loop stops once both the "UI" panel and the "Popup" panel are found. If
                // either is missing, the loop scans every child UIPanel.
                if (UIObj != null && Popups_Parent != null)
                {
                    break;
                }
            }
        }
    }

    void Initialize_FieldsInfo()
    {
        // Private and public instance fields of the runtime type, so fields declared on this class
        // itself are included.
        var cachedFieldList = this.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);

        foreach (FieldInfo cachedField in cachedFieldList)
        {
            // The field type must match exactly; a field typed as a subclass of a widget lands in
            // none of the lists.
            if (cachedField.FieldType == typeof(UILabel))
            {
                valList_Label.Add(cachedField);
            }
            else if (cachedField.FieldType == typeof(UIButton))
            {
                valList_Button.Add(cachedField);
            }
            else if (cachedField.FieldType == typeof(UISprite))
            {
                valList_Sprite.Add(cachedField);
            }
            else if (cachedField.FieldType == typeof(UITexture))
            {
                valList_Texture.Add(cachedField);
            }
            else if (cachedField.FieldType == typeof(UIToggle))
            {
                valList_Toggle.Add(cachedField);
            }
            else if (cachedField.FieldType == typeof(UIInput))
            {
                valList_Input.Add(cachedField);
            }
            else if (cachedField.FieldType == typeof(CustomDraggablePanel))
            {
                valList_DragPanel.Add(cachedField);
            }
        }
    }

    void Initialize_ObjectsInfo()
    {
        // Recursive.
        var cachedObjList = this.transform.GetComponentsInChildren<Transform>();

        foreach (Transform cachedObj in cachedObjList)
        {
            // Each suffix is checked with its own if, unlike the field sorting above, so a name
            // holding two suffixes is added to both lists.
            if (cachedObj.name.Contains(Suffix.Label))
            {
                objList_Label.Add(cachedObj);
            }

            if (cachedObj.name.Contains(Suffix.Button))
            {
                objList_Button.Add(cachedObj);
            }

            if (cachedObj.name.Contains(Suffix.Sprite))
            {
                objList_Sprite.Add(cachedObj);
            }

            if (cachedObj.name.Contains(Suffix.Texture))
            {
                objList_Texture.Add(cachedObj);
            }

            if (cachedObj.name.Contains(Suffix.Toggle))
            {
                objList_Toggle.Add(cachedObj);
            }

            if (cachedObj.name.Contains(Suffix.Input))
            {
                objList_Input.Add(cachedObj);
            }

            if (cachedObj.name.Contains(Suffix.DragPanel))
            {
                objList_DragPanel.Add(cachedObj);
            }
        }
    }

    void Initialize_CheckList()
    {
        // Compares every field of a type against every child with the suffix, with no prefix
        // filter. Equal counts just free both lists; unequal counts log a warning and leave the
        // lists alive for the lifetime of the panel.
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

    void Initialize_Label()
    {
        foreach (Transform cachedObj in objList_Label)
        {
            // Children whose names lack the prefix are skipped, so other screens' widgets nested
            // inside this hierarchy are not bound.
            if (cachedObj.name.Contains(prefix))
            {
                UILabel component = cachedObj.GetComponent<UILabel>();

                if (component != null)
                {
                    // Both the object name and each field name must contain at least one '_';
                    // index [1] is taken from each without a length check. An object such as
                    // "X_SortBtn_FleetMember" would fill lbl_SortBtn, since both give "SortBtn" at
                    // index 1.
                    string[] samePatternName = cachedObj.name.Split('_');

                    bool IsSet = false;
                    // The first field whose second name part matches wins, so two fields sharing
                    // that part would leave the later one unset.
                    foreach (FieldInfo f in valList_Label)
                    {
                        string[] patternName = f.Name.Split('_');
                        if (samePatternName[1] == patternName[1])
                        {
                            // Reflection assigns the private field on this instance; later code
                            // reads it as an ordinary field.
                            f.SetValue(this, component);

                            IsSet = true;
                            break;
                        }
                    }

                    // A matching object with no matching field is only logged; the panel keeps
                    // running with that widget unbound.
                    if (!IsSet)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", cachedObj.name);
                    }
                }
                else
                {
                    // Labels are not created on the fly. An object with the label suffix but no
                    // UILabel logs an error and leaves its field null.
                    DebugEx.LogErrorF("Failed Get Component : {0}", cachedObj.name);
                }
            }
        }
    }

    void Initialize_Button()
    {
        foreach (Transform cachedObj in objList_Button)
        {
            if (cachedObj.name.Contains(prefix))
            {
                UIButton component = cachedObj.GetComponent<UIButton>();

                // Unlike labels, a missing UIButton is created. A BoxCollider is added first so
                // that NGUI can route clicks to the new button.
                if (component == null)
                {
                    if (cachedObj.GetComponent<BoxCollider>() == null)
                    {
                        cachedObj.gameObject.AddComponent<BoxCollider>();
                    }

                    // The button is added even when a collider already existed, so any object
                    // matched by name ends up clickable.
                    component = cachedObj.gameObject.AddComponent<UIButton>();

                    DebugEx.LogWarningF("Set Components : {0}", cachedObj.name);
                }

                string[] samePatternName = cachedObj.name.Split('_');

                bool IsSet = false;
                foreach (FieldInfo f in valList_Button)
                {
                    string[] patternName = f.Name.Split('_');
                    if (samePatternName[1] == patternName[1])
                    {
                        f.SetValue(this, component);

                        IsSet = true;
                        break;
                    }
                }

                if (!IsSet)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", cachedObj.name);
                }
            }
        }
    }

    void Initialize_Sprite()
    {
        foreach (Transform cachedObj in objList_Sprite)
        {
            if (cachedObj.name.Contains(prefix))
            {
                UISprite component = cachedObj.GetComponent<UISprite>();

                // Sprites are treated like labels: a missing UISprite is reported as an error, not
                // added.
                if (component != null)
                {
                    string[] samePatternName = cachedObj.name.Split('_');

                    bool IsSet = false;
                    foreach (FieldInfo f in valList_Sprite)
                    {
                        string[] patternName = f.Name.Split('_');
                        if (samePatternName[1] == patternName[1])
                        {
                            f.SetValue(this, component);

                            IsSet = true;
                            break;
                        }
                    }

                    if (!IsSet)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", cachedObj.name);
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", cachedObj.name);
                }
            }
        }
    }

    void Initialize_Texture()
    {
        foreach (Transform cachedObj in objList_Texture)
        {
            if (cachedObj.name.Contains(prefix))
            {
                UITexture component = cachedObj.GetComponent<UITexture>();

                // A missing UITexture is added with no texture assigned, so the field is bound but
                // shows nothing until something sets its texture.
                if (component == null)
                {
                    component = cachedObj.gameObject.AddComponent<UITexture>();

                    DebugEx.LogWarningF("Set Components : {0}", cachedObj.name);
                }

                string[] samePatternName = cachedObj.name.Split('_');

                bool IsSet = false;
                foreach (FieldInfo f in valList_Texture)
                {
                    string[] patternName = f.Name.Split('_');
                    if (samePatternName[1] == patternName[1])
                    {
                        f.SetValue(this, component);

                        IsSet = true;
                        break;
                    }
                }

                if (!IsSet)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", cachedObj.name);
                }
            }
        }
    }

    void Initialize_Toggle()
    {
        foreach (Transform cachedObj in objList_Toggle)
        {
            if (cachedObj.name.Contains(prefix))
            {
                UIToggle component = cachedObj.GetComponent<UIToggle>();

                // A missing UIToggle is logged as an error, leaving the field null.
                if (component != null)
                {
                    string[] samePatternName = cachedObj.name.Split('_');

                    bool IsSet = false;
                    foreach (FieldInfo f in valList_Toggle)
                    {
                        string[] patternName = f.Name.Split('_');
                        if (samePatternName[1] == patternName[1])
                        {
                            f.SetValue(this, component);

                            IsSet = true;
                            break;
                        }
                    }

                    if (!IsSet)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", cachedObj.name);
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", cachedObj.name);
                }
            }
        }
    }

    void Initialize_Input()
    {
        foreach (Transform cachedObj in objList_Input)
        {
            if (cachedObj.name.Contains(prefix))
            {
                UIInput component = cachedObj.GetComponent<UIInput>();

                // A missing UIInput is logged as an error, leaving the field null.
                if (component != null)
                {
                    string[] samePatternName = cachedObj.name.Split('_');

                    bool IsSet = false;
                    foreach (FieldInfo f in valList_Input)
                    {
                        string[] patternName = f.Name.Split('_');
                        if (samePatternName[1] == patternName[1])
                        {
                            f.SetValue(this, component);

                            IsSet = true;
                            break;
                        }
                    }

                    if (!IsSet)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", cachedObj.name);
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", cachedObj.name);
                }
            }
        }
    }

    void Initialize_DragPanel()
    {
        foreach (Transform cachedObj in objList_DragPanel)
        {
            if (cachedObj.name.Contains(prefix))
            {
                CustomDraggablePanel component = cachedObj.GetComponent<CustomDraggablePanel>();

                // The drag panel must already carry CustomDraggablePanel; otherwise drg_MemberList
                // stays null and Setting_DragPanel returns early.
                if (component != null)
                {
                    string[] samePatternName = cachedObj.name.Split('_');

                    bool IsSet = false;
                    foreach (FieldInfo f in valList_DragPanel)
                    {
                        string[] patternName = f.Name.Split('_');
                        if (samePatternName[1] == patternName[1])
                        {
                            f.SetValue(this, component);

                            IsSet = true;
                            break;
                        }
                    }

                    if (!IsSet)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", cachedObj.name);
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", cachedObj.name);
                }
            }
        }
    }

    void Initialize_Popup()
    {
        // Popup prefabs are fetched by name from the main-menu prefab set; this code expects a
        // GameObject with the matching component on it.
        GameObject gradePopup = GlobalVariables.Instance.Load_MainMenuPrefabs("UI_016_910_FleetPopup_Grade");

        pop_Grade = gradePopup.GetComponent<UI_016_910_FleetPopup_Grade>();
        // Parented under the Popup panel found in Initialize_BasePanelScript, then hidden until a
        // button or member tap opens it.
        pop_Grade.transform.parent = Popups_Parent;
        pop_Grade.gameObject.SetActive(false);

        GameObject sortPopup = GlobalVariables.Instance.Load_MainMenuPrefabs("UI_016_940_FleetPopup_MemberSort");

        pop_FleetMemberSort = sortPopup.GetComponent<UI_016_940_FleetPopup_MemberSort>();
        pop_FleetMemberSort.transform.parent = Popups_Parent;
        pop_FleetMemberSort.gameObject.SetActive(false);
    }
    #endregion Initialize Method.

    #region SettingData Method.
    /// <summary>
    /// Setting Text, ImageSprite, ObjectData, etc...
    /// </summary>
    void SettingData()
    {
        // Safe to call repeatedly: the button handlers are cleared before being re-added, and the
        // list is emptied before it is rebuilt.
        Setting_Label();
        Setting_Button();
        Setting_Sprite();
        Setting_Texture();
        Setting_Toggle();
        Setting_Input();
        Setting_DragPanel();

        Setting_Popup();
    }

    void Setting_Label()
    {
        // Resets the button text to the default sort label each time SettingData runs.
        // SetSortOption sets its own text but then calls SettingData, so that text is replaced by
        // this one.
        lbl_SortBtn.text = LanguageData.UIString(LanguageKey.FriendSortBtn);
    }

    void Setting_Button()
    {
        // Clearing first keeps SettingData's repeated calls from stacking duplicate click
        // handlers.
        btn_Sort.onClick.Clear();
        EventDelegate.Add(btn_Sort.onClick, OnClicked_SortBtn);

        btn_PopupBlock.onClick.Clear();
        EventDelegate.Add(btn_PopupBlock.onClick, OnClicked_PopupBlockBtn);
        // Starts hidden, so isPopupOpen reads false until a popup is opened.
        btn_PopupBlock.gameObject.SetActive(false);
    }

    void Setting_Sprite()
    {
    }

    void Setting_Texture()
    {
    }

    void Setting_Toggle()
    {
    }

    void Setting_Input()
    {
    }

    void Setting_DragPanel()
    {
        // Returns without touching the list when reflection found no drag panel.
        if (drg_MemberList == null)
        {
            return;
        }

        // Each list row is built from this template, and the row builder below reads a
        // UI_016_011_FleetMember_MemberItem component from every row.
        drg_MemberList.TemplatePrefab = (ResourceManager.Instance.LoadAsset("MainMenuPrefabs", "UI_016_011_FleetMember_MemberItem", typeof(GameObject)) as GameObject);

        bool bIsMaster = false;

        List<_FleetPCInfo> members = new List<_FleetPCInfo>();
        foreach(_FleetPCInfo member in UserData.Instance.m_FleetMemeberList)
        {
            // Members with the waiting type are kept only when the current user is the fleet's
            // master by _id. For everyone else, waiting applicants are left out and all other
            // members are shown.
            if(member.nMemberType != (int)Fleet_MemberType.Fleet_MemberType_Waiting || UserData.Instance.m_FleetInfo.m_Member.m_Master._id == UserData.Instance.PCInfo._id)
            {
                members.Add(member);
            }

			// The current user's own entry sets bIsMaster to true when its type is SubMaster or
			// Master. The flag is passed to every row, so a sub-master gets it too, even though
			// only the master sees waiting members.
			if(member._id == UserData.Instance.PCInfo._id)
            {
				if(member.nMemberType == (int)Fleet_MemberType.Fleet_MemberType_SubMaster 
                || member.nMemberType == (int)Fleet_MemberType.Fleet_MemberType_Master)
                {
                    bIsMaster = true;
                }
            }
        }
        // Clears rows from any earlier call before Init builds members.Count new ones.
        drg_MemberList.RemoveAll();
        // The callback captures the filtered members list and bIsMaster. The index it receives is
        // a position in that filtered list, not in UserData's list.
        drg_MemberList.Init(members.Count, delegate(UIListItem item, int index)
        {
            UI_016_011_FleetMember_MemberItem itemTemplate = item.Target.GetComponent<UI_016_011_FleetMember_MemberItem>();
            itemTemplate.SetData(members[index], bIsMaster);
        });

        // Scrolls back to the start each time the list is rebuilt, including after a re-sort.
        drg_MemberList.ResetPosition();
    }

    void Setting_Popup()
    {
    }
    #endregion SettingData Method.

    #region Network.

    void RequestData()
    {
        LoadingSpinner.Instance.Show();
        // The spinner is hidden as soon as any reply arrives. A null or failed reply changes
        // nothing in UserData and leaves the list as Start drew it.
        NetworkManager.GetMyFleetInfo((p) =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_MyFleet_Info protocol = p as MSGSM_MyFleet_Info;

            if (protocol != null && protocol.MSGHeader.bResult)
            {
                // The reply replaces the shared fleet info and member list in UserData, and the
                // row filter and sort code reads those same objects.
                UserData.Instance.m_FleetInfo = protocol.m_Data.FleetInfo;
                UserData.Instance.m_FleetMemeberList = protocol.m_Data.FleetMemberList;

                SettingData();
            }
        });
    }
    #endregion Network.

    #region Event Method.
    void OnClicked_SortBtn()
    {
        // Shows the block button along with the sort popup, so isPopupOpen turns true while the
        // popup is up.
        btn_PopupBlock.gameObject.SetActive(true);
        pop_FleetMemberSort.gameObject.SetActive(true);
    }

    void OnClicked_PopupBlockBtn()
    {
    }

    public void ClosePopup()
    {
        // Hides both popups whichever one was open, plus the block button, so isPopupOpen reads
        // false afterwards.
        pop_Grade.gameObject.SetActive(false);
        pop_FleetMemberSort.gameObject.SetActive(false);
        btn_PopupBlock.gameObject.SetActive(false);
    }

    /// <summary>
    /// Sorts UserData.Instance.m_FleetMemeberList in place and then rebuilds the list.
    /// Setting_DragPanel keeps that order when it filters. Even indices sort ascending by their key
    /// except 0; odd ones sort descending except 1. Any index outside 0–7 skips the sort but still
    /// rebuilds.
    /// </summary>
    public void SetSortOption(int sortIdx)
    {
        switch (sortIdx)
        {
            // Returns 1 when a has the lower nMemberType, so higher types come first; types 1 and
            // 3 end up ordered 3 then 1.
            case 0:
                lbl_SortBtn.text = string.Format("▲{0}", LanguageData.UIString(LanguageKey.Fleet_Sort_Grade));
                UserData.Instance.m_FleetMemeberList.Sort(delegate(_FleetPCInfo a, _FleetPCInfo b)
                {
                    if (a.nMemberType < b.nMemberType)
                    {
                        return 1;
                    }
                    else if (a.nMemberType > b.nMemberType)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                });
                break;
            // The reverse of case 0: lower nMemberType values come first.
            case 1:
                lbl_SortBtn.text = string.Format("▼{0}", LanguageData.UIString(LanguageKey.Fleet_Sort_Grade));
                UserData.Instance.m_FleetMemeberList.Sort(delegate(_FleetPCInfo a, _FleetPCInfo b)
                {
                    if (a.nMemberType < b.nMemberType)
                    {
                        return -1;
                    }
                    else if (a.nMemberType > b.nMemberType)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                });
                break;
            // Smaller nLastLogin values come first.
            case 2:
                lbl_SortBtn.text = string.Format("▲{0}", LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn));
                UserData.Instance.m_FleetMemeberList.Sort(delegate(_FleetPCInfo a, _FleetPCInfo b)
                {
                    if (a.nLastLogin > b.nLastLogin)
                    {
                        return 1;
                    }
                    else if (a.nLastLogin < b.nLastLogin)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                });
                break;
            // Larger nLastLogin values come first.
            case 3:
                lbl_SortBtn.text = string.Format("▼{0}", LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn));
                UserData.Instance.m_FleetMemeberList.Sort(delegate(_FleetPCInfo a, _FleetPCInfo b)
                {
                    if (a.nLastLogin > b.nLastLogin)
                    {
                        return -1;
                    }
                    else if (a.nLastLogin < b.nLastLogin)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                });
                break;
            // Orders by nLevel ascending, breaking ties with nExp ascending. Level 5 / exp 10
            // comes before level 5 / exp 20, which comes before level 6 / exp 0.
            case 4:
                lbl_SortBtn.text = string.Format("▲{0}", LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn));
                UserData.Instance.m_FleetMemeberList.Sort(delegate(_FleetPCInfo a, _FleetPCInfo b)
                {
                    // Exp only matters when levels are equal; a higher level always outranks more
                    // exp.
                    if (a.m_Data.nLevel != b.m_Data.nLevel)
                    {
                        if (a.m_Data.nLevel > b.m_Data.nLevel)
                        {
                            return 1;
                        }
                        else
                        {
                            return -1;
                        }
                    }
                    else
                    {
                        if (a.m_Data.nExp > b.m_Data.nExp)
                        {
                            return 1;
                        }
                        else if (a.m_Data.nExp < b.m_Data.nExp)
                        {
                            return -1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                });
                break;
            // Same keys as case 4, reversed: highest level first, then highest exp within a level.
            case 5:
                lbl_SortBtn.text = string.Format("▼{0}", LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn));
                UserData.Instance.m_FleetMemeberList.Sort(delegate(_FleetPCInfo a, _FleetPCInfo b)
                {
                    if (a.m_Data.nLevel != b.m_Data.nLevel)
                    {
                        if (a.m_Data.nLevel > b.m_Data.nLevel)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        if (a.m_Data.nExp > b.m_Data.nExp)
                        {
                            return -1;
                        }
                        else if (a.m_Data.nExp < b.m_Data.nExp)
                        {
                            return 1;
                        }
                        else
                        {
                            return 0;
                        }
                    }
                });
                break;
            // Lower nFleetPoint values come first.
            case 6:
                lbl_SortBtn.text = string.Format("▲{0}", LanguageData.UIString(LanguageKey.Fleet_Sort_Score));
                UserData.Instance.m_FleetMemeberList.Sort(delegate(_FleetPCInfo a, _FleetPCInfo b)
                {
                    if (a.m_Data.nFleetPoint > b.m_Data.nFleetPoint)
                    {
                        return 1;
                    }
                    else if (a.m_Data.nFleetPoint < b.m_Data.nFleetPoint)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                });
                break;
            // Higher nFleetPoint values come first.
            case 7:
                lbl_SortBtn.text = string.Format("▼{0}", LanguageData.UIString(LanguageKey.Fleet_Sort_Score));
                UserData.Instance.m_FleetMemeberList.Sort(delegate(_FleetPCInfo a, _FleetPCInfo b)
                {
                    if (a.m_Data.nFleetPoint > b.m_Data.nFleetPoint)
                    {
                        return -1;
                    }
                    else if (a.m_Data.nFleetPoint < b.m_Data.nFleetPoint)
                    {
                        return 1;
                    }
                    else
                    {
                        return 0;
                    }
                });
                break;
        }
        // Rebuilding the rows shows the new order. SettingData also resets lbl_SortBtn to the
        // default text, overwriting the label set above.
        SettingData();
    }

    /// <summary>
    /// Opens the grade popup only when the current user's own entry is in the member list. If it is
    /// missing, the tap does nothing.
    /// </summary>
    public void SelectMember(_FleetPCInfo member)
    {
        _FleetPCInfo my = null;
        // The linear search stops at the first entry with the user's _id.
        foreach(_FleetPCInfo m in UserData.Instance.m_FleetMemeberList)
        {
            if(m._id == UserData.Instance.PCInfo._id)
            {
                my = m;
                break;
            }
        }

        if(my != null)
        {
            btn_PopupBlock.gameObject.SetActive(true);
            pop_Grade.gameObject.SetActive(true);
            // The grade popup gets the tapped member and the user's own entry together.
            pop_Grade.SetData(member, my);
        }
    }

    /// <summary>
    /// Applies a grade change, a dismissal or leaving the fleet, each behind a confirmation.
    /// bIsMine picks the leave path, which ignores nType. Otherwise nType of -1 means dismissal,
    /// and any other value is the grade to appoint.
    /// </summary>
    public void SetMemberGrade(_FleetPCInfo target, int nType, bool bIsMine)
    {
        // Choosing the grade the target already holds does nothing and sends no request.
        if (target.nMemberType == nType)
        {
            return;
        }

        if (!bIsMine)
        {
            string desc = string.Empty;

            string szGrade = string.Empty;
            // Only the four named grades get a label. -1 or any other value leaves szGrade empty;
            // -1 uses the fire text instead.
            switch ((Fleet_MemberType)nType)
            {
            case Fleet_MemberType.Fleet_MemberType_Newbie:
                szGrade = LanguageData.UIString(LanguageKey.Fleet_Grade_Newbie);
                break;
            case Fleet_MemberType.Fleet_MemberType_Member:
                szGrade = LanguageData.UIString(LanguageKey.Fleet_Grade_Member);
                break;
            case Fleet_MemberType.Fleet_MemberType_SubMaster:
                szGrade = LanguageData.UIString(LanguageKey.Fleet_Grade_SubMaster);
                break;
            case Fleet_MemberType.Fleet_MemberType_Master:
                szGrade = LanguageData.UIString(LanguageKey.Fleet_Grade_Master);
                break;
            }

			if (nType != -1)
            {
                desc = LanguageData.UIString(LanguageKey.Fleet_Grade_Change, target.szNickName, szGrade);
            }
            else
            {
                desc = LanguageData.UIString(LanguageKey.Fleet_GradeChange_Fire, target.szNickName);
            }

            // The appoint request is sent only from the delegate handed to this confirmation
            // popup, so nothing reaches the server unless that delegate runs.
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Grade), desc, delegate()
            {
                LoadingSpinner.Instance.Show();
                // The same FleetAppoint call serves both promotion and dismissal; -1 is passed
                // through as the type.
                NetworkManager.FleetAppoint(target._id, nType, (p) => 
                {
                    LoadingSpinner.Instance.Hide();

					MSGSM_Fleet_Appoint protocol = p as MSGSM_Fleet_Appoint;

					// A null or failed reply only hides the spinner. No message is shown and the
					// list is left as it was.
					if (protocol != null && protocol.MSGHeader.bResult)
					{
						if (nType != -1)
						{
							// The success text is rebuilt from the captured szGrade. The delegate
							// in the fourth slot switches to the fleet main panel rather than
							// refreshing this list.
							CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Grade), LanguageData.UIString(LanguageKey.Fleet_Grade_Change, target.szNickName, szGrade), null, delegate() 
							{ 
								MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FLEET_MAIN);
							}, false);
						}
						else
						{
							CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Grade), LanguageData.UIString(LanguageKey.Fleet_Fire_Result, target.szNickName), null, delegate() 
							{ 
								MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FLEET_MAIN);
							}, false);
						}
					}
				});
            }, null, false);
        }
        else
        {
            // Leaving is confirmed first; FleetLeave runs only from the delegate given to this
            // popup.
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_Secession), LanguageData.UIString(LanguageKey.Fleet_Request_Secession), delegate()
            {
                LoadingSpinner.Instance.Show();
                NetworkManager.FleetLeave((p) => 
                {
                    LoadingSpinner.Instance.Hide();

                    MSGSM_Fleet_Leave protocol = p as MSGSM_Fleet_Leave;

                    if (protocol != null && protocol.MSGHeader.bResult)
                    {
                        // On success the result popup is shown, and the code below runs straight
                        // after it.
                        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Fleet_Title_Secession), LanguageData.UIString(LanguageKey.Fleet_Secession_Complete), null, null, false);

                        // Fleet state in UserData is reset to a fresh _FleetInfo and an empty
                        // member list, so screens reading it afterwards see no fleet.
                        UserData.Instance.m_FleetInfo = new _FleetInfo();
                        UserData.Instance.m_FleetMemeberList.Clear();

                        // The user goes back to the main panel instead of any fleet screen, since
                        // they no longer belong to a fleet.
                        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
                    }
                });
            }, null, false);
        }
    }

    #endregion Event Method.
}

/*
 * Shows the player's fleet summary: name, leader, member count, score, fund, level and level bar,
 * country and insignia sprites. It also shows a scrollable member list and opens a notice popup.
 * Awake binds the private NGUI fields by reflection, matching child object names to field names,
 * then loads the popup and sends a fleet info request. Start fills the widgets from the fleet data
 * cached in UserData. The request callback stores the server's fleet info and member list in
 * UserData and fills the widgets again, so every Setting step must give the same result when run
 * more than once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;



    /// <summary>
    /// Hooks into the BasePanel lifecycle through the Awake, Start, ShowPanel and HidePanel
    /// overrides. Its widget fields stay null until the reflection binding in Initialize assigns
    /// them.
    /// </summary>
    public class UI_016_000_FleetMain : BasePanel
        {

                /// <summary>
                /// The last '_' segment of the runtime type name, set in Awake. The binding steps
                /// skip any child whose name lacks it, so only this panel's objects are assigned.
                /// For this class it is "FleetMain".
                /// </summary>
                private string prefix;

                /// <summary>
                /// The widget fields below are filled only by reflection. The text after the
                /// field's first '_' (e.g. "Name" in lbl_Name) must equal the second '_' segment of
                /// a child object's name, or the field stays null.
                /// </summary>
                private UILabel lbl_Name;
                private UILabel lbl_LeaderName;
                private UILabel lbl_MemberCount;
                private UILabel lbl_Score;
                private UILabel lbl_Fund;
                private UILabel lbl_Level;
                private UILabel lbl_NoticeBtn;
                private UIButton btn_Level;
                private UIButton btn_Member;
                private UIButton btn_Notice;
                private UIButton btn_PopupBlock;
                private UISprite spr_Insignia;
                private UISprite spr_Country;
                private UISprite spr_Level;
                private CustomDraggablePanel drg_MemberList;

                /// <summary>
                /// Created in Initialize_Popup. OnClicked_NoticeBtn opens it together with the
                /// block button, and ClosePopup hides both again.
                /// </summary>
                private UI_016_950_FleetPopup_Notice pop_Notice;

  #region Variable_Initialize

                Hashtable hash = new Hashtable();
                /// <summary>
                /// Fields of each widget type, collected by Initialize_FieldsInfo and only used
                /// during binding. Initialize_CheckList clears each list when its count equals the
                /// matching object list.
                /// </summary>
                private List<FieldInfo> valList_Label = new List<FieldInfo>();
                private List<FieldInfo> valList_Button = new List<FieldInfo>();
                private List<FieldInfo> valList_Sprite = new List<FieldInfo>();
                private List<FieldInfo> valList_Texture = new List<FieldInfo>();
                private List<FieldInfo> valList_Toggle = new List<FieldInfo>();
                private List<FieldInfo> valList_DragPanel = new List<FieldInfo>();
                private List<FieldInfo> valList_Input = new List<FieldInfo>();

                /// <summary>
                /// Child transforms whose names contain a type's suffix, gathered from the whole
                /// hierarchy. That includes children belonging to other panels, and one child can
                /// sit in several lists.
                /// </summary>
                private List<Transform> objList_Label = new List<Transform>();
                private List<Transform> objList_Button = new List<Transform>();
                private List<Transform> objList_Sprite = new List<Transform>();
                private List<Transform> objList_Texture = new List<Transform>();
                private List<Transform> objList_Toggle = new List<Transform>();
                private List<Transform> objList_DragPanel = new List<Transform>();
                private List<Transform> objList_Input = new List<Transform>();
  #endregion Variable_Initialize

        #region Variable_Resource


        #endregion Variable_Resource

        #region Variable_Normal

                 private readonly int nBarMinValue = 40;                 // Bar 값 최소/최대
                 private readonly int nBarMaxValue = 100;


        #endregion Variable_Normal

        #region Variable_Object


        #endregion Variable_Object

        #region Properties
                /// <summary>
                /// True while the popup block button is active. OnClicked_NoticeBtn turns it on
                /// with the notice popup, and ClosePopup and Setting_Button turn it off, so it
                /// follows the popup's visibility. It needs btn_PopupBlock to have been bound in
                /// Awake.
                /// </summary>
                public   bool                                 isPopupOpen          { get { return btn_PopupBlock.gameObject.activeInHierarchy; } }
        #endregion Properties

        //=========================================================================================================================================================
        // Method
        //=========================================================================================================================================================
    #region Base_Method

            protected override void Awake()
            {
                // For example, "UI_016_000_FleetMain" splits into four parts and the last,
                // "FleetMain", becomes the prefix. A namespace before the name does not change the
                // last part. It must be set before Initialize, whose binding steps filter children
                // by it.
                string[] tmp = GetType().ToString().Split('_');
                prefix = tmp[tmp.Length - 1];


                Initialize();

                // Sent after binding so the callback's SettingData finds the fields assigned. If
                // the reply comes after Start, the widgets are filled twice: first from cached
                // UserData, then from the server data.
                RequestData();

            }


            protected override void Start()
            {
                base.Start();

                // Fills the widgets from whatever UserData holds right now. RequestData's callback
                // repeats this once fresh data arrives.
                SettingData();
            }

            public override void ShowPanel()
            {
                base.ShowPanel();

                // Runs on every show: it selects the Friend tab, shows the shared title with the
                // fleet caption, and hides the VIP button. HidePanel only hides the title again.
                MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Friend);
                MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Community_Fleet_Btn), string.Empty, true);
                MainMenuPanelManager.Instance.CommonTitle.Show(true);

                MainMenuPanelManager.Instance.VIPBtn.HideVIPBtn();
            }

            public override void HidePanel()
            {
                base.HidePanel();

                MainMenuPanelManager.Instance.CommonTitle.Show(false);
            }



  #endregion Base_Method


        //=========================================================================================================================================================

    #region Initialization_Method

            private void Initialize()
            {
                // Must come first, because Initialize_Popup parents the popup under the
                // Popups_Parent found here.
                Initialize_BasePanelScript();

                // Both the field lists and the object lists must be filled before the per-type
                // binding steps read them. Initialize_CheckList runs last because it clears them.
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

            /// <summary>
            /// 패널 공통 기본 스크립트 초기화
            /// </summary>
            private void Initialize_BasePanelScript()
            {
                // Only fills what the prefab left unset. BGM defaults to the clip named BGM_Main,
                // and UIObj and Popups_Parent come from child UIPanels named exactly "UI" and
                // "Popup".
                if(BGM == null)
                {
                    BGM = new AudioClipName();
                    BGM.clipName = "BGM_Main";
                }


                if (UIObj == null)
                {
                    UIPanel[] panels = transform.GetComponentsInChildren<UIPanel>();

                    foreach (UIPanel panel in panels)
                    {
                        if (panel.gameObject.name == "UI")
                            UIObj = panel.gameObject;
                        else if (panel.gameObject.name == "Popup")
                            Popups_Parent = panel.transform;

                        // Stops scanning once both are found. If either name is absent, the loop
                        // ends with that member still null.
                        if (UIObj != null && Popups_Parent != null) break;
                    }
                }
            }

            /// <summary>
            /// Value의 Field Data 초기화
            /// </summary>
            private void Initialize_FieldsInfo()
            {
                // Matching uses exact type equality, so a field whose type derives from one of
                // these widget types is not collected.
                FieldInfo[] fields = GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

                foreach (FieldInfo field in fields)
                {
                    if (field.FieldType == typeof(UILabel))             valList_Label.Add(field);
                    else if (field.FieldType == typeof(UIButton))       valList_Button.Add(field);
                    else if (field.FieldType == typeof(UISprite))       valList_Sprite.Add(field);
                    else if (field.FieldType == typeof(UITexture))      valList_Texture.Add(field);
                    else if (field.FieldType == typeof(UIToggle))       valList_Toggle.Add(field);
                    else if (field.FieldType == typeof(UIInput))        valList_Input.Add(field);
                    else if (field.FieldType == typeof(CustomDraggablePanel))   valList_DragPanel.Add(field);
                }
            }

            /// <summary>
            /// Object Transform 초기화
            /// </summary>
            private void Initialize_ObjectsInfo()
            {
                // With no argument, GetComponentsInChildren returns this object's own transform
                // plus active children only. Inactive children are therefore never bound, and
                // neither is the popup, which is loaded later.
                Transform[] childs = transform.GetComponentsInChildren<Transform>();

                foreach (Transform child in childs)
                {
                    // These are separate ifs rather than else-if, so a name containing two
                    // suffixes lands in both lists.
                    if (child.name.Contains(Suffix.Label))          objList_Label.Add(child);
                    if (child.name.Contains(Suffix.Button))         objList_Button.Add(child);
                    if (child.name.Contains(Suffix.Sprite))         objList_Sprite.Add(child);
                    if (child.name.Contains(Suffix.Texture))        objList_Texture.Add(child);
                    if (child.name.Contains(Suffix.Toggle))         objList_Toggle.Add(child);
                    if (child.name.Contains(Suffix.Input))          objList_Input.Add(child);
                    if (child.name.Contains(Suffix.DragPanel))      objList_DragPanel.Add(child);
                }
            }

            /// <summary>
            /// 초기화 작업 중 누락된 작업이 없는지 검사
            /// </summary>
            private void Initialize_CheckList()
            {
                // 정상적으로 초기화 되면 해당 리스트가 Clear되어 그 갯수가 0일 것임

                if (valList_Label.Count == objList_Label.Count)             { valList_Label.Clear(); objList_Label.Clear(); }
                else     DebugEx.LogWarningF("Missmatch UILabel : Value[{0}] / Object[{1}]",         valList_Label.Count,        objList_Label.Count);

                // Each check compares counts only. The object counts include children without this
                // panel's prefix, so equal counts do not prove every field was bound. On a
                // mismatch both lists stay filled and only a warning is logged.
                if (valList_Button.Count == objList_Button.Count)           { valList_Button.Clear(); objList_Button.Clear(); }
                else     DebugEx.LogWarningF("Missmatch UIButton : Value[{0}] / Object[{1}]",        valList_Button.Count,       objList_Button.Count);

                if (valList_Sprite.Count == objList_Sprite.Count)           { valList_Sprite.Clear(); objList_Sprite.Clear(); }
                else     DebugEx.LogWarningF("Missmatch UISprite : Value[{0}] / Object[{1}]",        valList_Sprite.Count,       objList_Sprite.Count);

                if (valList_Texture.Count == objList_Texture.Count)         { valList_Texture.Clear(); objList_Texture.Clear(); }
                else     DebugEx.LogWarningF("Missmatch UITexture : Value[{0}] / Object[{1}]",       valList_Texture.Count,      objList_Texture.Count);

                if (valList_Toggle.Count == objList_Toggle.Count)           { valList_Toggle.Clear(); objList_Toggle.Clear(); }
                else     DebugEx.LogWarningF("Missmatch UIToggle : Value[{0}] / Object[{1}]",        valList_Toggle.Count,       objList_Toggle.Count);

                if (valList_Input.Count == objList_Input.Count)             { valList_Input.Clear(); objList_Input.Clear(); }
                else     DebugEx.LogWarningF("Missmatch UIInput : Value[{0}] / Object[{1}]",         valList_Input.Count,        objList_Input.Count);

                if (valList_DragPanel.Count == objList_DragPanel.Count)     { valList_DragPanel.Clear(); objList_DragPanel.Clear(); }
                else     DebugEx.LogWarningF("Missmatch DragPanel : Value[{0}] / Object[{1}]",       valList_DragPanel.Count,    objList_DragPanel.Count);
            }

            /// <summary>
            /// UI 텍스트 초기화
            /// </summary>
            private void Initialize_Label()
            {
                foreach (Transform child in objList_Label)
                {
                    // Prefix를 포함하지 않으면 다른 패널의 오브젝트임으로 Pass
                    if (child.name.Contains(prefix) == false) continue;


                    // A child without a UILabel logs an error and binds nothing. Labels, unlike
                    // buttons and textures, are never created here.
                    UILabel lbl = child.GetComponent<UILabel>();

                    if (lbl != null)
                    {
                        // Binds the child to the first field whose second '_' segment equals its
                        // own, e.g. field lbl_Score matches a child whose name splits with "Score"
                        // at index 1. Both names need at least one '_' to have an index 1.
                        string[] tmp = child.name.Split('_');
                        bool bSet = false;
                        foreach (FieldInfo field in valList_Label)
                        {
                            string[] str = field.Name.Split('_');

                            if (tmp[1] == str[1])
                            {
                                field.SetValue(this, lbl);
                                bSet = true;
                                break;
                            }
                        }
                        // A prefixed child that matches no field only logs a warning. The lookup
                        // is case-sensitive.
                        if(bSet == false)
                        {
                            DebugEx.LogWarningF("Failed Set Value : {0}", child.name);
                        }
                    }
                    else
                    {
                        DebugEx.LogErrorF("Failed Get Component : {0}", child.name);
                    }

                }
            }

            /// <summary>
            /// UI 버튼 초기화
            /// </summary>
            private void Initialize_Button()
            {
                foreach (Transform child in objList_Button)
                {
                    // Prefix를 포함하지 않으면 다른 패널의 오브젝트임으로 Pass
                    if (child.name.Contains(prefix) == false) continue;


                    // A missing button is created rather than reported. A BoxCollider is added
                    // first if absent, because NGUI routes clicks through colliders; then a
                    // UIButton is added, and a warning is logged.
                    UIButton btn = child.GetComponent<UIButton>();
                    if (btn == null)
                    {
                        if (child.GetComponent<BoxCollider>() == null) child.gameObject.AddComponent<BoxCollider>();
                        btn = child.gameObject.AddComponent<UIButton>();
                        DebugEx.LogWarningF("Set Components : {0}", child.name);
                    }

                    // Each child sets the field on its own. If two children share a second
                    // segment, the later one in hierarchy order overwrites the earlier and ends up
                    // bound.
                    string[] tmp = child.name.Split('_');
                    bool bSet = false;
                    foreach (FieldInfo field in valList_Button)
                    {
                        string[] str = field.Name.Split('_');

                        if (tmp[1] == str[1])
                        {
                            field.SetValue(this, btn);
                            bSet = true;
                            break;
                        }
                    }
                    if (bSet == false)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", child.name);
                    }
                }
            }

            /// <summary>
            /// UI 스프라이트 초기화
            /// </summary>
            private void Initialize_Sprite()
            {
                foreach (Transform child in objList_Sprite)
                {
                    // Prefix를 포함하지 않으면 다른 패널의 오브젝트임으로 Pass
                    if (child.name.Contains(prefix) == false) continue;


                    // Same matching as labels; a child without a UISprite logs an error and is
                    // skipped.
                    UISprite spr = child.GetComponent<UISprite>();

                    if (spr != null)
                    {
                        string[] tmp = child.name.Split('_');
                        bool bSet = false;
                        foreach (FieldInfo field in valList_Sprite)
                        {
                            string[] str = field.Name.Split('_');

                            if (tmp[1] == str[1])
                            {
                                field.SetValue(this, spr);
                                bSet = true;
                                break;
                            }
                        }
                        if (bSet == false)
                        {
                            DebugEx.LogWarningF("Failed Set Value : {0}", child.name);
                        }
                    }
                    else
                    {
                        DebugEx.LogErrorF("Failed Get Component : {0}", child.name);
                    }
                }
            }

            /// <summary>
            /// UI 텍스쳐 초기화
            /// </summary>
            private void Initialize_Texture()
            {
                foreach (Transform child in objList_Texture)
                {
                    // Prefix를 포함하지 않으면 다른 패널의 오브젝트임으로 Pass
                    if (child.name.Contains(prefix) == false) continue;


                    // A missing UITexture is added with a warning. Unlike buttons, no collider is
                    // added.
                    UITexture tex = child.GetComponent<UITexture>();
                    if(tex ==  null)
                    {
                        tex = child.gameObject.AddComponent<UITexture>();
                        DebugEx.LogWarningF("Set Components : {0}", child.name);
                    }

                    string[] tmp = child.name.Split('_');
                    bool bSet = false;
                    foreach (FieldInfo field in valList_Texture)
                    {
                        string[] str = field.Name.Split('_');

                        if (tmp[1] == str[1])
                        {
                            field.SetValue(this, tex);
                            bSet = true;
                            break;
                        }
                    }
                    if (bSet == false)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", child.name);
                    }
                }
            }

            /// <summary>
            /// UI 토글 초기화
            /// </summary>
            private void Initialize_Toggle()
            {
                foreach (Transform child in objList_Toggle)
                {
                    // Prefix를 포함하지 않으면 다른 패널의 오브젝트임으로 Pass
                    if (child.name.Contains(prefix) == false) continue;


                    // Toggles follow the label pattern: a missing UIToggle is an error, not
                    // created.
                    UIToggle tgl = child.GetComponent<UIToggle>();

                    if (tgl != null)
                    {
                        string[] tmp = child.name.Split('_');
                        bool bSet = false;
                        foreach (FieldInfo field in valList_Toggle)
                        {
                            string[] str = field.Name.Split('_');

                            if (tmp[1] == str[1])
                            {
                                field.SetValue(this, tgl);
                                bSet = true;
                                break;
                            }
                        }
                        if (bSet == false)
                        {
                            DebugEx.LogWarningF("Failed Set Value : {0}", child.name);
                        }
                    }
                    else
                    {
                        DebugEx.LogErrorF("Failed Get Component : {0}", child.name);
                    }
                }
            }

            /// <summary>
            /// UI 인풋 초기화
            /// </summary>
            private void Initialize_Input()
            {
                foreach (Transform child in objList_Input)
                {
                    // Prefix를 포함하지 않으면 다른 패널의 오브젝트임으로 Pass
                    if (child.name.Contains(prefix) == false) continue;


                    // Inputs follow the label pattern: a missing UIInput is an error, not created.
                    UIInput input = child.GetComponent<UIInput>();

                    if (input != null)
                    {
                        string[] tmp = child.name.Split('_');
                        bool bSet = false;
                        foreach (FieldInfo field in valList_Input)
                        {
                            string[] str = field.Name.Split('_');

                            if (tmp[1] == str[1])
                            {
                                field.SetValue(this, input);
                                bSet = true;
                                break;
                            }
                        }
                        if (bSet == false)
                        {
                            DebugEx.LogWarningF("Failed Set Value : {0}", child.name);
                        }
                    }
                    else
                    {
                        DebugEx.LogErrorF("Failed Get Component : {0}", child.name);
                    }
                }
            }

            /// <summary>
            /// UI Drag 패널 초기화
            /// </summary>
            private void Initialize_DragPanel()
            {
                foreach (Transform child in objList_DragPanel)
                {
                    // Prefix를 포함하지 않으면 다른 패널의 오브젝트임으로 Pass
                    if (child.name.Contains(prefix) == false) continue;


                    // Binding this panel is what lets Setting_DragPanel fill the member list. If
                    // no child binds, that step returns early.
                    CustomDraggablePanel dragPanel = child.GetComponent<CustomDraggablePanel>();

                    if (dragPanel != null)
                    {
                        string[] tmp = child.name.Split('_');
                        bool bSet = false;
                        foreach (FieldInfo field in valList_DragPanel)
                        {
                            string[] str = field.Name.Split('_');

                            if (tmp[1] == str[1])
                            {
                                field.SetValue(this, dragPanel);
                                bSet = true;
                                break;
                            }
                        }
                        if (bSet == false)
                        {
                            DebugEx.LogWarningF("Failed Set Value : {0}", child.name);
                        }
                    }
                    else
                    {
                        DebugEx.LogErrorF("Failed Get Component : {0}", child.name);
                    }
                }
            }

            /// <summary>
            /// UI 팝업 초기화(Prototype사용)
            /// </summary>
            private void Initialize_Popup()
            {
                GameObject go = null;
                // Reparented under Popups_Parent so it belongs to the Popup panel, and deactivated
                // until the notice button opens it.
                go = GlobalVariables.Instance.Load_MainMenuPrefabs("UI_016_950_FleetPopup_Notice");
                pop_Notice =go.GetComponent<UI_016_950_FleetPopup_Notice>();
                pop_Notice.transform.parent = Popups_Parent;
                pop_Notice.gameObject.SetActive(false);
            }

  #endregion Initialization_Method


         //=========================================================================================================================================================


    #region Settings_Method

            private void SettingData()
            {
                // Called from Start and again from the RequestData callback. Each step overwrites
                // state rather than adding to it, so repeated calls end in the same state.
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
                // Reads the cached fleet info. Before RequestData succeeds, this is whatever
                // UserData held from earlier.
                _FleetInfo clan = UserData.Instance.m_FleetInfo;
                
                lbl_Name.text           = clan.szName;
                lbl_LeaderName.text     = clan.m_Member.m_Master.szNickName;
                // Current member count against the level's capacity, e.g. 12 members at a level
                // allowing 30 shows "12 / 30". The count includes members of type 100, which the
                // list rows leave out.
                lbl_MemberCount.text    = string.Format("{0} / {1}", UserData.Instance.m_FleetMemeberList.Count, GameData._FleetLevel.MaxMemberCount(clan.m_Status.nLevel));
                // "{0:N0}" adds group separators and drops decimals, e.g. 1234567 shows as
                // "1,234,567" in a culture that groups with commas.
                lbl_Score.text          = string.Format("{0:N0}", clan.m_Status.nFleetPoint);
                lbl_Fund.text           = string.Format("{0:N0}", clan.m_Status.nFleetMoney);
                lbl_Level.text          = LanguageData.UIString(LanguageKey.Main_Level_Format, clan.m_Status.nLevel);
                lbl_NoticeBtn.text      = LanguageData.UIString(LanguageKey.Menu_Item_NoticeBtn_Label);
            }

            private void Setting_Button()
            {
                // Clearing before Add stops handlers from stacking, since SettingData runs more
                // than once.
                btn_Level.onClick.Clear();
                EventDelegate.Add(btn_Level.onClick, new EventDelegate.Callback(OnClicked_LevelBtn));

                btn_Notice.onClick.Clear();
                EventDelegate.Add(btn_Notice.onClick, new EventDelegate.Callback(OnClicked_NoticeBtn));

                btn_Member.onClick.Clear();
                EventDelegate.Add(btn_Member.onClick, new EventDelegate.Callback(OnClicked_MemberCountBtn));

                btn_PopupBlock.onClick.Clear();
                EventDelegate.Add(btn_PopupBlock.onClick, new EventDelegate.Callback(OnClicked_PopupBlockBtn));
                // The block button starts hidden; OnClicked_NoticeBtn shows it along with the
                // popup.
                btn_PopupBlock.gameObject.SetActive(false);
            }

            private void Setting_Sprite()
            {
                // Sprite names come from the fleet's country code and mark index through FleetData
                // lookups.
                spr_Country.spriteName = FleetData.GetCountry(UserData.Instance.m_FleetInfo.nCountryCode);
                spr_Insignia.spriteName = FleetData.GetInsignia(UserData.Instance.m_FleetInfo.nMarkIdx);

                {
                    _FleetInfo clan = UserData.Instance.m_FleetInfo;

                    float per = 0.0f;
                    // A requirement of 0 leaves the ratio at 0, which avoids dividing by zero and
                    // shows a green bar at minimum width.
                    if (GameData._FleetLevel.NextLevelUp_Exp(clan.m_Status.nLevel) != 0)
                    { 
                        per = (float)clan.m_Status.nExp / (float)GameData._FleetLevel.NextLevelUp_Exp(clan.m_Status.nLevel);
                    }

                    // Yellow once exp reaches or passes the requirement, green below it.
                    if (Mathf.Min(1.0f, per) == 1.0f)
                    {
                        spr_Level.spriteName = "Fleet_Bar_Yellow01_Spr";
                    }
                    else
                    {
                        spr_Level.spriteName = "Fleet_Bar_Green01_Spr";
                    }
                    // Scales the 60-point span by the ratio: 500 of 1000 exp gives 40 + (int)(60 ×
                    // 0.5) = 70, and exactly 1000 gives 100. The ratio is used unclamped, so 1500
                    // of 1000 gives 130.
                    spr_Level.width = nBarMinValue + (int)((nBarMaxValue - nBarMinValue) * per);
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
                // Returns without touching the list when no child bound drg_MemberList.
                if (drg_MemberList == null)
                    return;

                // The row template is loaded only on the first call; later refreshes reuse it.
                if (drg_MemberList.TemplatePrefab == null)
                    drg_MemberList.TemplatePrefab = ResourceManager.Instance.LoadAsset("MainMenuPrefabs", "UI_016_001_FleetMain_MemberItem", typeof(GameObject)) as GameObject;


                // Members of type 100 get no row, but nMaxPoint is taken over every member,
                // including them. Each row receives it through SetData.
                int nMaxPoint = 0;
                List<_FleetPCInfo> members = new List<_FleetPCInfo>();
                foreach (_FleetPCInfo info in UserData.Instance.m_FleetMemeberList)
                {
                    if (info.nMemberType != 100)    members.Add(info);
                    if (nMaxPoint < info.m_Data.nFleetPoint)    nMaxPoint = info.m_Data.nFleetPoint;
                }

                drg_MemberList.RemoveAll();                                                         // 기존 리스트 삭제
                drg_MemberList.Init(members.Count, (item, index) =>                                 // 리스트 아이템 초기화
                {
                    // Looks up the row's data in the filtered members list captured by this call,
                    // not in m_FleetMemeberList, so indices follow the filtered order.
                    UI_016_001_FleetMain_MemberItem script = item.Target.GetComponent<UI_016_001_FleetMain_MemberItem>();
                    script.SetData(members[index], nMaxPoint);
                });
                drg_MemberList.ResetPosition();
                
            }

            private void Setting_Popup()
            {

            }

  #endregion Settings_Method


        //=========================================================================================================================================================


    #region Request_Method

            private void RequestData()
            {
                // The spinner hides on any reply. On a null or failed result, UserData and the
                // widgets keep their previous values.
                LoadingSpinner.Instance.Show();
                
                NetworkManager.GetMyFleetInfo((p) =>
                {
                    LoadingSpinner.Instance.Hide();
                    
                    MSGSM_MyFleet_Info msg = p as MSGSM_MyFleet_Info;
                    if(msg != null && msg.MSGHeader.bResult)
                    {
                        // Both server values are stored before SettingData, because every Setting
                        // step reads only from UserData.
                        UserData.Instance.m_FleetInfo           = msg.m_Data.FleetInfo;
                        UserData.Instance.m_FleetMemeberList    = msg.m_Data.FleetMemberList;
                        
                        SettingData();
                    }
                });
            }


  #endregion Request_Method

        //=========================================================================================================================================================

    #region Callback_Method

            void OnClicked_LevelBtn()
            {

            }

            void OnClicked_NoticeBtn()
            {
                // isAdmin is true only if the current player's entry has member type 0 or 1. If
                // the player is not in the list, it stays false.
                bool isAdmin = false;
                foreach(_FleetPCInfo info in UserData.Instance.m_FleetMemeberList)
                {
                    if(UserData.Instance.PCInfo._id == info._id)
                    {
                        if (info.nMemberType == 0 || info.nMemberType == 1) isAdmin = true;
                    }
                }

                // Showing the block button with the popup makes isPopupOpen report true.
                // ClosePopup hides both again.
                btn_PopupBlock.gameObject.SetActive(true);
                pop_Notice.gameObject.SetActive(true);
                pop_Notice.SetInformation(isAdmin);
            }

            void OnClicked_MemberCountBtn()
            {
                foreach (_FleetPCInfo member in UserData.Instance.m_FleetMemeberList)
                {
                    // Opens the member panel only if the current player is in the list with a type
                    // other than 100. Otherwise the click does nothing.
                    if(UserData.Instance.PCInfo._id == member._id && member.nMemberType != 100)
                    {
                        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FLEET_MEMBER);
                        break;
                    }
                }
            }

            void OnClicked_PopupBlockBtn()
            {

            }

  #endregion Callback_Method

            /// <summary>
            /// Reverses OnClicked_NoticeBtn by hiding the notice popup and the block button, so
            /// isPopupOpen becomes false.
            /// </summary>
            public void ClosePopup()
            {
                pop_Notice.gameObject.SetActive(false);
                btn_PopupBlock.gameObject.SetActive(false);
            }
 
        //=========================================================================================================================================================
        // End of Class
        //=========================================================================================================================================================
    }

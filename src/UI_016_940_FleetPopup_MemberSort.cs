/*
 * Drives a popup that offers eight sort choices for a fleet member list: grade, last login, rank
 * and score, each in an Up (▲) and a Down (▼) form. On Awake it finds its own widget fields by
 * reflection, scans child transforms by name, and gives each matching child's component to the
 * field whose second underscore segment equals the child's. Where a button or texture child lacks
 * its component, that component is added. Start, and any later SetData call, fill the labels with
 * localized text and hook each button to a handler. A click passes a sort code from 0 to 7 to the
 * parent UI_016_010_FleetMember and then asks it to close the popup.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// UI_Report_940 way of creation
/// </summary>
public class UI_016_940_FleetPopup_MemberSort : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the last underscore-separated part of the class name. Only children whose
    /// names contain it are bound to fields.
    /// </summary>
    private          string                  prefix;

    // Values (Object/Component)
    private UILabel lbl_Title;
    // Value (Labels)
    private UILabel lbl_GradeUpBtn;
    /// <summary>
    /// Each Up/Down label pair gets the same localized text in Setting_Label, with ▲ or ▼ in front.
    /// </summary>
    private UILabel lbl_GradeDownBtn;
    private UILabel lbl_LoginUpBtn;
    private UILabel lbl_LoginDownBtn;
    private UILabel lbl_RankUpBtn;
    private UILabel lbl_RankDownBtn;
    private UILabel lbl_ScoreUpBtn;
    private UILabel lbl_ScoreDownBtn;
    // Value (Buttons)
    private UIButton btn_GradeUp;
    /// <summary>
    /// Each button is bound by name in Initialize_Button and wired in Setting_Button to a handler
    /// that sends one sort code.
    /// </summary>
    private UIButton btn_GradeDown;
    private UIButton btn_LoginUp;
    private UIButton btn_LoginDown;
    private UIButton btn_RankUp;
    private UIButton btn_RankDown;
    private UIButton btn_ScoreUp;
    private UIButton btn_ScoreDown;

    private Hashtable                        hash                  = new Hashtable();
    // Value (List)
    private List<FieldInfo>                  valList_Label         = new List<FieldInfo>();
    /// <summary>
    /// These reflection lists and the Transform lists below are used only during Awake. They are
    /// filled by the two scans, read by the Initialize_ binders, then emptied by
    /// Initialize_CheckList when the counts of a pair agree.
    /// </summary>
    private List<FieldInfo>                  valList_Button        = new List<FieldInfo>();
    private List<FieldInfo>                  valList_Sprite        = new List<FieldInfo>();
    private List<FieldInfo>                  valList_Texture       = new List<FieldInfo>();
    private List<FieldInfo>                  valList_Toggle        = new List<FieldInfo>();
    private List<FieldInfo>                  valList_DragPanel     = new List<FieldInfo>();
    private List<FieldInfo>                  valList_Input         = new List<FieldInfo>();

    private List<Transform>                  objList_Label         = new List<Transform>();
    private List<Transform>                  objList_Button        = new List<Transform>();
    private List<Transform>                  objList_Sprite        = new List<Transform>();
    private List<Transform>                  objList_Texture       = new List<Transform>();
    private List<Transform>                  objList_Toggle        = new List<Transform>();
    private List<Transform>                  objList_DragPanel     = new List<Transform>();
    private List<Transform>                  objList_Input         = new List<Transform>();


    #region INITIALIZE FUNCTIONS
    /// <summary>
    /// Binding runs in Awake so the widget fields are set before Start calls SettingData, which
    /// uses them without null checks.
    /// </summary>
    void Awake()
    {
        // Example: "UI_016_940_FleetPopup_MemberSort" splits into five parts, and the last one,
        // "MemberSort", becomes the prefix.
        string[] sTemp = this.GetType().ToString().Split('_');
        prefix = sTemp[sTemp.Length - 1];

        Initialize();
    }

    void Start()
    {
        SettingData();
    }

    /// <summary>
    /// Order matters here. Both scans must fill the lists before the binders read them, and
    /// Initialize_CheckList must run last because it clears the lists it finds consistent.
    /// </summary>
    void Initialize()
    {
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

    /// <summary>
    /// Specified in this class described in get the class information
    /// </summary>
    void Initialize_FieldsInfo()
    {
        // NonPublic is included so the private lbl_ and btn_ fields are found. Matching is on the
        // exact field type, so this class yields nine UILabel fields and eight UIButton fields,
        // and the other lists stay empty.
        FieldInfo[] valueInfo = this.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        foreach (FieldInfo info in valueInfo)
        {
            if (info.FieldType == typeof(UILabel))
            {
                valList_Label.Add(info);
            }
            else if (info.FieldType == typeof(UIButton))
            {
                valList_Button.Add(info);
            }
            else if (info.FieldType == typeof(UISprite))
            {
                valList_Sprite.Add(info);
            }
            else if (info.FieldType == typeof(UITexture))
            {
                valList_Texture.Add(info);
            }
            else if (info.FieldType == typeof(UIToggle))
            {
                valList_Toggle.Add(info);
            }
            else if (info.FieldType == typeof(UIInput))
            {
                valList_Input.Add(info);
            }
            else if (info.FieldType == typeof(CustomDraggablePanel))
            {
                valList_DragPanel.Add(info);
            }
        }
    }

    /// <summary>
    /// Other hierarchy function
    /// </summary>
    void Initialize_ObjectsInfo()
    {
        // GetComponentsInChildren includes this object's own transform. By default it skips
        // inactive children, so a widget under a disabled object is neither listed nor bound.
        Transform[] objectInfo = GetComponentsInChildren<Transform>();
        foreach (Transform info in objectInfo)
        {
            // These are separate if tests, not else-if, so a name containing several suffixes goes
            // into each matching list.
            if (info.name.Contains(Suffix.Label))
            {
                objList_Label.Add(info);
            }
            if (info.name.Contains(Suffix.Button))
            {
                objList_Button.Add(info);
            }
            if (info.name.Contains(Suffix.Sprite))
            {
                objList_Sprite.Add(info);
            }
            if (info.name.Contains(Suffix.Texture))
            {
                objList_Texture.Add(info);
            }
            if (info.name.Contains(Suffix.Toggle))
            {
                objList_Toggle.Add(info);
            }
            if (info.name.Contains(Suffix.Input))
            {
                objList_Input.Add(info);
            }
            if (info.name.Contains(Suffix.DragPanel))
            {
                objList_DragPanel.Add(info);
            }
        }
    }

    /// <summary>
    /// To view the list and remove the test week(debug)
    /// </summary>
    void Initialize_CheckList()
    {
        // This runs after binding, so clearing only releases the lists. A mismatch changes nothing
        // and just logs both counts. The object count covers every child with the suffix,
        // including those later skipped for lacking the prefix.
        if (valList_Label.Count == objList_Label.Count)
        {
            valList_Label.Clear();
            objList_Label.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UILabel : Value[{0}] / Object[{1}]", new object[] { valList_Label.Count, objList_Label.Count });
        }
        if (valList_Button.Count == objList_Button.Count)
        {
            valList_Button.Clear();
            objList_Button.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UIButton : Value[{0}] / Object[{1}]", new object[] { valList_Button.Count, objList_Button.Count });
        }
        if (valList_Sprite.Count == objList_Sprite.Count)
        {
            valList_Sprite.Clear();
            objList_Sprite.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UISprite : Value[{0}] / Object[{1}]", new object[] { valList_Sprite.Count, objList_Sprite.Count });
        }
        if (valList_Texture.Count == objList_Texture.Count)
        {
            valList_Texture.Clear();
            objList_Texture.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UITexture : Value[{0}] / Object[{1}]", new object[] { valList_Texture.Count, objList_Texture.Count });
        }
        if (valList_Toggle.Count == objList_Toggle.Count)
        {
            valList_Toggle.Clear();
            objList_Toggle.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UIToggle : Value[{0}] / Object[{1}]", new object[] { valList_Toggle.Count, objList_Toggle.Count });
        }
        if (valList_Input.Count == objList_Input.Count)
        {
            valList_Input.Clear();
            objList_Input.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UIInput : Value[{0}] / Object[{1}]", new object[] { valList_Input.Count, objList_Input.Count });
        }
        if (valList_DragPanel.Count == objList_DragPanel.Count)
        {
            valList_DragPanel.Clear();
            objList_DragPanel.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch DragPanel : Value[{0}] / Object[{1}]", new object[] { valList_DragPanel.Count, objList_DragPanel.Count });
        }
    }

    /// <summary>
    /// Description Data(Label)
    /// </summary>   
    void Initialize_Label()
    {
        foreach (Transform info in objList_Label)
        {
            // A child whose name lacks the prefix is skipped here, although it was still counted
            // in objList_Label.
            if (info.name.Contains(prefix))
            {
                UILabel objectInfo = info.GetComponent<UILabel>();
                if (objectInfo != null)
                {
                    // Both names need at least one underscore, or index 1 is out of range and the
                    // exception stops Awake. Example: field lbl_GradeUpBtn splits to segment
                    // "GradeUpBtn", so a child whose second segment is exactly "GradeUpBtn" is
                    // assigned to it.
                    string[] arrTemp = info.name.Split('_');
                    bool isMatch = false;

                    foreach (FieldInfo valInfo in valList_Label)
                    {
                        string[] arrTemp2 = valInfo.Name.Split('_');
                        // The comparison is exact and case-sensitive, and the break means the
                        // first field with an equal segment takes the component.
                        if (arrTemp[1] == arrTemp2[1])       // 공백 제외(Cut_~~~)
                        {
                            valInfo.SetValue(this, objectInfo);
                            isMatch = true;
                            break;
                        }
                    }
                    // An unmatched child only logs a warning. The field it was meant for stays
                    // null, and Setting_Label would then throw on it.
                    if (!isMatch)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", new object[] { info.name });
                    }
                }
                else
                {
                    // Unlike buttons and textures, a missing UILabel is not created. The child is
                    // logged as an error and left unbound.
                    DebugEx.LogErrorF("Failed Get Component : {0}", new object[] { info.name });
                }
            }
        }
    }

    /// <summary>
    /// Description Data(Button)
    /// </summary>
    void Initialize_Button()
    {
        foreach (Transform info in objList_Button)
        {
            if (info.name.Contains(prefix))
            {
                UIButton objectInfo = info.GetComponent<UIButton>();
                if (objectInfo == null)
                {
                    // A UIButton receives clicks through a collider, so a BoxCollider is added
                    // first when none exists. An existing collider of this type is kept.
                    if (info.GetComponent<BoxCollider>() == null)
                    {
                        // Warring(UIButton Scanning Missing)
                        info.gameObject.AddComponent<BoxCollider>();
                    }
                    // The new UIButton is bound like a found one, and the warning records that it
                    // was created at runtime.
                    objectInfo = info.gameObject.AddComponent<UIButton>();
                    DebugEx.LogWarningF("Set Components : {0}", new object[] { info.name });
                }

                string[] arrTemp = info.name.Split('_');
                bool isMatch = false;

                foreach (FieldInfo valInfo in valList_Button)
                {
                    string[] arrTemp2 = valInfo.Name.Split('_');
                    // The name matching works the same way as in Initialize_Label: second segments
                    // must be equal, and the first equal field wins.
                    if (arrTemp[1] == arrTemp2[1])       // 공백 제외(Cut_~~~)
                    {
                        valInfo.SetValue(this, objectInfo);
                        isMatch = true;
                        break;
                    }
                }
                if (!isMatch)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", new object[] { info.name });
                }
            }
        }
    }

    /// <summary>
    /// Description Data(Sprite)
    /// </summary>
    void Initialize_Sprite()
    {
        foreach (Transform info in objList_Sprite)
        {
            if (info.name.Contains(prefix))
            {
                UISprite objectInfo = info.GetComponent<UISprite>();
                if (objectInfo != null)
                {
                    string[] arrTemp = info.name.Split('_');
                    bool isMatch = false;

                    foreach (FieldInfo valInfo in valList_Sprite)
                    {
                        string[] arrTemp2 = valInfo.Name.Split('_');
                        if (arrTemp[1] == arrTemp2[1])       // 공백 제외(Cut_~~~)
                        {
                            valInfo.SetValue(this, objectInfo);
                            isMatch = true;
                            break;
                        }
                    }
                    if (!isMatch)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", new object[] { info.name });
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", new object[] { info.name });
                }
            }
        }
    }

    /// <summary>
    /// Description Data(Texture)
    /// </summary>
    void Initialize_Texture()
    {
        foreach (Transform info in objList_Texture)
        {
            if (info.name.Contains(prefix))
            {
                UITexture objectInfo = info.GetComponent<UITexture>();
                // A missing UITexture is created on the spot, with only a warning, so texture
                // children always end up with a component to bind.
                if (objectInfo == null)
                {
                    objectInfo = info.gameObject.AddComponent<UITexture>();
                    DebugEx.LogWarningF("Set Components : {0}", new object[] { info.name });
                }

                string[] arrTemp = info.name.Split('_');
                bool isMatch = false;

                foreach (FieldInfo valInfo in valList_Texture)
                {
                    string[] arrTemp2 = valInfo.Name.Split('_');
                    if (arrTemp[1] == arrTemp2[1])       // 공백 제외(Cut_~~~)
                    {
                        valInfo.SetValue(this, objectInfo);
                        isMatch = true;
                        break;
                    }
                }
                if (!isMatch)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", new object[] { info.name });
                }
            }
        }
    }

    /// <summary>
    /// Description Data(Toggle)
    /// </summary>
    void Initialize_Toggle()
    {
        foreach (Transform info in objList_Toggle)
        {
            if (info.name.Contains(prefix))
            {
                // Toggles follow the label rule: a child without UIToggle is logged as an error
                // and not bound.
                UIToggle objectInfo = info.GetComponent<UIToggle>();
                if (objectInfo != null)
                {
                    string[] arrTemp = info.name.Split('_');
                    bool isMatch = false;

                    foreach (FieldInfo valInfo in valList_Toggle)
                    {
                        string[] arrTemp2 = valInfo.Name.Split('_');
                        if (arrTemp[1] == arrTemp2[1])       // 공백 제외(Cut_~~~)
                        {
                            valInfo.SetValue(this, objectInfo);
                            isMatch = true;
                            break;
                        }
                    }
                    if (!isMatch)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", new object[] { info.name });
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", new object[] { info.name });
                }
            }
        }
    }

    /// <summary>
    /// Description Data(Input)
    /// </summary>
    void Initialize_Input()
    {
        foreach (Transform info in objList_Input)
        {
            if (info.name.Contains(prefix))
            {
                // Inputs follow the label rule: no UIInput is added when absent.
                UIInput objectInfo = info.GetComponent<UIInput>();
                if (objectInfo != null)
                {
                    string[] arrTemp = info.name.Split('_');
                    bool isMatch = false;

                    foreach (FieldInfo valInfo in valList_Input)
                    {
                        string[] arrTemp2 = valInfo.Name.Split('_');
                        if (arrTemp[1] == arrTemp2[1])       // 공백 제외(Cut_~~~)
                        {
                            valInfo.SetValue(this, objectInfo);
                            isMatch = true;
                            break;
                        }
                    }
                    if (!isMatch)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", new object[] { info.name });
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", new object[] { info.name });
                }
            }
        }
    }

    /// <summary>
    /// Description Data(Drag Panel)
    /// </summary>
    void Initialize_DragPanel()
    {
        foreach (Transform info in objList_DragPanel)
        {
            if (info.name.Contains(prefix))
            {
                // Drag panels also need an existing CustomDraggablePanel. A child without one is
                // logged and skipped.
                CustomDraggablePanel objectInfo = info.GetComponent<CustomDraggablePanel>();
                if (objectInfo != null)
                {
                    string[] arrTemp = info.name.Split('_');
                    bool isMatch = false;

                    foreach (FieldInfo valInfo in valList_DragPanel)
                    {
                        string[] arrTemp2 = valInfo.Name.Split('_');
                        if (arrTemp[1] == arrTemp2[1])       // 공백 제외(Cut_~~~)
                        {
                            valInfo.SetValue(this, objectInfo);
                            isMatch = true;
                            break;
                        }
                    }
                    if (!isMatch)
                    {
                        DebugEx.LogWarningF("Failed Set Value : {0}", new object[] { info.name });
                    }
                }
                else
                {
                    DebugEx.LogErrorF("Failed Get Component : {0}", new object[] { info.name });
                }
            }
        }
    }
    #endregion // INITIALIZE FUNCTIONS


    #region Setting UI FUNCTIONS
    /// <summary>
    /// Setting UI data
    /// </summary>
    void SettingData()
    {
        // The sprite, texture, toggle, input and drag-panel steps have empty bodies, so only label
        // text and button handlers change here.
        Setting_Label();
        Setting_Button();
        Setting_Sprite();
        Setting_Texture();
        Setting_Toggle();
        Setting_Input();
        Setting_DragPanel();
    }

    void Setting_Label()
    {
        // The login and rank texts reuse the friend sort popup keys, while the title, grade and
        // score texts use fleet keys. The text is rebuilt from the language data on every call.
        lbl_Title.text           =  LanguageData.UIString(LanguageKey.Fleet_Title_MemberSort);
        lbl_GradeUpBtn.text      = "▲" + LanguageData.UIString(LanguageKey.Fleet_Sort_Grade);
        lbl_GradeDownBtn.text    = "▼" + LanguageData.UIString(LanguageKey.Fleet_Sort_Grade);
        lbl_LoginUpBtn.text      = "▲" + LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn);
        lbl_LoginDownBtn.text    = "▼" + LanguageData.UIString(LanguageKey.FriendSortPopup_LastLoginTime_Btn);
        lbl_RankUpBtn.text       = "▲" + LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn);
        lbl_RankDownBtn.text     = "▼" + LanguageData.UIString(LanguageKey.FriendSortPopup_Rank_Btn);
        lbl_ScoreUpBtn.text      = "▲" + LanguageData.UIString(LanguageKey.Fleet_Sort_Score);
        lbl_ScoreDownBtn.text    = "▼" + LanguageData.UIString(LanguageKey.Fleet_Sort_Score);
    }

    void Setting_Button()
    {
        // Clearing first means that calling SetData again still leaves one handler per button.
        // Without it, a click could send its sort code several times.
        btn_GradeUp.onClick.Clear();
        EventDelegate.Add(btn_GradeUp.onClick, OnClicked_GradeUpBtn);
        
        btn_GradeDown.onClick.Clear();
        EventDelegate.Add(btn_GradeDown.onClick, OnClicked_GradeDownBtn);
        
        btn_LoginUp.onClick.Clear();
        EventDelegate.Add(btn_LoginUp.onClick, OnClicked_LoginUpBtn);
        
        btn_LoginDown.onClick.Clear();
        EventDelegate.Add(btn_LoginDown.onClick, OnClicked_LoginDownBtn);
        
        btn_RankUp.onClick.Clear();
        EventDelegate.Add(btn_RankUp.onClick, OnClicked_RankUpBtn);
        
        btn_RankDown.onClick.Clear();
        EventDelegate.Add(btn_RankDown.onClick, OnClicked_RankDownBtn);
        
        btn_ScoreUp.onClick.Clear();
        EventDelegate.Add(btn_ScoreUp.onClick, OnClicked_ScoreUpBtn);
        
        btn_ScoreDown.onClick.Clear();
        EventDelegate.Add(btn_ScoreDown.onClick, OnClicked_ScoreDownBtn);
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

    }
    #endregion // Setting UI FUNCTIONS

    /// <summary>
    /// This repeats what Start does. It relies on Awake having bound the fields, and extra calls do
    /// not stack handlers because Setting_Button clears them first.
    /// </summary>
    public void SetData()
    {
        SettingData();
    }

    #region Message Event
    private void OnClicked_GradeUpBtn()
    {
        // The owning screen is looked up on every click rather than cached. With no
        // UI_016_010_FleetMember above this object, root is null and the next call throws.
        var root = GetComponentInParent<UI_016_010_FleetMember>();

        // Sort codes: even numbers are Up and odd numbers are Down. Codes 0–1 are grade, 2–3 last
        // login, 4–5 rank and 6–7 score. The option is set before ClosePopup, so it is stored
        // before the popup is closed.
        root.SetSortOption(0);
        root.ClosePopup();
    }

    private void OnClicked_GradeDownBtn()
    {
        var root = GetComponentInParent<UI_016_010_FleetMember>();

        // Code 1 is grade with ▼, the Down half of the grade pair.
        root.SetSortOption(1);
        root.ClosePopup();
    }

    private void OnClicked_LoginUpBtn()
    {
        var root = GetComponentInParent<UI_016_010_FleetMember>();

        // Code 2 is last login with ▲, and its label reuses the friend sort popup text.
        root.SetSortOption(2);
        root.ClosePopup();
    }

    private void OnClicked_LoginDownBtn()
    {
        var root = GetComponentInParent<UI_016_010_FleetMember>();

        // Code 3 is last login with ▼.
        root.SetSortOption(3);
        root.ClosePopup();
    }

    private void OnClicked_RankUpBtn()
    {
        var root = GetComponentInParent<UI_016_010_FleetMember>();

        // Code 4 is rank with ▲, and its label also comes from the friend sort popup key.
        root.SetSortOption(4);
        root.ClosePopup();
    }

    private void OnClicked_RankDownBtn()
    {
        var root = GetComponentInParent<UI_016_010_FleetMember>();

        // Code 5 is rank with ▼.
        root.SetSortOption(5);
        root.ClosePopup();
    }

    private void OnClicked_ScoreUpBtn()
    {
        var root = GetComponentInParent<UI_016_010_FleetMember>();

        // Code 6 is score with ▲.
        root.SetSortOption(6);
        root.ClosePopup();
    }

    private void OnClicked_ScoreDownBtn()
    {
        var root = GetComponentInParent<UI_016_010_FleetMember>();

        // Code 7 is score with ▼, the highest code this popup sends.
        root.SetSortOption(7);
        root.ClosePopup();
    }

    #endregion // Message Event
}

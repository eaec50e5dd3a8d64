/*
 * Runs a fleet notice popup whose UI references are found at run time by reflection and by naming
 * rules, not assigned by hand. Awake takes the last underscore segment of the class name as a
 * prefix. It gathers this class's instance fields by NGUI type and the child transforms by name
 * suffix. It then gives each child that contains the prefix to the field whose second underscore
 * segment matches. SettingData fills the texts from UserData's fleet notice and allows editing
 * according to bCanModified. It runs from Start, SetData, SetInformation and after a successful
 * save. The modify button sends the label text to the server, and the close button asks the parent
 * UI_016_000_FleetMain to close the popup.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

public class UI_016_950_FleetPopup_Notice : MonoBehaviour
{
    private Hashtable hash = new Hashtable(); 

    //<Field>
    private string prefix;
    private UILabel lbl_Title;
    private UILabel lbl_CloseBtn;//닫기 라벨
    private UILabel lbl_ModifiedBtn;//변경 라벨
    private UILabel lbl_Contents;

    private UIButton btn_Close;  //닫기 버튼
    private UIButton btn_Modified;

    private UIInput ipt_Contents;

    /// <summary>
    /// Controls whether the modify button is shown and whether the input accepts edits;
    /// SetInformation sets it.
    /// </summary>
    private bool bCanModified = false;

    //<Field>

    void Awake()
    {
        // GetType().ToString() gives "UI_016_950_FleetPopup_Notice", so the prefix is "Notice";
        // child objects must have it in their names to be bound.
        string[] obj_name = this.GetType().ToString().Split('_');
        prefix = obj_name[obj_name.Length - 1];

        Initialize();
    }

    void Start()
    {
        SettingData();
    }

    /// <summary>
    /// The val lists hold fields grouped by component type, and the matching obj lists hold child
    /// transforms grouped by name suffix.
    /// </summary>
    private List<FieldInfo> valList_Label = new List<FieldInfo>();
    private List<FieldInfo> valList_Button = new List<FieldInfo>();	
    private List<FieldInfo> valList_Sprite = new List<FieldInfo>();
    private List<FieldInfo> valList_Texture = new List<FieldInfo>();
    private List<FieldInfo> valList_Toggle = new List<FieldInfo>();
    private List<FieldInfo> valList_DragPanel = new List<FieldInfo>();
    private List<FieldInfo> valList_Input = new List<FieldInfo>();

    private List<Transform> objList_Label = new List<Transform>();
    private List<Transform> objList_Button = new List<Transform>();
    private List<Transform> objList_Sprite = new List<Transform>();
    private List<Transform> objList_Texture = new List<Transform>();
    private List<Transform> objList_Toggle = new List<Transform>();
    private List<Transform> objList_DragPanel = new List<Transform>();
    private List<Transform> objList_Input = new List<Transform>();

    /// <summary>
    /// Fields and objects are collected first because every binder reads those lists.
    /// Initialize_CheckList runs last, after binding, so a count mismatch only logs and leaves that
    /// pair of lists in place.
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

    void Initialize_FieldsInfo()
    {
        // NonPublic is needed because every UI field here is private. FieldType is compared for
        // exact equality, so fields declared as a subclass or base type are not collected.
        FieldInfo[] variables = this.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

        foreach (FieldInfo f in variables)
        {
            if (f.FieldType == typeof(UILabel))
                valList_Label.Add(f);
            else if (f.FieldType == typeof(UIButton))
                valList_Button.Add(f);
            else if (f.FieldType == typeof(UISprite))
                valList_Sprite.Add(f);
            else if (f.FieldType == typeof(UITexture))
                valList_Texture.Add(f);
            else if (f.FieldType == typeof(UIToggle))
                valList_Toggle.Add(f);
            else if (f.FieldType == typeof(UIInput))
                valList_Input.Add(f);
            else if (f.FieldType == typeof(CustomDraggablePanel))
                valList_DragPanel.Add(f);
        }
    }

    void Initialize_ObjectsInfo()
    {
        // By default GetComponentsInChildren skips inactive objects and includes this transform
        // itself.
        Transform[] _children = transform.GetComponentsInChildren<Transform>();

        foreach (Transform child in _children)
        {
            // The checks are independent ifs, so a name containing two suffixes joins two lists.
            if (child.name.Contains(Suffix.Label))
                objList_Label.Add(child);
            if (child.name.Contains(Suffix.Button))
                objList_Button.Add(child);
            if (child.name.Contains(Suffix.Sprite))
                objList_Sprite.Add(child);
            if (child.name.Contains(Suffix.Texture))
                objList_Texture.Add(child);
            if (child.name.Contains(Suffix.Toggle))
                objList_Toggle.Add(child);
            if (child.name.Contains(Suffix.Input))
                objList_Input.Add(child);

            if (child.name.Contains(Suffix.DragPanel))
                objList_DragPanel.Add(child);
        }
    }

    /// <summary>
    /// A matching count empties both lists; a mismatch logs the two counts and keeps them.
    /// </summary>
    void Initialize_CheckList()
    {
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
        foreach (Transform tf in objList_Label)
        {
            // Binding is by the second underscore-separated segment: field lbl_Title splits to
            // "lbl" and "Title", so a prefixed child whose name has "Title" at index 1 binds to
            // it. The first matching field wins, and a name without an underscore makes index 1
            // throw.
            if (tf.name.Contains(prefix))
            {
                UILabel label = tf.GetComponent<UILabel>();
                // A child with a label suffix but no UILabel logs an error and is skipped, leaving
                // its field null.
                if (label != null)
                {
                    string[] obj_name = tf.name.Split('_');

                    bool isInserted = false;

                    foreach (FieldInfo field in valList_Label)
                    {
                        string[] val_name = field.Name.Split('_');

                        if (obj_name[1] == val_name[1])
                        {
                            field.SetValue(this, label);
                            isInserted = true;
                            break;
                        }
                    }
                    if (!isInserted)
                        DebugEx.LogWarningF("Failed Set Value : {0}", tf.name);
                }
                else
                    DebugEx.LogErrorF("Failed Get Component : {0}", tf.name);
            }
        }
    }

    void Initialize_Button()
    {
        foreach (Transform tf in objList_Button)
        {
            if (tf.name.Contains(prefix))
            {
                UIButton btn = tf.GetComponent<UIButton>();
                // Unlike labels, a missing UIButton is added, with a BoxCollider if none exists,
                // so the object can receive clicks.
                if (btn == null)
                {
                    if (tf.GetComponent<BoxCollider>() == null)
                        tf.gameObject.AddComponent<BoxCollider>();

                    btn = tf.gameObject.AddComponent<UIButton>();

                    DebugEx.LogWarningF("Set Components : {0}", tf.name);
                }

                string[] obj_name = tf.name.Split('_');

                bool isInserted = false;

                foreach (FieldInfo field in valList_Button)
                {
                    string[] val_name = field.Name.Split('_');

                    if (obj_name[1] == val_name[1])
                    {
                        field.SetValue(this, btn);
                        isInserted = true;
                        break;
                    }
                }
                if (!isInserted)
                    DebugEx.LogWarningF("Failed Set Value : {0}", tf.name);
            }
        }
    }

    void Initialize_Sprite()
    {
        foreach (Transform tf in objList_Sprite)
        {
            if (tf.name.Contains(prefix))
            {
                UISprite sprite = tf.GetComponent<UISprite>();
                if (sprite != null)
                {
                    string[] obj_name = tf.name.Split('_');

                    bool isInserted = false;

                    foreach (FieldInfo field in valList_Sprite)
                    {
                        string[] val_name = field.Name.Split('_');

                        if (obj_name[1] == val_name[1])
                        {
                            field.SetValue(this, sprite);
                            isInserted = true;
                            break;
                        }
                    }
                    if (!isInserted)
                        DebugEx.LogWarningF("Failed Set Value : {0}", tf.name);
                }
                else
                    DebugEx.LogErrorF("Failed Get Component : {0}", tf.name);
            }
        }
    }

    void Initialize_Texture()
    {
        foreach (Transform tf in objList_Texture)
        {
            if (tf.name.Contains(prefix))
            {
                UITexture texture = tf.GetComponent<UITexture>();
                // A missing UITexture is added and a warning logged, so binding still happens.
                if (texture == null)
                {
                    texture = tf.gameObject.AddComponent<UITexture>();

                    DebugEx.LogWarningF("Set Components : {0}", tf.name);
                }

                string[] obj_name = tf.name.Split('_');

                bool isInserted = false;

                foreach (FieldInfo field in valList_Texture)
                {
                    string[] val_name = field.Name.Split('_');

                    if (obj_name[1] == val_name[1])
                    {
                        field.SetValue(this, texture);
                        isInserted = true;
                        break;
                    }
                }
                if (!isInserted)
                    DebugEx.LogWarningF("Failed Set Value : {0}", tf.name);
            }
        }
    }

    void Initialize_Toggle()
    {
        foreach (Transform tf in objList_Toggle)
        {
            if (tf.name.Contains(prefix))
            {
                // Toggles, inputs and drag panels follow the label rule: a missing component logs
                // an error and nothing is bound.
                UIToggle toggle = tf.GetComponent<UIToggle>();
                if (toggle != null)
                {
                    string[] obj_name = tf.name.Split('_');

                    bool isInserted = false;

                    foreach (FieldInfo field in valList_Toggle)
                    {
                        string[] val_name = field.Name.Split('_');

                        if (obj_name[1] == val_name[1])
                        {
                            field.SetValue(this, toggle);
                            isInserted = true;
                            break;
                        }
                    }
                    if (!isInserted)
                        DebugEx.LogWarningF("Failed Set Value : {0}", tf.name);
                }
                else
                    DebugEx.LogErrorF("Failed Get Component : {0}", tf.name);
            }
        }
    }

    void Initialize_Input()
    {
        foreach (Transform tf in objList_Input)
        {
            if (tf.name.Contains(prefix))
            {
                UIInput input = tf.GetComponent<UIInput>();
                if (input != null)
                {
                    string[] obj_name = tf.name.Split('_');

                    bool isInserted = false;

                    foreach (FieldInfo field in valList_Input)
                    {
                        string[] val_name = field.Name.Split('_');

                        if (obj_name[1] == val_name[1])
                        {
                            field.SetValue(this, input);
                            isInserted = true;
                            break;
                        }
                    }
                    if (!isInserted)
                        DebugEx.LogWarningF("Failed Set Value : {0}", tf.name);
                }
                else
                    DebugEx.LogErrorF("Failed Get Component : {0}", tf.name);
            }
        }
    }

    void Initialize_DragPanel()
    {
        foreach (Transform tf in objList_DragPanel)
        {
            if (tf.name.Contains(prefix))
            {
                CustomDraggablePanel drag_panel = tf.GetComponent<CustomDraggablePanel>();
                if (drag_panel != null)
                {
                    string[] obj_name = tf.name.Split('_');

                    bool isInserted = false;

                    foreach (FieldInfo field in valList_DragPanel)
                    {
                        string[] val_name = field.Name.Split('_');

                        if (obj_name[1] == val_name[1])
                        {
                            field.SetValue(this, drag_panel);
                            isInserted = true;
                            break;
                        }
                    }
                    if (!isInserted)
                        DebugEx.LogWarningF("Failed Set Value : {0}", tf.name);
                }
                else
                    DebugEx.LogErrorF("Failed Get Component : {0}", tf.name);
            }
        }
    }
    //---------------------------------------------------------------------------------------------------

    /// <summary>
    /// 데이터를 불러온다
    /// </summary>
    void SettingData()
    {
        // All Setting steps run in this fixed order. Labels and the button use fields bound in
        // Awake, so these must run after Awake.
        Setting_Label();
        Setting_Button();
        Setting_Sprite();
        Setting_Texture();
        Setting_Toggle();
        Setting_Input();
        Setting_DragPanel();
    }

    /// <summary>
    /// 라벨의 경우 
    /// </summary>
    void Setting_Label()
    {
        //라벨 세팅

        lbl_CloseBtn.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
        lbl_ModifiedBtn.text = LanguageData.UIString(LanguageKey.GameOption_String_Change);
        lbl_Title.text = LanguageData.UIString(LanguageKey.Menu_Item_NoticeBtn_Label);
        // The content comes from the notice stored in UserData.Instance.m_FleetInfo.
        lbl_Contents.text = UserData.Instance.m_FleetInfo.m_Notice.szNotice;
    }

    /// <summary>
    /// 버튼 설정
    /// </summary>
    void Setting_Button()
    {
        //닫기 버튼 혹은 뒤로 가기 버튼
        btn_Close.onClick.Clear();
        EventDelegate.Add(btn_Close.onClick, OnClicked_CloseBtn);

        btn_Modified.onClick.Clear();
        EventDelegate.Add(btn_Modified.onClick, OnClicked_ModifiedBtn);
        // The modify button is shown only when editing is allowed.
        btn_Modified.gameObject.SetActive(bCanModified);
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
        // Turning off the input and its BoxCollider blocks typing and clicks. The input object
        // must carry a BoxCollider, or GetComponent returns null here.
        ipt_Contents.enabled = bCanModified;
        ipt_Contents.GetComponent<BoxCollider>().enabled = bCanModified;
    }

    void Setting_DragPanel()
    {

    }
    /// <summary>
    /// A public way to re-run SettingData after UserData has changed.
    /// </summary>
    public void SetData()
    {
        SettingData();
    }
    /// <summary>
    /// 팝업창을 닫는다
    /// </summary>
    void OnClicked_CloseBtn()
    {
        // GetComponentInParent also checks this object itself; it returns null when no
        // UI_016_000_FleetMain is above the popup.
        UI_016_000_FleetMain main = GetComponentInParent<UI_016_000_FleetMain>();
        main.ClosePopup();
    }

    void OnClicked_ModifiedBtn()
    {
        // The spinner is shown before the request, and the callback hides it first whatever the
        // result.
        LoadingSpinner.Instance.Show();
        // Sends the current text of lbl_Contents as the new notice.
        NetworkManager.SetFleetNotice(lbl_Contents.text, delegate(Protocol p) 
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_Fleet_SetNotice msg = p as MSGSM_Fleet_SetNotice;
            // On a failed result, or a reply of another protocol type, nothing changes and the
            // popup keeps its current text.
            if (msg != null && msg.MSGHeader.bResult)
            {
                // The whole fleet info is replaced with the server's copy, and SettingData then
                // shows the notice the server holds.
                UserData.Instance.m_FleetInfo = msg.m_Data.FleetInfo;
                SettingData();
            }
        });
    }

    /// <summary>
    /// 수정 가능여부
    /// </summary>
    /// <param name="canModified">If set to <c>true</c> can modified.</param>
    public void SetInformation(bool canModified)
    {
        // Can be called before or after Start. Both paths run SettingData, so the button and input
        // states follow the latest flag.
        bCanModified = canModified;
        SettingData();
    }
}

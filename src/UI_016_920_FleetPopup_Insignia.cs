/*
 * Drives a popup where the player picks an insignia for a fleet being created. On Awake it binds
 * UI component fields by reflection: it gathers this class's fields by component type and gathers
 * child transforms by name suffix. It then assigns each child's component to the field whose
 * second underscore-separated name segment matches. After binding it compares the two counts per
 * type and empties both lists when they agree. Start and every later SetData call fill the labels,
 * rewire both buttons and rebuild the draggable icon list; icon clicks record an index that
 * Confirm hands to the UI_016_300_FleetCreate parent before it closes the popup.
 */
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_016_920_FleetPopup_Insignia : MonoBehaviour
{
    private Hashtable hash = new Hashtable();

    /// <summary>
    /// Last underscore-separated segment of the runtime type name; only child transforms whose
    /// names contain it are bound by the Initialize_ binders.
    /// </summary>
    private string prefix;

    /// <summary>
    /// Fields of this class grouped by exact component type, filled by Initialize_FieldsInfo and
    /// searched by the matching Initialize_ binder.
    /// </summary>
    private List<FieldInfo> valList_Label = new List<FieldInfo>();
    private List<FieldInfo> valList_Button = new List<FieldInfo>();
    private List<FieldInfo> valList_Sprite = new List<FieldInfo>();
    private List<FieldInfo> valList_Texture = new List<FieldInfo>();
    private List<FieldInfo> valList_Toggle = new List<FieldInfo>();
    private List<FieldInfo> valList_DragPanel = new List<FieldInfo>();
    private List<FieldInfo> valList_Input = new List<FieldInfo>();

    /// <summary>
    /// Child transforms grouped by name suffix; one transform can sit in several lists when its
    /// name contains more than one suffix.
    /// </summary>
    private List<Transform> objList_Label = new List<Transform>();
    private List<Transform> objList_Button = new List<Transform>();
    private List<Transform> objList_Sprite = new List<Transform>();
    private List<Transform> objList_Texture = new List<Transform>();
    private List<Transform> objList_Toggle = new List<Transform>();
    private List<Transform> objList_DragPanel = new List<Transform>();
    private List<Transform> objList_Input = new List<Transform>();

    // Components
    [SerializeField]
    private UILabel lbl_Title = null;
    [SerializeField]
    private UILabel lbl_ConfirmBtn = null;
    [SerializeField]
    private UILabel lbl_CancelBtn = null;

    [SerializeField]
    private UIButton btn_Confirm = null;
    [SerializeField]
    private UIButton btn_Cancel = null;

    /// <summary>
    /// Set in the Inspector or by name matching in Initialize_DragPanel; Setting_DragPanel skips
    /// building the list while it is null.
    /// </summary>
    [SerializeField]
    private CustomDraggablePanel drg_InsigniaList = null;


    /// <summary>
    /// Index of the chosen insignia, -1 until SetData or an icon click sets it, and passed as is to
    /// SetInsignia on Confirm.
    /// </summary>
    private int nSelectedIdx = -1;

    private void Awake()
    {
        // For example, the type name UI_016_920_FleetPopup_Insignia splits into five segments, and
        // the last one, Insignia, becomes the prefix.
        string[] AddOnName = this.GetType().ToString().Split('_');
        this.prefix = AddOnName[AddOnName.Length-1];

        // Binding runs in Awake so the component fields are set before Start calls SettingData,
        // which uses them.
        Initialize();
    }

    private void Start()
    {
        SettingData();
    }

//------------------------------------------------------------------
#region SetupComponents

    private void Initialize()
    {
        // Both gathering passes must finish before the binders below, which only walk these lists.
        Initialize_FieldsInfo();
        Initialize_ObjectsInfo();


        Initialize_Label();
        Initialize_Button();
        Initialize_Sprite();
        Initialize_Texture();
        Initialize_Toggle();
        Initialize_Input();
        Initialize_DragPanel();

        // Runs after every binder, so emptying the lists here cannot affect binding; nothing reads
        // the lists afterward.
        Initialize_CheckList();
    }

    // Reflection 
    private void Initialize_FieldsInfo()
    {
        // Includes instance fields of any visibility, so private SerializeField fields are found;
        // the checks below compare exact types, so a field declared as a subclass of these types
        // is not collected.
        FieldInfo[] fields = this.GetType().GetFields(BindingFlags.Public|BindingFlags.NonPublic|BindingFlags.Instance);
        foreach ( FieldInfo field in fields )
        {
            if (field.FieldType == typeof(UILabel))
            {
                valList_Label.Add(field);
            }
            else if (field.FieldType == typeof(UIButton))
            {
                valList_Button.Add(field);
            }
            else if (field.FieldType == typeof(UISprite))
            {
                valList_Sprite.Add(field);
            }
            else if (field.FieldType == typeof(UITexture))
            {
                valList_Texture.Add(field);
            }
            else if (field.FieldType == typeof(UIToggle))
            {
                valList_Toggle.Add(field);
            }
            else if (field.FieldType == typeof(UIInput))
            {
                valList_Input.Add(field);
            }
            else if (field.FieldType == typeof(CustomDraggablePanel))
            {
                valList_DragPanel.Add(field);
            }
        }
    }

    private void Initialize_ObjectsInfo()
    {
        // This overload returns this object's own transform as well as its children, and it skips
        // inactive children.
        Transform[] objects = this.transform.GetComponentsInChildren<Transform>();
        foreach (Transform o in objects)
        {
            // Separate ifs rather than else-if, so a name containing several suffixes is queued
            // for several component types.
            if (o.name.Contains(Suffix.Label))
            {
                objList_Label.Add(o);
            }
            if (o.name.Contains(Suffix.Button))
            {
                objList_Button.Add(o);
            }
            if (o.name.Contains(Suffix.Sprite))
            {
                objList_Sprite.Add(o);
            }
            if (o.name.Contains(Suffix.Texture))
            {
                objList_Texture.Add(o);
            }
            if (o.name.Contains(Suffix.Toggle))
            {
                objList_Toggle.Add(o);
            }
            if (o.name.Contains(Suffix.Input))
            {
                objList_Input.Add(o);
            }
            if (o.name.Contains(Suffix.DragPanel))
            {
                objList_DragPanel.Add(o);
            }
        }
    }

    private void Initialize_CheckList()
    {
        // Equal counts mean the field and child lists line up, and both lists are emptied; a
        // mismatch only logs the two counts and leaves the lists as they are.
        if (valList_Label.Count == objList_Label.Count)
        {
            valList_Label.Clear();
            objList_Label.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UILabel : Value[{0}] / Object[{1}]" , valList_Label.Count, objList_Label.Count  );
        }
        
        if (valList_Button.Count == objList_Button.Count)
        {
            valList_Button.Clear();
            objList_Button.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UIButton : Value[{0}] / Object[{1}]" , valList_Button.Count, objList_Button.Count  );
        }

        if (valList_Sprite.Count == objList_Sprite.Count)
        {
            valList_Sprite.Clear();
            objList_Sprite.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UISprite : Value[{0}] / Object[{1}]" , valList_Sprite.Count, objList_Sprite.Count  );
        }

        if (valList_Texture.Count == objList_Texture.Count)
        {
            valList_Texture.Clear();
            objList_Texture.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UITexture : Value[{0}] / Object[{1}]" , valList_Texture.Count, objList_Texture.Count  );
        }

        if (valList_Toggle.Count == objList_Toggle.Count)
        {
            valList_Toggle.Clear();
            objList_Toggle.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UIToggle : Value[{0}] / Object[{1}]" , valList_Toggle.Count, objList_Toggle.Count  );
        }

        if (valList_Input.Count == objList_Input.Count)
        {
            valList_Input.Clear();
            objList_Input.Clear();
        }
        else
        {
            DebugEx.LogWarningF("Missmatch UIInput : Value[{0}] / Object[{1}]" , valList_Input.Count, objList_Input.Count  );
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
        foreach ( Transform o in objList_Label )
        {
            // Children whose names lack this popup's prefix are left to other components.
            if (!o.name.Contains(prefix))
            {
                continue;
            }

            UILabel component = o.GetComponent<UILabel>();
            if (component != null)
            {
                // Both names must contain an underscore because index 1 is read; a child named
                // lbl_Title_Insignia has segment 1 Title and matches field lbl_Title, whose
                // segment 1 is also Title.
                string[] nameObj = o.name.Split('_');
                bool isSuccess = false;

                foreach ( FieldInfo field in valList_Label )
                {
                    string[] nameVal = field.Name.Split('_');
                    if ( nameObj[1] == nameVal[1] )
                    {
                        // The first field with a matching segment wins; later fields with the same
                        // segment are not assigned from this child.
                        field.SetValue(this, component);
                        isSuccess = true;
                        break;
                    }
                }

                // A name with no matching field is only logged, and every field keeps whatever
                // value it had before.
                if (!isSuccess)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", o.name);
                }
            }
            else 
            {
                // A label-named child without a UILabel is logged and skipped, whereas buttons and
                // textures get a component added.
                DebugEx.LogErrorF("Failed Get Component : {0}", o.name);
            }
        }
    }

    private void Initialize_Button()
    {
        foreach (Transform o in objList_Button)
        {
            if (!o.name.Contains(prefix))
            {
                continue;
            }

            UIButton component = o.GetComponent<UIButton>();
            if (component == null)
            {
                // NGUI delivers clicks through colliders, so a BoxCollider is added with the new
                // UIButton when none exists; an existing collider is reused.
                if (o.GetComponent<BoxCollider>() == null)
                {
                    o.gameObject.AddComponent<BoxCollider>();
                }
                component = o.gameObject.AddComponent<UIButton>();

                DebugEx.LogWarningF("Set Components : {0}", o.name);
            }

            string[] nameObj = o.name.Split('_');
            bool isSuccess = false;

            foreach (FieldInfo field in valList_Button)
            {
                string[] nameVal = field.Name.Split('_');
                if (nameObj[1] == nameVal[1])
                {
                    field.SetValue(this, component);
                    isSuccess = true;
                    break;
                }
            }

            if (!isSuccess)
            {
                DebugEx.LogWarningF("Failed Set Value : {0}", o.name);
            }
        }
    }

    private void Initialize_Sprite()
    {
        foreach (Transform o in objList_Sprite)
        {
            if (!o.name.Contains(prefix))
            {
                continue;
            }

            UISprite component = o.GetComponent<UISprite>();
            if (component != null)
            {
                string[] nameObj = o.name.Split('_');
                bool isSuccess = false;

                foreach (FieldInfo field in valList_Sprite)
                {
                    string[] nameVal = field.Name.Split('_');
                    if (nameObj[1] == nameVal[1])
                    {
                        field.SetValue(this, component);
                        isSuccess = true;
                        break;
                    }
                }

                if (!isSuccess)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", o.name);
                }
            }
            else
            {
                DebugEx.LogErrorF("Failed Get Component : {0}", o.name);
            }
        }
    }

    private void Initialize_Texture()
    {
        foreach (Transform o in objList_Texture)
        {
            if (!o.name.Contains(prefix))
            {
                continue;
            }

            UITexture component = o.GetComponent<UITexture>();
            if (component == null)
            {
                // Like buttons, a missing UITexture is added, and binding continues with the new
                // component.
                component = o.gameObject.AddComponent<UITexture>();
                DebugEx.LogWarningF("Set Components : {0}", o.name);
            }


            string[] nameObj = o.name.Split('_');
            bool isSuccess = false;

            foreach (FieldInfo field in valList_Texture)
            {
                string[] nameVal = field.Name.Split('_');
                if (nameObj[1] == nameVal[1])
                {
                    field.SetValue(this, component);
                    isSuccess = true;
                    break;
                }
            }

            if (!isSuccess)
            {
                DebugEx.LogWarningF("Failed Set Value : {0}", o.name);
            }
        }
    }

    private void Initialize_Toggle()
    {
        foreach (Transform o in objList_Toggle)
        {
            if (!o.name.Contains(prefix))
            {
                continue;
            }

            UIToggle component = o.GetComponent<UIToggle>();
            if (component != null)
            {
                string[] nameObj = o.name.Split('_');
                bool isSuccess = false;

                foreach (FieldInfo field in valList_Toggle)
                {
                    string[] nameVal = field.Name.Split('_');
                    if (nameObj[1] == nameVal[1])
                    {
                        field.SetValue(this, component);
                        isSuccess = true;
                        break;
                    }
                }

                if (!isSuccess)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", o.name);
                }
            }
            else
            {
                DebugEx.LogErrorF("Failed Get Component : {0}", o.name);
            }
        }
    }

    private void Initialize_Input()
    {
        foreach (Transform o in objList_Input)
        {
            if (!o.name.Contains(prefix))
            {
                continue;
            }

            UIInput component = o.GetComponent<UIInput>();
            if (component != null)
            {
                string[] nameObj = o.name.Split('_');
                bool isSuccess = false;

                foreach (FieldInfo field in valList_Input)
                {
                    string[] nameVal = field.Name.Split('_');
                    if (nameObj[1] == nameVal[1])
                    {
                        field.SetValue(this, component);
                        isSuccess = true;
                        break;
                    }
                }

                if (!isSuccess)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", o.name);
                }
            }
            else
            {
                DebugEx.LogErrorF("Failed Get Component : {0}", o.name);
            }
        }
    }

    /// <summary>
    /// Same pattern as labels: a missing CustomDraggablePanel is logged as an error, not added.
    /// </summary>
    private void Initialize_DragPanel()
    {
        foreach (Transform o in objList_DragPanel)
        {
            if (!o.name.Contains(prefix))
            {
                continue;
            }

            CustomDraggablePanel component = o.GetComponent<CustomDraggablePanel>();
            if (component != null)
            {
                string[] nameObj = o.name.Split('_');
                bool isSuccess = false;

                foreach (FieldInfo field in valList_DragPanel)
                {
                    string[] nameVal = field.Name.Split('_');
                    if (nameObj[1] == nameVal[1])
                    {
                        field.SetValue(this, component);
                        isSuccess = true;
                        break;
                    }
                }

                if (!isSuccess)
                {
                    DebugEx.LogWarningF("Failed Set Value : {0}", o.name);
                }
            }
            else
            {
                DebugEx.LogErrorF("Failed Get Component : {0}", o.name);
            }
        }
    }

#endregion SetupComponents


//------------------------------------------------------------------
#region Setting
    private void SettingData()
    {
        // Called from Start and again from every SetData, so each Setting_ step has to tolerate
        // repeated runs.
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
        // Text is reassigned from LanguageData lookups by key on every SettingData run.
        lbl_Title.text = LanguageData.UIString(LanguageKey.Fleet_Title_Insignia);
        lbl_ConfirmBtn.text = LanguageData.UIString(LanguageKey.Common_Confirm_Btn);
        lbl_CancelBtn.text = LanguageData.UIString(LanguageKey.Common_Cancel_Btn);
    }

    private void Setting_Button()
    {
        // Clearing first stops handlers from piling up across repeated SettingData runs, so one
        // click calls its handler once.
        btn_Confirm.onClick.Clear();
        EventDelegate.Add(btn_Confirm.onClick, OnClicked_ConfirmBtn);
        btn_Cancel.onClick.Clear();
        EventDelegate.Add(btn_Cancel.onClick, OnClicked_CancelBtn);
    }

    private void Setting_Sprite()
    {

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
        if(drg_InsigniaList == null)
            return;

        // The icon template is loaded from MainMenuPrefabs only when none is assigned, so a prefab
        // set in the Inspector takes precedence.
        if (drg_InsigniaList.TemplatePrefab == null)
        {
            drg_InsigniaList.TemplatePrefab = ResourceManager.Instance.LoadAsset("MainMenuPrefabs", "UI_016_921_FleetPopup_Insignia_InsigniaIcon", typeof(GameObject)) as GameObject;
        }

        // RemoveAll runs before Init so a repeated SettingData starts from an emptied list rather
        // than adding to it.
        drg_InsigniaList.RemoveAll();
        // The callback gets each item and its index; the item's Target must carry the icon
        // component. The icon receives index times ten, so index 2 gets 20.
        drg_InsigniaList.Init(4, (item, index) => {
            UI_016_921_FleetPopup_Insignia_InsigniaIcon icon = item.Target.GetComponent<UI_016_921_FleetPopup_Insignia_InsigniaIcon>();
            icon.SetData(index * 10);
        });

        drg_InsigniaList.ResetPosition();
    }

#endregion Setting

    /// <summary>
    /// Stores the caller's selection, then reruns every setting step, which relabels the popup,
    /// rewires the buttons and rebuilds the icon list.
    /// </summary>
    public void SetData(int selected)
    {
        nSelectedIdx = selected;
        SettingData();
    }

    /// <summary>
    /// Every icon in the list receives the clicked index through SelectedIndex, and the popup keeps
    /// the index for Confirm.
    /// </summary>
    public void OnClicked_InsigniaIcon(int nIdx)
    {
        foreach (UIListItem item in drg_InsigniaList.List)
        {
            UI_016_921_FleetPopup_Insignia_InsigniaIcon icon = item.Target.GetComponent<UI_016_921_FleetPopup_Insignia_InsigniaIcon>();
            icon.SelectedIndex(nIdx);
        }

        nSelectedIdx = nIdx;
    }

    private void OnClicked_ConfirmBtn()
    {
        // GetComponentInParent also checks this object; the popup must sit under a
        // UI_016_300_FleetCreate because the result is used without a null check.
        UI_016_300_FleetCreate comp = base.GetComponentInParent<UI_016_300_FleetCreate>();
        // SetInsignia runs before ClosePopup, so the choice is handed over before the popup
        // closes; -1 is passed if nothing was chosen.
        comp.SetInsignia(this.nSelectedIdx);
        comp.ClosePopup();
    }

    private void OnClicked_CancelBtn()
    {
        // Cancel closes through the same parent without calling SetInsignia, so the current
        // selection is discarded.
        UI_016_300_FleetCreate comp = base.GetComponentInParent<UI_016_300_FleetCreate>();
        comp.ClosePopup();
    }
}

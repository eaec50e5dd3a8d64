using UnityEngine;

/// <summary>
/// UI Button의 Click시에 call back함수를 등록한 클래스
/// </summary>
class ButtonCallback : MonoBehaviour
{
    public delegate void OnClickInParent(int buttonId);

    private int __id;
    public OnClickInParent onClickInParent = null;

    /// <summary>
    /// The id is handed back to the parent on click, so one handler can serve many buttons.
    /// </summary>
    public int id { get{return __id;} set{__id = value;} }
            
    // Use this for initialization
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {

    }

    public void Init(int aId, OnClickInParent aOnClickInParent)
    {
        id = aId;
        onClickInParent = aOnClickInParent;
    }

    // Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Called by NGUI on click. If Init was never called, this logs an error instead of throwing.
    /// </summary>
    public void OnClick()
    {
        if (null != onClickInParent)
        {
            onClickInParent(id);
        }
        else
        {
            DebugEx.LogError("onClickInParent is null.");
        }
    }
}

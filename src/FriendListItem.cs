/*
 * Shows one row of a scrolling friend or helper list. Init fills the leader card, nickname, rank
 * and a relative last-login text from a FriendData, then sets HelperType to Friend and hides the
 * type label. SetType can then relabel the row and show the label, and for the ghem or cash helper
 * types it switches the middle button to a cost look. The SetBtn overloads choose a layout: no
 * buttons, one middle button, or a top and bottom pair. Each stores callbacks that the OnClicked
 * handlers call with this row. Calling SetBtn(label, del) after SetType puts the middle button
 * back to its basic look.
 */
using UnityEngine;

public class FriendListItem : cUIScrollListBase
{
    public PlayingCardItem CardItem;
    public UILabel NickNameLabel;
    public UILabel RankLabel;
    public UILabel LastLoginLabel;
    public UILabel LastLoginValueLabel;

    public UILabel TopBtnLabel;
    public UILabel MidBtnLabel;
    public UILabel BottomBtnLabel;
    public GameObject TopBtnObj;
    public GameObject MidBtnObj;
    public GameObject BottomBtnObj;

    // 초창기 마일리지 핼퍼에서 사용하던 레이블.
    public UILabel TypeLabel;

    // 자동 보물관 핼퍼에서 사용하던 레이블
    public GameObject MidBtnBasicObj;
    public GameObject MidBtnCashObj;
    public UILabel MidBtnCashLabel;
    public GameObject MidBtnGhemObj;
    public UILabel MidBtnGhemLabel;

    /// <summary>
    /// Each callback receives the row itself, so one handler can serve every row and read its
    /// FriendData.
    /// </summary>
    public delegate void OnClickedItem(FriendListItem item);
    public OnClickedItem onClickedTopBtn;
    public OnClickedItem onClickedMidBtn;
    public OnClickedItem onClickedBottomBtn;

    public FriendData FriendData { get; private set; }

    public FriendHelperType HelperType { get; private set; }

    void Start()
    {
        LastLoginLabel.text = LanguageData.UIString(LanguageKey.Friend_LastLogin_Label);
    }

    public void Init(FriendData friend)
    {
        FriendData = friend;
        // The card item is built from the friend's leader card index and experience.
        PlayingCardInfozData playingCardData = GameData.playingCards.GetPlayingCard(friend.leaderCardIdx);
        CardItem.Init(-1, playingCardData, friend.leaderCardExp, false);
        NickNameLabel.text = friend.nickName;
        RankLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_Rank_Format), friend.rank);

        // The friend's lastLogin is converted with LAUtils and shifted by
        // NetworkManager.ServerTimeOffset before it is compared with the local clock.
        System.DateTime lastLogin = LAUtils.LocalTimeFromEpoch1000(friend.lastLogin) - NetworkManager.ServerTimeOffset;
        System.TimeSpan gap = System.DateTime.Now - lastLogin;

        // Casts truncate. Example: a 45-minute gap uses the minute format with 45; 5h30m uses the
        // hour format with 5; 2 days 20h uses the day format with 2. A negative gap is also under
        // one hour, so it takes the minute branch.
        if (gap < System.TimeSpan.FromHours(1))
        {
            LastLoginValueLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_LastLoginMinute_Format), (int)gap.TotalMinutes);
        }
        else if (gap < System.TimeSpan.FromDays(1))
        {
            LastLoginValueLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_LastLoginHour_Format), (int)gap.TotalHours);
        }
        else
        {
            LastLoginValueLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_LastLoginDay_Format), (int)gap.TotalDays);
        }

        // Resets the type, so a reused row drops any earlier SetType and its type label.
        HelperType = FriendHelperType.Friend;
        TypeLabel.gameObject.SetActive(false);
    }

    // 버튼 영역을 초기화한다.
    public void SetBtn()
    {
        // Only the objects are hidden; callbacks stored earlier stay in place.
        TopBtnObj.SetActive(false);
        MidBtnObj.SetActive(false);
        BottomBtnObj.SetActive(false);
    }

    
    /// <summary>
    /// Shows only the middle button and returns it to its basic look, undoing any cash or ghem
    /// look.
    /// </summary>
    public void SetBtn(string label, OnClickedItem del)
    {
        TopBtnObj.SetActive(false);
        MidBtnObj.SetActive(true);
        BottomBtnObj.SetActive(false);
        MidBtnLabel.text = label;
        onClickedMidBtn = del;

        MidBtnBasicObj.SetActive(true);
        MidBtnCashObj.SetActive(false);
        MidBtnGhemObj.SetActive(false);
    }

    /// <summary>
    /// Switches only the inner visuals of the middle button; it does not turn MidBtnObj on.
    /// </summary>
    public void SetCash(int cash)
    {
        MidBtnBasicObj.SetActive(false);
        MidBtnCashObj.SetActive(true);
        MidBtnGhemObj.SetActive(false);

        MidBtnCashLabel.text = cash.ToString();
    }

    public void SetGhem(int ghem)
    {
        MidBtnBasicObj.SetActive(false);
        MidBtnCashObj.SetActive(false);
        MidBtnGhemObj.SetActive(true);

        MidBtnGhemLabel.text = ghem.ToString();
    }

    /// <summary>
    /// The two-button layout hides the middle button but leaves onClickedMidBtn as it was.
    /// </summary>
    public void SetBtn(string labelTop, OnClickedItem delTop, string labelBottom, OnClickedItem delBottom)
    {
        TopBtnObj.SetActive(true);
        MidBtnObj.SetActive(false);
        BottomBtnObj.SetActive(true);
        TopBtnLabel.text = labelTop;
        BottomBtnLabel.text = labelBottom;

        this.onClickedTopBtn = delTop;
        this.onClickedBottomBtn = delBottom;
    }

    /// <summary>
    /// Each handler does nothing while its callback is null.
    /// </summary>
    public void OnClickedTopBtn()
    {
        if (onClickedTopBtn != null)
        {
            onClickedTopBtn(this);
        }
    }

    public void OnClickedMidBtn()
    {
        if (onClickedMidBtn != null)
        {
            onClickedMidBtn(this);
        }
    }

    public void OnClickedBottomBtn()
    {
        if (onClickedBottomBtn != null)
        {
            onClickedBottomBtn(this);
        }
    }

    // 어떤 타입인지 출력한다.
    public void SetType(FriendHelperType type)
    {
        HelperType = type;
        // The underlying value 0 is compared numerically and gets the friend label.
        if ((int)type == 0)
        {
            TypeLabel.text = LanguageData.UIString(LanguageKey.FriendHelper_Friend_Label);
        }
        else if (type == FriendHelperType.Recommend)
        {
            TypeLabel.text = LanguageData.UIString(LanguageKey.FriendHelper_Recommend_Label);
        }
        else if (type == FriendHelperType.GhemHelper)
        {
            TypeLabel.text = LanguageData.UIString(LanguageKey.FriendHelper_GhemHelper_Label);
            // The ghem cost shown comes from GameData.globals.UseBuddyHelpGhem.
            SetGhem(GameData.globals.UseBuddyHelpGhem);
        }
        else if (type == FriendHelperType.CashHelper)
        {
            TypeLabel.text = LanguageData.UIString(LanguageKey.FriendHelper_CashHelper_Label);
            SetCash(GameData.globals.UseBuddyHelpCash);
        }
        else
        {
            // An unrecognised type logs an error and blanks the text, but the label is still shown
            // below.
            DebugEx.LogError("unknown type");
            TypeLabel.text = string.Empty;
        }
        TypeLabel.gameObject.SetActive(true);
    }
}

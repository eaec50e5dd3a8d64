/*
 * Runs the main menu scene as a singleton MonoBehaviour. It loads panel prefabs by name, swaps
 * them with optional fade and hide/show animations, and keeps a stack of panel keys so that Escape
 * and back actions can return to earlier panels. Start reads
 * GlobalVariables.Instance.MainMenuPanelName and, when a target is saved, rebuilds a back stack
 * for it, sometimes after a server status request, before the first switch. Every switch runs
 * through the ChangePanelWithAnim coroutine, and lockChangePanel lets only one run at a time; the
 * public ChangePanel variants differ in whether they fade, destroy the old panel or touch the
 * stack. Update sends Escape first to open popups, then to the current panel, then to the back
 * stack. The class also fills tab and package popup labels, maps package popup object names to
 * slot indexes for registered delegates, and creates a few shared popups on first use.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class MainMenuPanelManager : MonoBehaviour
{
	/// <summary>
	/// Each of these delegates receives the package popup slot parsed from the clicked popup
	/// object's name: 0 to 9 for Popup00 to Popup09, or -1 when the name matches none of them.
	/// </summary>
	public delegate void clickedPackagePopupDel(int nIdx);
	public delegate void clickedPackagePopupCloseDel(int nIdx);
	public delegate void clickedPackagePopupCheckDel(int nIdx);

    /// <summary>
    /// Assigned in Awake with no check for an existing instance, so the most recently awakened
    /// manager is the one returned; before any Awake runs it is null.
    /// </summary>
    public static MainMenuPanelManager Instance { get; private set; }

    ////-------------------------////
    ////  Child Control Members
    ////-------------------------////
    // common panel member
    public GameObject PanelRootObj;
    public UICamera panelCamera;
	/// <summary>
	/// SelectTab indexes this array with the integer value of MainMenuTab, so the button order must
	/// follow that enum.
	/// </summary>
	public MainMenuTabBtn[] TabBtns;
	public CommonTitleUI CommonTitle;
	public HangarFullPopup HangarFullPopup;
	public TitlePopup TitlePopup;
	public TriggerPopup TriggerPopup;
    public ReqFriendPopup reqFriendPopup;
    public VIPPopup vipPopup;
    public ChatBoxUI chatBoxUI;
    public VIPBtnUI VIPBtn;
    public ChallengeRankingPopup challengeRankingPopup;
    /// <summary>
    /// These three are created on first use by ShowOperationBase, ShowMyInfo and ShowMyAccount.
    /// Update checks operationBasePopup and myInfoPopup for null before reading IsShow.
    /// </summary>
    [HideInInspector]
    public OperationBase operationBasePopup = null;
    [HideInInspector]
    public MyInfoPopup myInfoPopup = null;
    [HideInInspector]
    public MyAccountPopup myAccountPopup = null;

    // Panels base member object list
    public GameObject Tabs;
	/// <summary>
	/// ChangePanelWithAnim plays FadeOutAnimName and FadeInAnimName on this object's Animation
	/// component and polls its isPlaying to wait for a fade to end.
	/// </summary>
	public GameObject Fade;
	public GameObject Common;
    public GameObject BG;

    // UI Sound
    public AudioClip cautionClip;

	// DeckList Panel
	public PlayingCardListUI cardList;
	public FormationListUI formationList;
	public SimpleCardInfoUI simpleCardInfo;
	public FriendMenuUI friendMenu;
	
    // for animation
    private static string FadeOutAnimName = "FadeOut";
    private static string FadeInAnimName = "FadeIn";
  
    ////----------------------------////
    ////  Panel Control Members
    ////----------------------------////

    // panels base object list
    // dictionary & stack
    Dictionary<string, BasePanel> keepPanels = new Dictionary<string, BasePanel>();
    /// <summary>
    /// Back history of panel keys. A completed forward switch pushes the outgoing key, a completed
    /// back switch pops, and ChangePrevPanel peeks the top to choose the Back target. Example:
    /// Title, then Main, then Quest leaves Main on top of Title, with Quest current.
    /// </summary>
    Stack<string> prevPanelStack = new Stack<string>();

    /// <summary>
    /// CurrentPanel changes only when a switch finishes, while NextPanel is set as soon as a switch
    /// is requested, so the two differ while a switch is in progress.
    /// </summary>
    public string CurrentPanel { get { return currentPanelKey; } }
    public string NextPanel { get { return nextPanelKey; } }

    // current - changing pareml key
    string currentPanelKey = string.Empty;
    string nextPanelKey = string.Empty;

    ////----------------------------////
    ////  Default Control Methods
    ////----------------------------////
    List<IAPInfozData> MonthlyFixedPackage;
    List<IAPInfozData> MonthPackageInfoz;
    List<IAPInfozData> TheFirstTimePackages;
    List<IAPInfozData> StartPackageInfoz;

    IAPInfozData iapInfozData;
    private CardInfoPanel cardInfoPanel;
    
    // Language
	public UILabel MainTabBtnLabel;
	public UILabel HangarTabBtnLabel;
	public UILabel ShopTabBtnLabel;
	public UILabel GachaTabBtnLabel;
	public UILabel FriendTabBtnLabel;
	public UILabel EtcTabBtnLabel;

    // Package Popup
    public GameObject noticeHangarObj;
    public NoticeNumUI noticeGachaObj;
    /// <summary>
    /// The package popup arrays are parallel, one slot per index. The click handlers map the names
    /// Popup00 to Popup09 to 0 to 9, and SetTabLabel walks NotAgainLabel.Length while indexing
    /// NoticeLabel and PackagePopupTexture with the same i.
    /// </summary>
    public GameObject[] PackagePopupObjs = new GameObject[10];
    public UILabel[] PackagePopupCloseLabel = new UILabel[10];
    public UITexture[] PackagePopupTexture = new UITexture[10];
    public UIButton[] PackagePopupBuyButton = new UIButton[10];
    public UILabel[] PackagePopup_PrePrice = new UILabel[10];
    public UILabel[] PackagePopup_Price = new UILabel[10];
    public UIButton[] PackagePopupCloseButton = new UIButton[10];
    /// <summary>
    /// All ten slots start at -1.
    /// </summary>
    public int[] PackagePopupIdx = new int[10]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1};
    public UIToggle[] PackagePopupToggles = new UIToggle[10];
    public UILabel[] NotAgainLabel = new UILabel[10];
    public UILabel[] NoticeLabel = new UILabel[10];
    public int[] iapIdx = new int[10]{-1, -1, -1, -1, -1, -1, -1, -1, -1, -1};

    /// <summary>
    /// Set by ChangePrevPanel just before it calls ChangePanel. The completing switch then pops the
    /// stack instead of pushing, and may reopen the chat box or the friend request popup.
    /// </summary>
    bool isPrev = false;
    /// <summary>
    /// One-shot flag: the next switch to complete leaves the stack untouched and then clears this
    /// flag.
    /// </summary>
    bool withoutStack = false;
	/// <summary>
	/// True while ChangePanelWithAnim runs. A new switch coroutine exits at once while it is set,
	/// and ChangePanelWithoutStack and ChangePrevPanel return early.
	/// </summary>
	bool lockChangePanel = false;
    /// <summary>
    /// When false, ChangePrevPanel returns immediately, so an Escape that reaches it leaves the
    /// current panel in place.
    /// </summary>
    public bool EnableChangePrevPanel { get; set; }
    /// <summary>
    /// FromChatUI and FromReqFriend are read only on a back switch. There, the first one that is
    /// set reopens its UI and is cleared.
    /// </summary>
    public bool FromChatUI { get; set; }
    public bool FromReqFriend { get; set; }
	/// <summary>
	/// Null until the first switch. ChangePanelWithAnim treats null as the first panel and skips
	/// hiding, fading and destroying.
	/// </summary>
	BasePanel currentPanel = null;

    #region clickedPackagePopup callback
    /// <summary>
    /// Each callback field holds one handler, and its SetClickedPackge... setter replaces the
    /// handler rather than adding another.
    /// </summary>
    clickedPackagePopupDel ClickedPackagePopupDel;//

    clickedPackagePopupCloseDel ClickedPackagePopupCloseDel;//

    clickedPackagePopupCheckDel ClickedPackagePopupCheckDel;//
    #endregion //callback

    /// <summary>
    /// Instance is set first so that Start, Update and network callbacks can reach the manager
    /// through it.
    /// </summary>
    private void Awake()
    {
        Instance = this;

        // Both singletons are checked before they, and CommonPopup, are used here, in Start and in
        // Update.
        GlobalVariables.CheckExist();
        CommonUI.CheckExist();

        StartCoroutine(CheckPurchases());

        // Releases assets that nothing references any more when the menu is created.
        Resources.UnloadUnusedAssets();

        // Each time this menu is created, back navigation starts enabled and the popup reopen
        // flags start cleared.
        this.EnableChangePrevPanel = true;
        this.FromChatUI = false;
        this.FromReqFriend = false;

        // AllVolume reads as 1 when it was never saved. With it on, each channel uses its saved
        // level or the default, for example 0.5 for music and 0.4 for effects and voice on a first
        // launch; with it off, all three channels are set to 0.
        if (PlayerPrefs.GetInt(GameOptionKey.AllVolume, 1) == 1)
        {
            AudioManager.Instance.BackGroundMusicVolume = PlayerPrefs.GetFloat(GameOptionKey.BGMVolume, 0.5f);
            AudioManager.Instance.SoundEffectVolume = PlayerPrefs.GetFloat(GameOptionKey.EffectVolume, 0.4f);
            AudioManager.Instance.CharacterVoiceVolume = PlayerPrefs.GetFloat(GameOptionKey.VoiceVolume, 0.4f);
        }

        else
        {
            AudioManager.Instance.BackGroundMusicVolume = 0f;
            AudioManager.Instance.SoundEffectVolume = 0f;
            AudioManager.Instance.CharacterVoiceVolume = 0f;
        }
    }

    private IEnumerator CheckPurchases()
    {
        DebugEx.Log("CheckPurchases");

        yield return null;
    }
    
    // Use this for initialization
    void Start()
    {
        // Labels are set once now, and SetTabLabel is registered under the key
        // MainMenuPanelManager so it can be called again later. The ContainsKey check stops a
        // second manager from adding the same key, and OnDestroy removes the entry.
        SetTabLabel();
        if (!GlobalVariables.Instance.LabelUpdateDelegate.ContainsKey("MainMenuPanelManager"))
            GlobalVariables.Instance.LabelUpdateDelegate.Add("MainMenuPanelManager", SetTabLabel);
		// With no saved target, the menu shows the title panel through a normal switch.
		if (string.IsNullOrEmpty(GlobalVariables.Instance.MainMenuPanelName))
        {

            ChangePanel(PanelNames.PANEL_TITLE);
        }
		else
		{
            // A saved target names the panel to return to. Most branches clear the stack, push the
            // panels that lead there, and switch without touching the stack so the pushed entries
            // stay as built.
            if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_RAID_ROOM)
			{
				Instance.StackClear();

				// The raid room needs live room data, so the spinner stays up while the status for
				// RaidRoomIdx is requested. A failed or mistyped reply falls back to Main.
				LoadingSpinner.Instance.Show();

				int nDiff = GlobalVariables.Instance.RaidRoomIdx;

				NetworkManager.RaidReqStatus(nDiff, (Protocol p) =>
				{
					LoadingSpinner.Instance.Hide();

					MSGSM_Raid_REQ_Status MsgStatus = p as MSGSM_Raid_REQ_Status;

					if (MsgStatus == null || !MsgStatus.MSGHeader.bResult)
					{
						Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
					}
					else
					{
						RaidRoomPanel.SetInfo(MsgStatus.m_Data.RaidRoom);
						// The stack is pushed bottom first, so Back from the raid room goes to
						// Raid and then to Main.
						Instance.AddToStack(PanelNames.PANEL_MAIN);
						Instance.AddToStack(PanelNames.PANEL_RAID);
						Instance.ChangePanelWithoutStack(PanelNames.PANEL_RAID_ROOM);
					}
				});
			}
            else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_PVP)
            {
                // PvP, Challenge and Raid return with only Main beneath them.
                Instance.StackClear();
                Instance.AddToStack(PanelNames.PANEL_MAIN);
                Instance.ChangePanelWithoutStack(PanelNames.PANEL_PVP);
            }
            else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_CHALLENGE)
            {
                Instance.StackClear();
                Instance.AddToStack(PanelNames.PANEL_MAIN);
                Instance.ChangePanelWithoutStack(PanelNames.PANEL_CHALLENGE);
            }
            else if(GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_CARD_UPGRADE_SELECT)
            {
                Instance.StackClear();
                Instance.AddToStack(PanelNames.PANEL_MAIN);
                // After an upgrade, the back path also passes through Quest or Challenge,
                // depending on which GameResultUI flag is set; when neither is set, Back goes
                // straight to Main.
                if (GameResultUI.questCheck)
                    Instance.AddToStack(PanelNames.PANEL_QUEST);
                else if(GameResultUI.challengeCheck)
                    Instance.AddToStack(PanelNames.PANEL_CHALLENGE);

                Instance.ChangePanelWithoutStack(PanelNames.PANEL_CARD_UPGRADE_SELECT);
            }
			else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_GAME_RESULT)
			{
				// On a return from the game result, the restart and next stage flags hand off to
				// the mission helpers below, and a raid restart repeats the raid status request.
				// When none of these flags is set, this branch performs no switch.
				if (GameResultUI.reStartCheck)
				{
					Instance.ChangePanelToRestartMission();
				}
				else if (GameResultUI.nextStageCheck)
				{
					Instance.ChangePanelToNextMission();
				}
				else if (GameResultUI.reStartCheck_Raid)
                {
					Instance.StackClear();

					LoadingSpinner.Instance.Show();

					int nDiff = GlobalVariables.Instance.RaidRoomIdx;

					NetworkManager.RaidReqStatus(nDiff, (Protocol p) =>
					{
						LoadingSpinner.Instance.Hide();

						MSGSM_Raid_REQ_Status MsgStatus = p as MSGSM_Raid_REQ_Status;

						if (MsgStatus == null || !MsgStatus.MSGHeader.bResult)
						{
							Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
						}
						else
						{
							RaidRoomPanel.SetInfo(MsgStatus.m_Data.RaidRoom);
							// The stack is cleared again inside the callback, which drops anything
							// pushed while the request was pending.
							Instance.StackClear();
							Instance.AddToStack(PanelNames.PANEL_MAIN);
							Instance.AddToStack(PanelNames.PANEL_RAID);
							Instance.ChangePanelWithoutStack(PanelNames.PANEL_RAID_ROOM);
						}
					});
				}
			}
            else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_RAID)
            {
                Instance.StackClear();
                Instance.AddToStack(PanelNames.PANEL_MAIN);
                Instance.ChangePanelWithoutStack(PanelNames.PANEL_RAID);
            }
            else if (GlobalVariables.Instance.MainMenuPanelName == PanelNames.PANEL_QUEST)
			{
                Instance.StackClear();
				Instance.AddToStack(PanelNames.PANEL_MAIN);
				Instance.ChangePanelWithoutStack(PanelNames.PANEL_QUEST);

				// 친구가 보낸건지 확인
				if(GlobalVariables.Instance.FriendHelper != null
					&& !UserData.Instance.IsFriend(GlobalVariables.Instance.FriendHelper.idx) 
					&& !UserData.Instance.IsFriendRequestSend(GlobalVariables.Instance.FriendHelper.idx) 
					&& UserData.Instance.Friends.Count < UserData.Instance.FriendMax 
					&& GlobalVariables.Instance.FriendHelper.isReal)
				{
					// The friend request popup is offered only when the helper is real, is not
					// already a friend or already requested, and the friend list has room. For
					// example, with FriendMax 30 and 30 friends it is skipped.
					Instance.reqFriendPopup.ShowPopup(GlobalVariables.Instance.FriendHelper);
				}
			}
            else
            {
                // Any other saved name takes a plain switch. That switch pushes nothing, because
                // the current key is still empty.
                ChangePanel(GlobalVariables.Instance.MainMenuPanelName);
            }
        }

		// Update delegate 적용
		UpdateInfo();
		// UpdateInfo has just set the badges and now runs on every UserData change. OnDestroy
		// removes it again.
		UserData.Instance.OnChangeDelegate.Add(UpdateInfo);
	}

	/// <summary>
	///  구매 관련 라벨 설정하는 부분
	/// </summary>
	public void SetTabLabel()
  	{
        MonthlyFixedPackage = GameData.iaps.MonthlyFixedPackageInfoz();
        MonthPackageInfoz = GameData.iaps.MonthPackageInfoz();
        TheFirstTimePackages = GameData.iaps.TheFirstTimePackageInfoz();
        StartPackageInfoz = GameData.iaps.StartPackageInfoz();

        // Slot i shows PackagePopupTexture(i + 1), so slot 0 uses texture 1. This loop uses the
        // label and texture arrays without null checks, unlike the close labels below, so every
        // slot up to NotAgainLabel.Length needs them assigned.
        for(int i = 0; i < NotAgainLabel.Length; i++)
        {
            NotAgainLabel[i].SetFont();
            NoticeLabel[i].SetFont();

            PackagePopupTexture[i].mainTexture = ResourceManager.Instance.PackagePopupTexture(i + 1);

            NotAgainLabel[i].text = LanguageData.UIString(LanguageKey.Shop_BuyPackagePopup_NotAgain);
            NoticeLabel[i].text = LanguageData.UIString(LanguageKey.Shop_BuyPackagePopup_Notice);
        }

        // Each tab label gets its font before its text, so the text is drawn with the font chosen
        // for the current language.
        MainTabBtnLabel.SetFont();
        HangarTabBtnLabel.SetFont();
        ShopTabBtnLabel.SetFont();
        GachaTabBtnLabel.SetFont();
        FriendTabBtnLabel.SetFont();
        EtcTabBtnLabel.SetFont();

        MainTabBtnLabel.text = LanguageData.UIString(LanguageKey.Main_Tab_Btn);
        HangarTabBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Tab_Btn);
        ShopTabBtnLabel.text = LanguageData.UIString(LanguageKey.Shop_Tab_Btn);
        GachaTabBtnLabel.text = LanguageData.UIString(LanguageKey.Gacha_Tab_Btn);
        FriendTabBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Community_Btn);
        EtcTabBtnLabel.text = LanguageData.UIString(LanguageKey.Etc_Tab_Btn);

        for (int i = 0; i < PackagePopupCloseLabel.Length; i++)
        {
            // Null close label slots are skipped.
            if (PackagePopupCloseLabel[i] != null)
            {
                PackagePopupCloseLabel[i].SetFont();
                PackagePopupCloseLabel[i].text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
            }
        }
	}

	private void OnDestroy()
	{
		// Unregisters both callbacks added in Start, so neither keeps calling into this destroyed
		// instance.
		GlobalVariables.Instance.LabelUpdateDelegate.Remove("MainMenuPanelManager");
		UserData.Instance.OnChangeDelegate.Remove(UpdateInfo);
	}

    public void SelectTab(MainMenuTab tab)
    {
        // Every tab is deselected first, so exactly one tab ends up selected. A MainMenuTab value
        // beyond TabBtns throws IndexOutOfRangeException.
        for(int i = 0; i < TabBtns.Length; i++)
        {
            TabBtns[i].SetSelect(false);
        }
        TabBtns[(int)tab].SetSelect(true);
    }

    public void EnableTabBtns(bool enable)
    {
        Tabs.SetActive(enable);
    }

    /// <summary>
    /// Escape handling depends on NowUIEventReceiver. When UI input is accepted, one Escape closes
    /// the first open layer in a fixed priority order, then lets the current panel handle Back,
    /// then falls back to the back stack. When it is not accepted, only an open CommonPopup can be
    /// closed, and only while the loading spinner's object is inactive.
    /// </summary>
    void Update()
    {
        // UIEventReceiver보다 큰 팝업이 절대 열리면 안됨.
        if (GlobalVariables.Instance.NowUIEventReceiver)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // Escape does nothing while a tutorial step is running.
                if (TutorialUI.TutorialNow())
                    return;

                // The else-if chain sets the priority, so each press acts on at most one layer:
                // the common popup, then the shared popups, then fleet panel popups, then the
                // panel itself.
                if (CommonPopup.Instance.Show)
                {
                    CommonPopup.Instance.ClosePopup();
                }
                else if ( HangarFullPopup.isShow )
                {
                    HangarFullPopup.Hide();
                }
                else if ( TitlePopup.isShow )
                {
                    TitlePopup.Hide();
                }
                else if ( TriggerPopup.isShow )
                {
                    TriggerPopup.ClosePopup();
                }
                else if (reqFriendPopup.isShow)
                {
                    reqFriendPopup.HidePopup();
                }
                else if (vipPopup.isShow)
                {
                    vipPopup.Hide();
                }
                else if (chatBoxUI.IsShow)
                {
                    chatBoxUI.Hide();
                }
                else if (challengeRankingPopup != null && challengeRankingPopup.IsShow)
                {
                    challengeRankingPopup.OnClickedCloseBtn();
                }
                else if (operationBasePopup != null && operationBasePopup.IsShow)
                {
                    operationBasePopup.OnClickedCloseBtn();
                }
                else if (myInfoPopup != null && myInfoPopup.IsShow)
                {
                    myInfoPopup.OnClickedCloseBtn();
                }
                else if ((currentPanelKey == PanelNames.PANEL_FLEET_MAIN) && currentPanel.GetComponent<UI_016_000_FleetMain>().isPopupOpen )
                {
                    currentPanel.GetComponent<UI_016_000_FleetMain>().ClosePopup();
                }
                else if ((currentPanelKey == PanelNames.PANEL_FLEET_LIST) && currentPanel.GetComponent<UI_016_200_FleetList>().isPopupOpen )
                {
                    currentPanel.GetComponent<UI_016_200_FleetList>().ClosePopup();
                }
                else if ((currentPanelKey == PanelNames.PANEL_FLEET_MEMBER) && currentPanel.GetComponent<UI_016_010_FleetMember>().isPopupOpen)
                {
                    currentPanel.GetComponent<UI_016_010_FleetMember>().ClosePopup();
                }
                else if ((currentPanelKey == PanelNames.PANEL_FLEET_CREATE) && currentPanel.GetComponent<UI_016_300_FleetCreate>().isPopupOpen)
                {
                    currentPanel.GetComponent<UI_016_300_FleetCreate>().ClosePopup();
                }
                else if (currentPanel != null)
                {
                    // When TapBackButton returns true, the panel has consumed Escape. Otherwise
                    // the manager decides, and Main and World first close any visible package
                    // popup, one per press.
                    if(!currentPanel.TapBackButton())
                    {
                        if(currentPanelKey == PanelNames.PANEL_MAIN)
                        {
                            for (int i = 0; i < PackagePopupObjs.Length; i++)
                            {
                                if (PackagePopupObjs[i] != null)
                                {
                                    if (PackagePopupObjs[i].activeSelf)
                                    {
                                        OnClickedPackagePopupClose(PackagePopupObjs[i]);
                                        return;
                                    }
                                }
                            }

                            // On Main with no package popup open, the history is cleared and the
                            // quit prompt is shown.
                            prevPanelStack.Clear();
                            ShowQuitPopup();
                            return;
                        }
                        else if (currentPanelKey == PanelNames.PANEL_CHALLENGE)
                        {
                            // On Challenge, an open challenge popup is hidden instead of leaving
                            // the panel.
                            ChallengePanel cp = currentPanel.GetComponent<ChallengePanel>();
                            if (cp != null && cp.challengePopup.IsShow)
                            {
                                cp.challengePopup.Hide();
                                return;
                            }
                        }
                        else if (currentPanelKey == PanelNames.PANEL_WORLD)
                        {
                            // World closes its own popups in this order: ad, language, volume,
                            // then the first active package popup.
                            WorldPanel wp = currentPanel.GetComponent<WorldPanel>();
                            if(wp != null)
                            {
                                if (wp.adOtherGamePopup != null && wp.adOtherGamePopup.IsShow)
                                {
                                    wp.adOtherGamePopup.HidePopup();
                                    return;
                                }
                                else if (wp.languageSelectPopup != null && wp.languageSelectPopup.IsShow)
                                {
                                    wp.languageSelectPopup.HidePopup();
                                    return;
                                }
                                else if (wp.volumeSettingPopup != null && wp.volumeSettingPopup.IsShow)
                                {
                                    wp.volumeSettingPopup.HidePopup();
                                    return;
                                }

                                for (int i = 0; i < PackagePopupObjs.Length; i++)
                                {
                                    if (PackagePopupObjs[i] != null)
                                    {
                                        if (PackagePopupObjs[i].activeSelf)
                                        {
                                            OnClickedPackagePopupClose(PackagePopupObjs[i]);
                                            return;
                                        }
                                    }
                                }
                            }
                        }

                        // Nothing else handled the key press, so the menu navigates back.
                        ChangePrevPanel();
                    }
                }
                else
                {
                    ChangePrevPanel();
                }

                // Reached after every branch that did not return; the early returns above skip
                // this call.
                GlobalVariables.Instance.SetUIEventReceiver(true);
            }
        }
        else
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (TutorialUI.TutorialNow())
                    return;

                if (!LoadingSpinner.Instance.obj.activeSelf && CommonPopup.Instance.Show)
                {
                    CommonPopup.Instance.ClosePopup();
                }
            }
        }
    }

    #region panel changing methods
       // Change Panel
    /// <summary> 패널변경시에 스택 초기 화 시키지 않음 </summary>
    public void ChangePanel(string _panelName)
    {
        // A request for the panel already shown is ignored. This switch fades, destroys the
        // outgoing panel and pushes its key when it completes. nextPanelKey is set even if the
        // coroutine then exits because another switch holds the lock.
        if (currentPanelKey == _panelName)
            return;

        nextPanelKey = _panelName;
        
        StartCoroutine(ChangePanelWithAnim(_panelName, true, true));
    }
    /// <summary>
    /// Like ChangePanel, but the outgoing panel is parked in keepPanels, so a later switch back
    /// reuses that instance and its state.
    /// </summary>
    public void ChangePanelWithoutDestroy(string _panelName)
    {
        if (currentPanelKey == _panelName)
            return;

        nextPanelKey = _panelName;

        StartCoroutine(ChangePanelWithAnim(_panelName, true, false));
    }
    /// <summary>
    /// The lock is checked before withoutStack is set, so the flag is not left set while another
    /// switch is still running. When this switch completes, it neither pushes nor pops.
    /// </summary>
    public void ChangePanelWithoutStack(string _panelName)
    {
        if (currentPanelKey == _panelName)
            return;

		if (lockChangePanel)
			return;

        withoutStack = true;
        nextPanelKey = _panelName;

        StartCoroutine(ChangePanelWithAnim(_panelName, true, true));
    }

    public void ChangePanelWithoutFade(string _panelName)
    {
		// Skips the fade. The same-panel guard applies only while FriendMenuUI's sort type is
		// INIT, so with any other sort type the current panel is reloaded.
		if (currentPanelKey == _panelName && FriendMenuUI.selectedSortType == SORT_TYPE.INIT)
            return;

        withoutStack = true;
        nextPanelKey = _panelName;

        StartCoroutine(ChangePanelWithAnim(_panelName, false, true));
    }

    public void ChangePanelInFriendMenu(string _panelName)
    {
        // Same conditions and effect as ChangePanelWithoutFade.
        if (currentPanelKey == _panelName && FriendMenuUI.selectedSortType == SORT_TYPE.INIT)
            return;

        withoutStack = true;
        nextPanelKey = _panelName;

        StartCoroutine(ChangePanelWithAnim(_panelName, false, true));
    }

    /// <summary>
    /// Reloads the current panel. withoutStack is set, so the stack is left as it is when the
    /// switch completes.
    /// </summary>
    public void ChangePanelToThis()
    {
        withoutStack = true;
        // There is no same-key guard here, so the current panel is reloaded: a fresh prefab
        // instance is created unless the key is parked in keepPanels, and the old instance is
        // destroyed.
        StartCoroutine(ChangePanelWithAnim(currentPanelKey, true, true));
    }

	/// <summary>
	/// True while a panel switch is running.
	/// </summary>
	public bool IsLock
	{
		get { return lockChangePanel; }
	}

    /// <summary>
    /// Runs one switch. It takes the target from keepPanels or loads its prefab from
    /// MainMenuPrefabs, fades out and hides the old panel, instantiates the new one under
    /// PanelRootObj, destroys or parks the old one, picks BGM, shows the new panel and fades in,
    /// then updates the stack and the current key. The lock is held from start to end and is also
    /// released on the null panel exit.
    /// </summary>
    IEnumerator ChangePanelWithAnim(string _panelName, bool fade, bool destroyPrev)
    {
		if (lockChangePanel)
			yield break;

		lockChangePanel = true;
        
        bool destroy = false;
        BasePanel prevPanel = null;
        BasePanel panel = null;
        UnityEngine.Object goLoad = null;
        // When a panel is already shown, the target is resolved before hiding, so a parked
        // instance is taken out of keepPanels rather than loaded a second time.
        if (currentPanel != null)
        {
            prevPanel = currentPanel;

            if (keepPanels.ContainsKey(_panelName))
            {
                panel = keepPanels[_panelName];
                keepPanels.Remove(_panelName);
            }
            else
            {
                goLoad = ResourceManager.Instance.LoadAsset("MainMenuPrefabs", _panelName, typeof(UnityEngine.Object));
            }

            // With destroyPrev false, the outgoing panel is parked under its own key for later
            // reuse.
            if (destroyPrev)
            {
                destroy = true;
            }
            else
            {
                keepPanels.Add(currentPanelKey, prevPanel);
            }

            // The fade out starts alongside the hide animation, and the loop below waits for the
            // fade if it is still playing.
            if (fade)
            {
                Fade.GetComponent<Animation>().Play(FadeOutAnimName);
            }

            yield return StartCoroutine(prevPanel.HidePanelWithAnim());

            // wait for animation
            while (Fade.GetComponent<Animation>().isPlaying)
                yield return null;

            // The new panel is instantiated only after the old one has hidden. Its scale is reset
            // to one because assigning transform.parent keeps the world transform, which can
            // change the local scale.
            if (goLoad != null)
            {
                panel = (GameObject.Instantiate(goLoad) as GameObject).GetComponent<BasePanel>();
                panel.transform.parent = PanelRootObj.transform;
                panel.transform.localScale = Vector3.one;

                yield return null;
            }

            // The old panel is destroyed only after the new one exists, and a frame is yielded
            // because Destroy takes effect at the end of the frame.
            if (destroy)
            {
                GameObject.Destroy(prevPanel.gameObject);

                yield return null;
            }
        }
        else
        {
            // Beginning Panel, Not Keep inside
            goLoad = ResourceManager.Instance.LoadAsset("MainMenuPrefabs", _panelName, typeof(UnityEngine.Object));

            if (goLoad != null)
            {
                panel = (GameObject.Instantiate(goLoad) as GameObject).GetComponent<BasePanel>();
                panel.transform.parent = PanelRootObj.transform;
                panel.transform.localScale = Vector3.one;
            }
            
            yield return null;
        }

        // check null
        if(panel == null)
        {
            // When no panel was found or loaded, the switch stops with the lock released and
            // currentPanelKey and the stack unchanged.
            DebugEx.LogError("null panel");
            lockChangePanel = false;
            yield break;
        }

        //---------//
        // BGM play          
        //---------//
        if (panel.BGM != null)
        {
            // Title and Main share two tracks. If either is already playing, it continues;
            // otherwise Random.Range(0, 2) returns 0 or 1 and picks BGM_Main or BGM_Title. Other
            // panels play their own clip, and a panel with no BGM stops the music.
            UnityEngine.AudioSource TempAS = AudioManager.Instance.GetAudioSource(); 
            // 현재 나오고 있는 소리가 있다면..
            if( panel.BGM.clipName == "BGM_Title" || panel.BGM.clipName == "BGM_Main" )
            {
                if ( TempAS.clip == null || ( TempAS.clip.name != "BGM_Title" && TempAS.clip.name != "BGM_Main"  ) )
				{
					int nTempRand = UnityEngine.Random.Range( 0, 2 );

					AudioClipName TempACName = new AudioClipName();
					if( nTempRand == 0 )
					{
						TempACName.clipName = "BGM_Main";
					}
					else
					{
						TempACName.clipName = "BGM_Title";
					}
					AudioManager.Instance.playBGM( TempACName );

					TempACName = null;
				}
            }
			else
			{
				AudioManager.Instance.playBGM( panel.BGM );
			}
        }
        else
        {
            AudioManager.Instance.stopBGM();
        }
		
        // Show panel
        panel.DoNotInitPanel = false;
        // DoNotInitPanel is set only when the outgoing key is the card info panel and is cleared
        // in every other case, before ShowPanel reads it.
        if (currentPanelKey == PanelNames.PANEL_CARD_INFO)
        {
            panel.DoNotInitPanel = true;
        }
        panel.ShowPanel();
        

        // Delay frme for next panel show
        yield return null;

        // start fade in animation
        if (fade)
            Fade.GetComponent<Animation>().Play(FadeInAnimName);

        // On a back switch, a chat box or friend request popup that was open before is shown
        // again, and its flag is cleared.
        if (isPrev)
        {
            if (FromChatUI)
            {
                FromChatUI = false;
                ChatBoxUI.Instance.Show();
            }
            else if (FromReqFriend)
            {
                FromReqFriend = false;
                reqFriendPopup.ShowAgain();
            }
        }

        yield return StartCoroutine(panel.ShowPanelAnim());
        
        // wait for animation
        while (Fade.GetComponent<Animation>().isPlaying)
            yield return null;

        // The stack changes only after the animations end. A without-stack switch consumes its
        // flag, a back switch pops the key it returned to, and a forward switch pushes the
        // outgoing key if there is one. Example: going back from Quest with [Main] pops Main,
        // leaving an empty stack with Main current.
        if (withoutStack)
        {
            withoutStack = false;
        }
        else
        {
            if (isPrev)
            {
                isPrev = false;
                prevPanelStack.Pop();
            }
            else
            {
                if (!string.IsNullOrEmpty(currentPanelKey))
                    prevPanelStack.Push(currentPanelKey);
            }
        }

        currentPanelKey = _panelName;
        currentPanel = panel;
        // Unloading after the swap releases assets that only the destroyed panel used.
        Resources.UnloadUnusedAssets();
		lockChangePanel = false;
    }

    /// <summary>
    /// Chooses the Back target. Dungeon lists, special quests and the top-level tabs have fixed
    /// routes, Title and Game Result do not move, and everything else goes to the stack top. The
    /// stack is only peeked here; the pop happens when the switch completes, because isPrev marks
    /// it as a back switch.
    /// </summary>
    public void ChangePrevPanel()
    {
		if (lockChangePanel)
			return;

        if (EnableChangePrevPanel == false)
            return;

        
        // For Quest List //
        if (currentPanelKey == PanelNames.PANEL_WEEKDAYDUNGEON_LIST || currentPanelKey == PanelNames.PANEL_HARDDUNGEON_LIST)
        {
            // The fixed routes use a plain forward switch, so the current key is pushed rather
            // than popped.
            ChangePanel(PanelNames.PANEL_WORLD);
            return;
        }

        // For Special Mission //
        if (currentPanelKey == PanelNames.PANEL_SPECIAL_QUEST)
        {
            // A special quest returns to the list that matches MissionType: Arbeit goes to World,
            // HardMission to the hard dungeon list, and any other type to the weekday list.
            if(GlobalVariables.Instance.MissionType == MissionType.Arbeit)
                ChangePanel(PanelNames.PANEL_WORLD);
            else if (GlobalVariables.Instance.MissionType == MissionType.HardMission)
                ChangePanel(PanelNames.PANEL_HARDDUNGEON_LIST);
            else
                ChangePanel(PanelNames.PANEL_WEEKDAYDUNGEON_LIST);
			
			return;
        }

        //------------//
        // Tap Take Panel
        //------------//

        // For Title Panel //
        if (currentPanelKey == PanelNames.PANEL_TITLE)
        {
            // Title and Game Result panels do not move on Back.
            return;
        }

        // For No Changed Panel To This
        if (currentPanelKey == PanelNames.PANEL_GAME_RESULT)
        {
            return;
        }

        // For Main Panel //
        if(currentPanelKey == PanelNames.PANEL_HANGAR ||
            currentPanelKey == PanelNames.PANEL_SHOP ||
            currentPanelKey == PanelNames.PANEL_GACHA ||
			currentPanelKey == PanelNames.PANEL_COMMUNITY ||
            currentPanelKey == PanelNames.PANEL_ETC ||
            currentPanelKey == PanelNames.PANEL_WORLD)
        {
            // Top-level tab panels go back to Main with the history cleared. The forward switch
            // then pushes the tab's key, so one entry remains afterwards.
            prevPanelStack.Clear();
            ChangePanel(PanelNames.PANEL_MAIN);

            return;
        }

        // Normal Control
        if (prevPanelStack.Count > 0)
        {
            // The key is peeked, not popped, so a switch that the lock refuses leaves the stack as
            // it was.
            string prevKey = prevPanelStack.Peek();

			// When the previous panel is the evolve result, the history is dropped, and the target
			// is Main at tutorial step 7 and Hangar otherwise.
			if (prevKey == PanelNames.PANEL_CARD_EVLOVE_RESULT)
			{
                prevPanelStack.Clear();
                if (TutorialUI.TutorialStep == 7)
                    ChangePanel(PanelNames.PANEL_MAIN);
                else
                    ChangePanel(PanelNames.PANEL_HANGAR);
            }
            else
            {
				isPrev = true;
				ChangePanel(prevKey);
			}            
        }
        else 
        {
            // An empty history with no fixed route shows the quit prompt instead.
            ShowQuitPopup();
            return;
        }
    }
    #endregion

    #region stack control methods
    public void StackClear()
    {
        prevPanelStack.Clear();
    }

    /// <summary>
    /// Pushes directly, so callers push bottom first: AddToStack(Main) then AddToStack(Raid) makes
    /// Raid the first Back target.
    /// </summary>
    public void AddToStack(string panelName)
    {
        prevPanelStack.Push(panelName);
    }
    #endregion

    public void ShowQuitPopup()
    {
        // Plays the caution sound. If the login event list is empty, it is fetched first and the
        // exit popup opens in the reply whether or not the request succeeded; otherwise the popup
        // opens at once.
        AudioManager.Instance.playSoundEffect(cautionClip, 1.0f);

        if (UserData.Instance.GotLoginEvent.Count == 0)
        {
            LoadingSpinner.Instance.Show();

            NetworkManager.GMGetLoginEventInfo((Protocol p) => {

                LoadingSpinner.Instance.Hide();

                MSGSM_GM_GetLoginEventInfo msgData = p as MSGSM_GM_GetLoginEventInfo;

                if (msgData != null && msgData.MSGHeader.bResult)
                {
                    List<_LoginEventInfo> infolist = new List<_LoginEventInfo>();
                    foreach (var info in msgData.m_Data.LoginEventInfo.Values)
                    {
                        infolist.Add(info);
                    }

                    // Events are stored in ascending nIdx order, so indexes 3, 1, 2 are kept as 1,
                    // 2, 3.
                    infolist.Sort((_LoginEventInfo x, _LoginEventInfo y) => {
                        return x.nIdx.CompareTo(y.nIdx);

                    });

                    UserData.Instance.GotLoginEvent = infolist;
                }

                CommonPopup.Instance.SetPopupExit(LanguageData.UIString(LanguageKey.Quit_Popup_Title));
            });
        }
        else
        {
            CommonPopup.Instance.SetPopupExit(LanguageData.UIString(LanguageKey.Quit_Popup_Title));
        }
        
    }
    #region Tab button callback method
    public void OnClickMainTab()
    {
        ChangePanel(PanelNames.PANEL_MAIN);
    }

    public void OnClickHangarTab()
    {
        // Opening the hangar resets MissionType to Story before the switch.
        GlobalVariables.Instance.MissionType = MissionType.Story;
        ChangePanel(PanelNames.PANEL_HANGAR);
    }

    public void OnClickGachaTab()
    {
        // Change Panel
        ChangePanel(PanelNames.PANEL_GACHA);
    }

    public void OnClickShopTab()
    {
        // IAPManager's object is activated before CheckRemainProduct is called on it.
        IAPManager.Instance.gameObject.SetActive(true);
		IAPManager.Instance.CheckRemainProduct();

        ChangePanel(PanelNames.PANEL_SHOP);
    }

    public void OnClickedFriendTab()
    {
        ChangePanel(PanelNames.PANEL_COMMUNITY);
    }

    public void OnClickEtcTab()
    {
        // The World tab turns back navigation on again before switching.
        EnableChangePrevPanel = true;

        ChangePanel(PanelNames.PANEL_WORLD);
    }

    // 공습 버튼 callback
    public void OnClickRaidBtn()
    {
        ChangePanel(PanelNames.PANEL_RAID);
    }
    #endregion

	// 친구들이 보낸 추천 친구가 있는지 체크하고 패널 변경
	public void CheckFriendRecommendAndChangePanelToFriendWingman()
    {
        // The switch to the wingman list happens only after a successful recommend reply. On
        // failure the spinner hides and the panel stays.
        LoadingSpinner.Instance.Show();

        NetworkManager.BuddyRecommend((Protocol p) => {

            LoadingSpinner.Instance.Hide();

            MSGSM_Buddyz_Recommend MsgData = p as MSGSM_Buddyz_Recommend;
            if (MsgData != null && MsgData.MSGHeader.bResult)
            {
                ChangePanel(PanelNames.PANEL_FRIENDS_WINGMAN_LIST);
            }

        });
    }

    // 실패한 임무 재시도
	public void ChangePanelToRestartMission()
	{
        // A story retry first checks that the mission exists, then rebuilds the stack as Quest
        // over Main and opens formation select with a normal switch, which also pushes the current
        // key when there is one. A challenge retry opens the challenge deck with Challenge over
        // Main. Any other mission type does nothing.
        if (GlobalVariables.Instance.MissionType == MissionType.Story)
        {
            int nStage = GlobalVariables.Instance.StageId;
            int nMission = GlobalVariables.Instance.MissionId;

            MissionInfozData mInfoz = GameData.missions.GetMission(nStage, nMission);
            if (mInfoz == null)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle), LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc), null, null, false);
                return;
            }

            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.AddToStack(PanelNames.PANEL_QUEST);
            Instance.SelectTab(MainMenuTab.Main);
            Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Challenge)
        {
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.AddToStack(PanelNames.PANEL_CHALLENGE);
            Instance.ChangePanelWithoutStack(PanelNames.PANEL_CHALLENGE_DECK);
        }
    }

    // 성공한 임무로부터 다음 임무 이동 OR 현재 임무 재시도
    public void ChangePanelToNextMission()
    {
        if (GlobalVariables.Instance.MissionType == MissionType.Story)
        {
            int nStage = GlobalVariables.Instance.StageId;
            int nMission = GlobalVariables.Instance.MissionId;

            // Moves to the next mission in the stage, or to mission 1 of the next stage after the
            // last mission; for example, the last mission of stage 2 becomes stage 3 mission 1.
            // The GlobalVariables ids stay advanced even if the missing data popup is shown below.
            if (GameData.missions.IsLastMissionInStage(nStage, nMission) == false)
            {
                GlobalVariables.Instance.MissionId = nMission + 1;
            }
            else
            {
                GlobalVariables.Instance.StageId = nStage + 1;
                GlobalVariables.Instance.MissionId = 1;
            }

            MissionInfozData mInfoz = GameData.missions.GetMission(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);
            if (mInfoz == null)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle), LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc), null, null, false);
                return;
            }

            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.AddToStack(PanelNames.PANEL_QUEST);
            Instance.SelectTab(MainMenuTab.Main);

			// At tutorial step 2, a FriendData built from fixed values with idx -1 is set as the
			// helper, and the stage is loaded before the switch. The spinner is hidden in both the
			// success and the error callback.
			if (TutorialUI.TutorialStep == 2)
			{
                FriendData friendHelper = new FriendData(-1, string.Empty, 0, string.Empty, 0, -1, 0);
                GlobalVariables.Instance.FriendHelper = friendHelper;

                ResourceManager.Instance.LoadStage(GlobalVariables.Instance.StageId, (List<MissionData> asset) => {

                    LoadingSpinner.Instance.Hide();

                    Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
                }, () => {

                    DebugEx.LogError("load stage error");
                    LoadingSpinner.Instance.Hide();

                });
			}
            else
                Instance.ChangePanel(PanelNames.PANEL_FORMATION_SELECT);
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.Challenge)
        {
            Instance.StackClear();
            Instance.AddToStack(PanelNames.PANEL_MAIN);
            Instance.AddToStack(PanelNames.PANEL_CHALLENGE);
            Instance.ChangePanelWithoutStack(PanelNames.PANEL_CHALLENGE_DECK);
        }
    }

	/// <summary>
	/// Returns to the screen a mission was entered from, chosen by MissionType. For Story it sets
	/// the stage and mission shown in Quest: the same one after a loss, the next mission after a
	/// win, or mission 1 of the next stage after a stage's last mission unless that stage is
	/// StageMax. For example, winning the last mission of stage 4 with StageMax 10 shows stage 5
	/// mission 1.
	/// </summary>
	public void ChangePanelToLastMissionEnter()
	{
		bool bWin = GlobalVariables.Instance.GameResultData.clear;

		if(GlobalVariables.Instance.MissionType == MissionType.Story)
		{
			if(bWin == false)
			{
				QuestPanel.SetStage(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);
			}
			else
			{
				if (GameData.missions.IsLastMissionInStage(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId))
				{
					if (GlobalVariables.Instance.StageId == GameData.missions.StageMax)
					{
						QuestPanel.SetStage(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);
					}
					else
					{
						QuestPanel.SetStage(GlobalVariables.Instance.StageId + 1, 1);
					}
				}
				else
				{
					QuestPanel.SetStage(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId + 1);
				}
			}

			Instance.StackClear();
			Instance.AddToStack(PanelNames.PANEL_MAIN);
			Instance.ChangePanelWithoutStack(PanelNames.PANEL_QUEST);
		}
		else if(GlobalVariables.Instance.MissionType == MissionType.SpecialMission)
		{
            // Special mission and raid reload their data from the server first. A failed or
            // mistyped reply falls back to Main with an empty stack.
            Instance.StackClear();

            LoadingSpinner.Instance.Show();

            NetworkManager.GMGetSpecialMissionInfo ((Protocol p) => {  

                LoadingSpinner.Instance.Hide();

                MSGSM_GM_GetSpecialMissionInfo MsgData = p as MSGSM_GM_GetSpecialMissionInfo;

                if(MsgData == null || !MsgData.MSGHeader.bResult)
                {
                    Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
                }
                else
                {
                    Instance.AddToStack(PanelNames.PANEL_MAIN);
                    Instance.ChangePanelWithoutStack(PanelNames.PANEL_SPECIAL_MISSION);
                }
            });
		}
		else if (GlobalVariables.Instance.MissionType == MissionType.Raid)
		{
			Instance.StackClear();

			LoadingSpinner.Instance.Show();

			int nDiff = GlobalVariables.Instance.RaidRoomIdx;

			NetworkManager.RaidReqStatus(nDiff, (Protocol p) =>
			{
				LoadingSpinner.Instance.Hide();

				MSGSM_Raid_REQ_Status MsgStatus = p as MSGSM_Raid_REQ_Status;

				if (MsgStatus == null || !MsgStatus.MSGHeader.bResult)
				{
					Instance.ChangePanelWithoutStack(PanelNames.PANEL_MAIN);
				}
				else
				{
					RaidRoomPanel.SetInfo(MsgStatus.m_Data.RaidRoom);
					Instance.AddToStack(PanelNames.PANEL_MAIN);
					Instance.AddToStack(PanelNames.PANEL_RAID);
					Instance.ChangePanelWithoutStack(PanelNames.PANEL_RAID_ROOM);
				}
			});
		}
		else if(GlobalVariables.Instance.MissionType == MissionType.Challenge)
		{
			Instance.StackClear();
			Instance.AddToStack(PanelNames.PANEL_MAIN);
			Instance.ChangePanelWithoutStack(PanelNames.PANEL_CHALLENGE);
		}
	}
    
    /// <summary>
    /// The hangar badge shows when card count is at or above CardMax, or when TotalUpgrade is at
    /// most 1 and MissionId is at least 2. The gacha badge shows the number of whole 200-point
    /// units: 450 friend points gives 2, and 150 hides the badge.
    /// </summary>
    void UpdateInfo()
	{
        if (UserData.Instance.Cards.Count >= UserData.Instance.CardMax || (UserData.Instance.TotalUpgrade <= 1 && UserData.Instance.MissionId >= 2))
        {
            noticeHangarObj.SetActive(true);
        }
        else
        {
            noticeHangarObj.SetActive(false);
        }

        if (UserData.Instance.FriendPointNow >= 200)
        {
            noticeGachaObj.gameObject.SetActive(true);
            noticeGachaObj.numLabel.text = (UserData.Instance.FriendPointNow / 200).ToString();
        }
        else
        {
            noticeGachaObj.gameObject.SetActive(false);
        }
	}

    /// <summary>
    /// Replaces any handler registered earlier.
    /// </summary>
    public void SetClickedPackgePopup(clickedPackagePopupDel del)
    {
        ClickedPackagePopupDel = del;
    }

    #region IAP Package Popup button
    public void OnClickedPackagePopup(GameObject popup)
    {
        // Maps the popup object's name to its slot and passes it to the registered handler. A name
        // outside Popup00 to Popup09 gives -1, and with no handler registered the click does
        // nothing.
        int nIdx = -1;
        switch(popup.name)
        {
            case "Popup00" : nIdx = 0; break;
            case "Popup01" : nIdx = 1; break;
            case "Popup02" : nIdx = 2; break;
            case "Popup03" : nIdx = 3; break;
            case "Popup04" : nIdx = 4; break;
            case "Popup05" : nIdx = 5; break;
            case "Popup06" : nIdx = 6; break;
            case "Popup07" : nIdx = 7; break;
            case "Popup08" : nIdx = 8; break;
            case "Popup09" : nIdx = 9; break;
            default : nIdx = -1; break;
        }

        DebugEx.Log(string.Format("OnClickedPackagePopup - nIdx : {0}", nIdx));

        if (ClickedPackagePopupDel != null)
        {
            ClickedPackagePopupDel(nIdx);
        }

    }

    public void SetClickedPackgePopupClose(clickedPackagePopupCloseDel del)
    {
        ClickedPackagePopupCloseDel = del;
    }

    // 패키지 팝업 창 끌 때 callback
    public void OnClickedPackagePopupClose(GameObject popup)
    {
        // Uses the same name-to-slot mapping. Update also calls this for the first active package
        // popup when Escape is pressed on Main or World.
        int nIdx = -1;
        switch(popup.name)
        {
            case "Popup00" : nIdx = 0; break;
            case "Popup01" : nIdx = 1; break;
            case "Popup02" : nIdx = 2; break;
            case "Popup03" : nIdx = 3; break;
            case "Popup04" : nIdx = 4; break;
            case "Popup05" : nIdx = 5; break;
            case "Popup06" : nIdx = 6; break;
            case "Popup07" : nIdx = 7; break;
            case "Popup08" : nIdx = 8; break;
            case "Popup09" : nIdx = 9; break;
            default : nIdx = -1; break;
        }

        DebugEx.Log(string.Format("OnClickedPackagePopupClose - nIdx : {0}", nIdx));

        if (ClickedPackagePopupCloseDel != null)
        {
            ClickedPackagePopupCloseDel(nIdx);
        }
    }

    public void SetClickedPackgeCheckPopup(clickedPackagePopupCheckDel del)
    {
        ClickedPackagePopupCheckDel = del;
    }

    public void OnClickedPackagePopupCheck(GameObject popup)
    {
        // Same mapping again, without the log line.
        int nIdx = -1;
        switch(popup.name)
        {
            case "Popup00" : nIdx = 0; break;
            case "Popup01" : nIdx = 1; break;
            case "Popup02" : nIdx = 2; break;
            case "Popup03" : nIdx = 3; break;
            case "Popup04" : nIdx = 4; break;
            case "Popup05" : nIdx = 5; break;
            case "Popup06" : nIdx = 6; break;
            case "Popup07" : nIdx = 7; break;
            case "Popup08" : nIdx = 8; break;
            case "Popup09" : nIdx = 9; break;
            default : nIdx = -1; break;
        }

        if (ClickedPackagePopupCheckDel != null)
        {
            ClickedPackagePopupCheckDel(nIdx);
        }
    }
    #endregion //IPA Package Popup

    public void OnClickedRank()
    {
        Instance.ShowMyInfo();
    }

    public void ShowOperationBase()
    {
        // On first use, builds the popup from the OperationBase prefab under PanelRootObj at the
        // local origin. It then sends the request and shows the popup straight away, so the reply
        // updates UserData after the popup is already visible.
        if (operationBasePopup == null)
        {

            GameObject go = GameObject.Instantiate(ResourceManager.Instance.LoadAsset("MainMenuPrefabs", "OperationBase", typeof(GameObject))) as GameObject;
            if (go != null)
            {
                operationBasePopup = go.GetComponent<OperationBase>();

                go.transform.parent = PanelRootObj.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }

        if (operationBasePopup != null)
        {
            LoadingSpinner.Instance.Show();

            NetworkManager.GetOperationBase((Protocol response) => {
                LoadingSpinner.Instance.Hide();
                MSGSM_GetOperationBase MsgData = response as MSGSM_GetOperationBase;
                if (MsgData != null && MsgData.MSGHeader.bResult)
				{
					UserData.Instance.UpdateOperationBase(MsgData.m_Data.m_OperationBaseInfo);
                }
            });

            operationBasePopup.ShowPopup();
        }
    }

    public void ShowMyInfo()
    {
        // Same create-once pattern with the MyInfo prefab; later calls reuse the stored instance.
        if (myInfoPopup == null)
        {
            GameObject go = GameObject.Instantiate(ResourceManager.Instance.LoadAsset("MainMenuPrefabs", "MyInfo", typeof(GameObject))) as GameObject;
            if (go != null)
            {
                myInfoPopup = go.GetComponent<MyInfoPopup>();

                go.transform.parent = PanelRootObj.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }

        myInfoPopup.ShowPopup();
    }

    public void ShowMyAccount()
    {
        // Same create-once pattern with the MyAccount prefab.
        if (myAccountPopup == null)
        {
            GameObject go = GameObject.Instantiate(ResourceManager.Instance.LoadAsset("MainMenuPrefabs", "MyAccount", typeof(GameObject))) as GameObject;
            if (go != null)
            {
                myAccountPopup = go.GetComponent<MyAccountPopup>();
                
                go.transform.parent = PanelRootObj.transform;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;
            }
        }

        myAccountPopup.ShowPopup();
    }

    public void RefreshSlot()
    {
    }

	public void OnClickOpenDeck2()
	{
	}

    public void OnClickOpenDeck3()
    {
        DebugEx.Log("OnClickOpenDeck3()");

        int nCurCardCnt = UserData.Instance.CardInDeck;
        ShopInfozData iInfozData = GameData.shops.GetShopItem(96);

        // Below 2 cards in the deck, the buy popup opens with an error text and no callback.
        // Otherwise the method returns when CanBuyItem is false, and if not it opens the buy popup
        // with RefreshSlot as the callback.
        if (nCurCardCnt < 2)
        {
            CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), iInfozData, null, LanguageData.UIString(LanguageKey.Error_Cannot_Buy_Deck3));
        }
        else
        {
            if (GameData.shops.CanBuyItem(iInfozData) == false)
                return;
            
            CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), iInfozData, RefreshSlot, null);
        }
    }

    public void OnClickOpenDeck4()
    {
        DebugEx.Log("OnClickOpenDeck4()");

        int nCurCardCnt = UserData.Instance.CardInDeck;
        ShopInfozData iInfozData = GameData.shops.GetShopItem(62);

        // Same shape with a threshold of 3: a CardInDeck of 2 opens the error version of the
        // popup.
        if (nCurCardCnt < 3)
		{
			CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), iInfozData, null, LanguageData.UIString(LanguageKey.Error_Cannot_Buy_Deck4));
        }
        else
        {
            if (GameData.shops.CanBuyItem(iInfozData) == false)
                return;

            CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), iInfozData, RefreshSlot, null);
        }
    }

    public void OnClickOpenDeck5()
    {
        DebugEx.Log("OnClickOpenDeck5()");

        int nCurCardCnt = UserData.Instance.CardInDeck;
        ShopInfozData iInfozData = GameData.shops.GetShopItem(63);

        // Same shape with a threshold of 4 and its own shop item and error text.
        if (nCurCardCnt < 4)
        {
            CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), iInfozData, null, LanguageData.UIString(LanguageKey.Error_Cannot_Buy_Deck5));
        }
        else
        {
            if (GameData.shops.CanBuyItem(iInfozData) == false)
                return;

			CommonPopup.Instance.SetPopupBuyItem(LanguageData.UIString(LanguageKey.IngameShop_Title_Label), iInfozData, RefreshSlot, null);
        }
    }
}

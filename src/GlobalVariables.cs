// The game's GlobalVariables: the persistent singleton (kept across scenes) holding login settings, UI colours and switches, the label refresh table and shared constants.
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GlobalVariables : MonoBehaviour
{
    public delegate void voidDelNoArg();

    public enum LoginSiteType
    {
        Guest = 0,
        Facebook,
        GooglePlus,
        Naver,
        Cultureland,
    }

    private static GlobalVariables instance;
    static readonly string objectName = "GlobalVariables";

    public static GlobalVariables Instance
    {
        get
        {
            CheckExist();
            return instance;
        }
    }

    /// <summary>
    /// Reuses an object named "GlobalVariables" already in the scene, else builds one with its FontManager and the run's one NetworkManager (kept with it across scenes).
    /// </summary>
    public static void CheckExist()
    {
        if (instance == null)
        {
            GameObject obj = GameObject.Find(objectName);
            if (obj == null)
            {
                obj = new GameObject(objectName);
                obj.AddComponent<FontManager>();
                obj.AddComponent<NetworkManager>();
                obj.AddComponent<GlobalVariables>();
            }
            instance = obj.GetComponent<GlobalVariables>();
        }
    }

    void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    #region constants
    public const int DeckCount = 5;
    public const int CardCountInDeck = 5;
    public const int CardMaxInFormation = 5;
    // The formation plus the friend's slot.
    public const int CardMaxInGame = CardCountInDeck + 1;
    public const int ChallengeStageStart = 1;
    public const int ChallengeStageEnd = ReadOnlyValues.MaxChallengeStage;
    public const int RankEnableRaid = 10;
    public const int RankEnableChallenge = 15;
    public const int RankEnablePvP = 20;
    public const float LongTapTime = 0.5f;
    // Server times are epoch milliseconds: a server silent for a minute or more counts as down.
    public const long validServerTimeGap = 60 * 1000;
    public static AreaCode areaCode = AreaCode.JP;
    public static bool isTest = false;

    public static int StageMax { get { return GameData.missions.StageMax; } }

    public static readonly Color SelectColor = Color.white;
    public static readonly Color DefaultColor = new Color(0.6f, 0.6f, 0.6f);
    public static readonly Color DisableColor = new Color(0.35f, 0.35f, 0.35f);
    public static readonly Color SelectedTabColor = new Color(1f, 0.85f, 0.3f);
    #endregion

    #region login
    static readonly string AutoLoginPref = "AutoLogin";
    static readonly string AutoLoginOptionPref = "AutoLoginOption";
    static readonly string LoginSitePref = "LoginSite";
    static readonly string SocialLoginPref = "SocialLogin";

    public static bool bIsLogined = false;
    // Raid server; empty means the raid requests go to the game server.
    public static string IP = string.Empty;
    public static int Port = 0;

    public static void AutoLogin(bool on)
    {
        PlayerPrefs.SetInt(AutoLoginPref, on ? 1 : 0);
        PlayerPrefs.Save();
    }

    public static bool IsAutoLogin()
    {
        return PlayerPrefs.GetInt(AutoLoginPref, 0) == 1;
    }

    // The player's auto-login option, on unless turned off.
    public static bool isAutoOption()
    {
        return PlayerPrefs.GetInt(AutoLoginOptionPref, 1) == 1;
    }

    public static void LoginSite(LoginSiteType site)
    {
        PlayerPrefs.SetInt(LoginSitePref, (int)site);
        PlayerPrefs.Save();
    }

    public static LoginSiteType GetLoginSite()
    {
        return (LoginSiteType)PlayerPrefs.GetInt(LoginSitePref, (int)LoginSiteType.Guest);
    }

    // A guest logs in with the bare device id: no channel prefix from an earlier social attempt.
    public static void LoginWithGuest()
    {
        Protocol.SetChannelName(string.Empty);
        PlayerPrefs.SetInt(SocialLoginPref, 0);
    }

    // The caller has set the social channel prefix already.
    public static void LoginWithSocial()
    {
        PlayerPrefs.SetInt(SocialLoginPref, 1);
    }

    // Google Play Games sign-in is not rebuilt: every attempt ends at once, not signed in.
    public static bool mGPGS_Authenticating = false;
    public static bool GPGS_Authenticated = false;
    public static string GPGS_ID = string.Empty;
    public static string GPGS_Email = string.Empty;

    public static void GPGS_Authenticate()
    {
        mGPGS_Authenticating = true;
        GPGS_Authenticated = false;
        GPGS_ID = string.Empty;
        GPGS_Email = string.Empty;
        mGPGS_Authenticating = false;
    }

    public static IEnumerator GPGS_ShowAchievementsUI()
    {
        if (!GPGS_Authenticated)
        {
            DebugEx.Log("GPGS: not signed in, no achievements UI");
        }
        yield break;
    }

    public bool NowLoginGift { get; set; }

    // Waits a second (a store page was just opened), then quits.
    public IEnumerator WaitForOneSecond()
    {
        yield return new WaitForSeconds(1f);
        Application.Quit();
    }
    #endregion

    #region UI
    // The NGUI event cameras: the main UI layer, and the second UI layer.
    static readonly string UILayerName = "NGUI";
    static readonly string UI2LayerName = "NGUI2";

    public bool NowUIEventReceiver { get; private set; } = true;

    public void SetUIEventReceiver(bool enable)
    {
        NowUIEventReceiver = enable;
        SetEventCameras(UILayerName, enable);
    }

    public void SetUI2EventReceiver(bool enable)
    {
        SetEventCameras(UI2LayerName, enable);
    }

    static void SetEventCameras(string layerName, bool enable)
    {
        int layer = LayerMask.NameToLayer(layerName);
        foreach (UICamera cam in FindObjectsOfType<UICamera>())
        {
            if (cam.gameObject.layer == layer)
                cam.enabled = enable;
        }
    }

    // Screens register here to relabel themselves when the language changes.
    public Dictionary<string, voidDelNoArg> LabelUpdateDelegate = new Dictionary<string, voidDelNoArg>();

    public void LabelUpdate()
    {
        foreach (voidDelNoArg update in new List<voidDelNoArg>(LabelUpdateDelegate.Values))
        {
            if (update != null)
                update();
        }
    }

    public string MainMenuPanelName { get; set; }

    public GameObject Load_MainMenuPrefabs(string prefabName)
    {
        GameObject go = Instantiate(ResourceManager.Instance.LoadAsset("MainMenuPrefabs", prefabName, typeof(GameObject))) as GameObject;
        go.name = prefabName;
        return go;
    }

    public static ShopPanel.eShopType InitShopTab = ShopPanel.eShopType.eCash;

    public static string GetItemIconSpriteName(int itemIdx)
    {
        return string.Format("ms_item_{0}", GameData.items.GetIconType(itemIdx));
    }

    // e.g. Fleet_MemberType_SubMaster gives "fleet_grade_submaster".
    public string GetFleetGrade_SpriteName(Fleet_MemberType memberType)
    {
        return "fleet_grade_" + memberType.ToString().Replace("Fleet_MemberType_", string.Empty).ToLower();
    }

    public static int lastChatIdxForChatBox = -1;
    public static int lastChatIdxForFleetChat = -1;

    public static bool Check_nStar = false;
    public static int UpgradeResult = 0;
    #endregion

    #region daily quests
    private List<_DailyEventQuestInfo> dailyEventQuests = new List<_DailyEventQuestInfo>();

    public void ClearDailyEventQuest()
    {
        dailyEventQuests.Clear();
    }

    public void AddDailyEventQuest(_DailyEventQuestInfo quest)
    {
        dailyEventQuests.Add(quest);
    }
    #endregion

    #region shop
    public void BuyItem(int shopIdx, voidDelNoArg onSuccess = null)
    {
        SendBuyItem(shopIdx, false, onSuccess);
    }

    public void BuyAndUseItem(int shopIdx, voidDelNoArg onSuccess)
    {
        SendBuyItem(shopIdx, true, onSuccess);
    }

    private void SendBuyItem(int shopIdx, bool useNow, voidDelNoArg onSuccess)
    {
        LoadingSpinner.Instance.Show();
        NetworkManager.BuyItem(shopIdx, useNow, delegate(Protocol p)
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_SHOP_BUY_ITEM reply = p as MSGSM_SHOP_BUY_ITEM;
            if (reply == null || !reply.MSGHeader.bResult)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.Error_Network), null, null, false);
                return;
            }
            if (onSuccess != null)
                onSuccess();
        });
    }

    /// <summary>
    /// Uses amount of the owned item userItemIdx. Cards it gives (a plane ticket) are shown on the gacha result panel.
    /// </summary>
    public void UseItem(ItemInfozData itemInfo, int userItemIdx, int amount, voidDelNoArg onSuccess = null)
    {
        LoadingSpinner.Instance.Show();
        NetworkManager.UseItem(userItemIdx, amount, delegate(Protocol p)
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_Use_Item reply = p as MSGSM_Use_Item;
            if (reply == null || !reply.MSGHeader.bResult)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.Error_Network), null, null, false);
                return;
            }
            DebugEx.Log("Used item " + itemInfo.nIdx + " x" + amount);
            if (reply.m_Data.Cardz.Count > 0)
            {
                GachaResultPanel.InitInfo(reply.m_Data.Cardz);
                MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_GACHA_RESULT);
            }
            if (onSuccess != null)
                onSuccess();
        });
    }
    #endregion

    // The dice grade of a special enchant rises with the card's level over its maximum ((grade + 1) * 10), from 1 up to the card's grade.
    public static int GetSpecialEnchantDiceGrade(int cardGrade, int level)
    {
        int maxLevel = (cardGrade + 1) * 10;
        return Mathf.Clamp(1 + (level - 1) * cardGrade / maxLevel, 1, cardGrade);
    }
}

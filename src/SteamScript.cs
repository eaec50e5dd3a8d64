/*
 * Lazily created singleton that exposes Steam identity, ticket, language and init state, plus
 * purchase, stats and achievement entry points. Each property returns string.Empty or false and
 * each method body is empty, so callers always get those values and no side effects.
 */
using UnityEngine;

public class SteamScript : MonoBehaviour
{
    public SteamScript() { }

    private static SteamScript instance = null;

    /// <summary>
    /// Reuses a SteamScript already in the scene, otherwise creates a GameObject named SteamScript
    /// to hold one, then caches it; if that object is destroyed, Unity's null comparison makes the
    /// next access look it up again.
    /// </summary>
    public static SteamScript Instance
    {
        get
        {
            if (instance == null)
            {
                SteamScript obj = GameObject.FindObjectOfType<SteamScript>();
                if (obj == null)
                {
                    GameObject newObj = new GameObject("SteamScript");
                    obj = newObj.AddComponent<SteamScript>();
                }
                instance = obj;
            }
            return instance;
        }
    }

    void Awake()
    {
    }

    #region 기본 API

    /// <summary>
    /// Callers receive an empty string here, never null.
    /// </summary>
    public string Steam_ID
    {
        get
        {
            return string.Empty;
        }
    }

    public string SteamUser_ID
    {
        get
        {
            return string.Empty;
        }
    }

    public string SteamTicket
    {
        get
        {
            return string.Empty;
        }
    }

    public bool isInit
    {
        get
        {
            return false;
        }
    }

    public string SteamLanguage
    {
        get
        {
            return string.Empty;
        }
    }

    void OnEnable()
    {
    }

    #endregion //기본 API

    #region System

    void Update()
    {
    }

    #endregion //System

    #region 초기화

    private void Init()
    {
    }

    #endregion //초기화

    #region 페이먼트

    public void SetPurchase(IAPInfozData iapInfozData)
    {
    }

    public void RequestStats()
    {
    }

    public void SetAchievement()
    {
    }

    #endregion //페이먼트

}

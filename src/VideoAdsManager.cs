/*
 * Singleton for rewarded video ads that keeps a cancel count and a cooldown deadline, both kept in
 * PlayerPrefs and reset once per calendar day. Awake loads or resets them, VideoAdsCancel
 * lengthens the cooldown with each cancel, VideoAdsCancelCountRefresh clears both, and
 * isReady_UnityAds compares the deadline with the current minute of the day. The readiness
 * properties all return false and the show methods are empty.
 */
using UnityEngine;

public class VideoAdsManager : MonoBehaviour
{
    public GameObject _TapjoyUnity;

    private Video_RewardType _NowReward;

    /// <summary>
    /// Cooldown end in minutes since local midnight; 0 means no cooldown.
    /// </summary>
    private int nLimitTime;
    /// <summary>
    /// Cancels counted today, capped at 5.
    /// </summary>
    private int nCancelCount;

    private readonly string szDelaySetDayKey = "VideoAdsCancelDay";
    private readonly string szGhemDoubleAdsDelayKey = "GhemDoubleAdsDelay";
    readonly string szVideoAdsCancelCountKey = "VideoAdsCancel";

    public VideoAdsManager() { }

    private static VideoAdsManager instance = null;

    public static VideoAdsManager Instance
    {
        get
        {
            DebugEx.Log("Get VideoAdsManager Instance");
            if (instance == null)
            {
                VideoAdsManager obj = GameObject.FindObjectOfType<VideoAdsManager>();

                if (obj == null)
                {
                    GameObject newObj = new GameObject("VideoAdsManager");
                    obj = newObj.AddComponent<VideoAdsManager>();
                }

                instance = obj;
            }
            return instance;
        }
    }

    void Awake()
    {
        // A second instance leaves the first registered but still loads the same saved values into
        // its own fields.
        if (instance == null)
        {
            DebugEx.Log("VideoAdsManager Init instance");
            instance = this;
        }
        else
            DebugEx.Log("VideoAdsManager is already");

        // Whole days from DateTime.MinValue to today's local date; this changes at midnight, so a
        // mismatch with the saved number marks the first run of a new day.
        int nCount = (int)(System.DateTime.Now.Date - System.DateTime.MinValue).TotalDays;

        if (PlayerPrefs.GetInt(szDelaySetDayKey, 0) != nCount)
        {
            // 하루에 한번 갱신
            PlayerPrefs.SetInt(szDelaySetDayKey, nCount);
            nLimitTime = 0;
            nCancelCount = 0;
            PlayerPrefs.SetInt(szGhemDoubleAdsDelayKey, nLimitTime);
            PlayerPrefs.SetInt(szVideoAdsCancelCountKey, nCancelCount);
        }
        else
        {
            // Same day: restore the cooldown and cancel count saved earlier.
            nLimitTime = PlayerPrefs.GetInt(szGhemDoubleAdsDelayKey, 0);
            nCancelCount = PlayerPrefs.GetInt(szVideoAdsCancelCountKey, 0);
        }
    }

    public void VideoReady()
    {

    }

    public bool isReady
    {
        get
        {
            return false;
        }
    }

    public bool isReady_Tapjoy
    {
        get
        {
            return false;
        }
    }

    public bool isReady_UnityAds
    {
        get
        {
            // Minutes since local midnight, e.g. 14:30 gives 870; both branches return false.
            int nNow = (int)System.DateTime.Now.TimeOfDay.TotalMinutes;

            if (nLimitTime > nNow)
            {
                return false;
            }

            return false;
        }
    }


    public void ShowVideo_CashPiece()
    {
    }

    public void ShowVideo_GhemDouble(int nGhem)
    {
    }

    public void VideoAdsCancelCountRefresh()
    {
        // Clears the cooldown and count and saves both at once.
        nLimitTime = 0;
        nCancelCount = 0;
        PlayerPrefs.SetInt(szGhemDoubleAdsDelayKey, nLimitTime);
        PlayerPrefs.SetInt(szVideoAdsCancelCountKey, nCancelCount);
    }

    public void VideoAdsCancel()
    {
        // The count stops at 5, so further cancels keep the 360-minute step.
        if (nCancelCount < 5)
            nCancelCount++;

        int nNow = (int)System.DateTime.Now.TimeOfDay.TotalMinutes;

        // Each cancel sets a longer cooldown from now: 30, 60, 120, 240, then 360 minutes. E.g. a
        // second cancel at 23:00 (1380) sets 1440, which is past the day's last minute, 1439, so
        // no time of day reaches it before Awake's daily reset clears it.
        switch (nCancelCount)
        {
            case 1:
                nLimitTime = nNow + 30;
                break;
            case 2:
                nLimitTime = nNow + 60;
                break;
            case 3:
                nLimitTime = nNow + 120;
                break;
            case 4:
                nLimitTime = nNow + 240;
                break;
            case 5:
                nLimitTime = nNow + 360;
                break;
        }

        // Saved immediately so the cooldown and count carry over to the next launch.
        PlayerPrefs.SetInt(szGhemDoubleAdsDelayKey, nLimitTime);
        PlayerPrefs.SetInt(szVideoAdsCancelCountKey, nCancelCount);
    }
}

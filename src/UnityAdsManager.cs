/*
 * Singleton access point for video ads: Instance finds an existing component or creates one on a
 * new GameObject, and the status properties and show and reward methods form the interface other
 * code calls. Each status property returns false, and the show and reward methods do nothing.
 */
using UnityEngine;
using System.Collections;

public class UnityAdsManager : MonoBehaviour
{
    public UnityAdsManager() { }

    private static UnityAdsManager instance = null;

    /// <summary>
    /// The cached instance is reused; after the object is destroyed, Unity's null comparison
    /// triggers a fresh search or creation.
    /// </summary>
    public static UnityAdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                UnityAdsManager obj = GameObject.FindObjectOfType<UnityAdsManager>();
                if (obj == null)
                {
                    GameObject newObj = new GameObject("UnityAdsManager");
                    obj = newObj.AddComponent<UnityAdsManager>();
                }
                instance = obj;
            }
            return instance;
        }
    }

    void Awake()
    {
    }

    void Initialize()
    {
    }

    /// <summary>
    /// As a coroutine this waits a single frame and then ends.
    /// </summary>
    IEnumerator LogWhenUnityAdsIsInitialized()
    {
        yield return null;
    }

    public bool isShowing
    {
        get
        {
            return false;
        }
    }

    public bool isSupported
    {
        get
        {
            return false;
        }
    }

    public bool isInitialized
    {
        get
        {
            return false;
        }
    }

    public bool isReady
    {
        get
        {
            return false;
        }
    }

    public void ShowVideo_CashPiece()
    {
    }

    public void ShowVideo_GhemDouble(int nGetGhem)
    {
    }

    void RewardProcess_CashPiece(int nGetPoint)
    {
    }

    void RewardProcess_GhemDouble(int nGetGhem)
    {
    }
}

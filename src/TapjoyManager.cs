/*
 * Gives one shared TapjoyManager through Instance, reusing a scene copy or creating one on first
 * access. The video methods have empty bodies, isReady reports false, and the connect and view
 * handlers only log fixed messages via DebugEx.
 */
using UnityEngine;

public class TapjoyManager : MonoBehaviour
{
    /// <summary>
    /// Holds the result of the first Instance lookup and stays null until Instance is read.
    /// </summary>
    private static TapjoyManager instance = null;
    public static TapjoyManager Instance {
        get {
            if (instance == null) {
                // Checks the loaded scene first, so an existing component is reused rather than
                // duplicated.
                TapjoyManager obj = FindObjectOfType(typeof(TapjoyManager)) as TapjoyManager;
                if (obj == null) {
                    GameObject obj1 = new GameObject("TapjoyManager");
                    // No component was found, so a new GameObject named TapjoyManager is made to
                    // hold one.
                    obj = obj1.AddComponent<TapjoyManager>();
                }
                instance = obj;
            }
            return instance;
        }
    }

    private void Awake()
    {

    }

    // Use this for initialization
    void Start () {
    }

    private void OnDisable()
    {
    }

    public bool isReady
    {
        get
        {
            // Returns false in every case.
            return false;
        }
    }

    public void ShowVideo_CashPiece()
    {

    }

    public void ShowVideo_GhemDouble(int nGetGhem)
    {
    }

    void HandleOnConnectSuccess()
    {
        DebugEx.Log("---TapjoyManager::Connect Success");
    }

    void HandleOnConnectFailure()
    {
        DebugEx.Log("---TapjoyManager::Connect Failed");
    }

    /// <summary>
    /// The log line is fixed, so viewType does not appear in the message.
    /// </summary>
    void HandleOnViewWillOpen(int viewType)
    {
        DebugEx.Log("---TapjoyManager::View will open");
    }

    void HandleOnViewDidOpen(int viewType)
    {
        DebugEx.Log("---TapjoyManager::View did open");
    }

    void HandleOnViewWillClose(int viewType)
    {
        DebugEx.Log("---TapjoyManager::View will close");
    }

    void HandleOnViewDidClose(int viewType)
    {
        DebugEx.Log("---TapjoyManager::View did close");
    }
}

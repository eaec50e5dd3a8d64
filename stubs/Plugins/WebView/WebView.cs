// Stand-in for the in-game WebView plug-in: no browser is drawn; Show and Hide only keep which page is shown.
using UnityEngine;

public class WebView : MonoBehaviour
{
    private static WebView instance;

    public static WebView Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<WebView>();
                if (instance == null)
                    instance = new GameObject("WebView").AddComponent<WebView>();
            }
            return instance;
        }
    }

    public bool IsShown { get; private set; }

    /// <summary>The page index passed to the last Show.</summary>
    public int Page { get; private set; }

    public void Show(int page)
    {
        Page = page;
        IsShown = true;
    }

    public void Hide()
    {
        IsShown = false;
    }
}

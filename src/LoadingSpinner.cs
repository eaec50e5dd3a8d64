/*
 * Overlay spinner. Show activates it and stops UI event reception, and Hide reverses both, so each
 * Show needs a matching Hide.
 */
using UnityEngine;

public class LoadingSpinner : MonoBehaviour
{
    public GameObject obj;

    public static LoadingSpinner Instance
    {
        get
        {
            if (CommonUI.Instance != null)
                return CommonUI.Instance.LoadingSpinner;
            else
                return null;
        }
    }

	public void Show() 
	{ 
        obj.SetActive(true);
        GlobalVariables.Instance.SetUIEventReceiver(false);
    }

    public void Hide()
    {
        obj.SetActive(false);
        GlobalVariables.Instance.SetUIEventReceiver(true);
    }
}

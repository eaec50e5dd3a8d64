using UnityEngine;

/// <summary>
/// Simple example script of how a UIPopupList can be used to switch between localizations.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	/// <summary>
	/// Fills the list in Awake so it is ready before other Start methods read it.
	/// </summary>
	void Awake () { mList = GetComponent<UIPopupList>(); Refresh(); }
	/// <summary>
	/// Any change to the popup selection sets the active localization language.
	/// </summary>
	void Start () { EventDelegate.Add(mList.onChange, () => Localization.language = UIPopupList.current.value); }

    public void Refresh()
    {
        if (mList != null && Localization.knownLanguages != null)
        {
            mList.items.Clear();
            // Rebuilds the items from scratch. It does nothing if there is no list or no known
            // languages.
            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
                mList.items.Add(Localization.knownLanguages[i]);
            mList.value = Localization.language;
        }
    }
}

/*
 * Loading backdrop that, while shown, picks a random illustration index every speed seconds. For
 * that index it sets the texture plus the name, plane and element labels, using localization keys
 * built from the index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class LoadingBackground : MonoBehaviour
{
    public UITexture loadingTexture;
    public int maxCount;
    public float speed;
    public UILabel GirlNameLabel;
    public UILabel GirlNameShadowLabel;
    public UILabel GirlNameEnglishLabel;
    public UILabel PlaneNameLabel;
    public UILabel ElementalLabel;

    bool showBackground = false;

    /// <summary>
    /// "{0:00}" pads the index to two digits, so index 7 gives "Loading_GirlName_07".
    /// </summary>
    static readonly string LoadingGirlNameFormat = "Loading_GirlName_{0:00}";
    static readonly string LoadingPlaneNameFormat = "Loading_PlaneName_{0:00}";
    static readonly string LoadingElementalFormat = "Loading_Elemental_{0:00}";
    static readonly string LoadingGirlNameEngFormat = "Loading_GirlName_Eng_{0:00}";

    public void Show()
    {
        gameObject.SetActive(true);
        showBackground = true;
        StartCoroutine(UpdateBackground());
    }

    public void Hide()
    {
        // Deactivating the GameObject stops the running coroutine in Unity; the flag also ends its
        // loop.
        gameObject.SetActive(false);
        showBackground = false;
    }

    /// <summary>
    /// Loops while showBackground is true. Indices run from 1 to maxCount inclusive, because
    /// Range's int upper bound is exclusive.
    /// </summary>
    IEnumerator UpdateBackground()
    {
        int nIdx = 0;

        while (showBackground == true)
        {
            // 랜덤 인덱스 부여
            nIdx = UnityEngine.Random.Range(1, maxCount + 1);

            InitBackground(nIdx);

            yield return new WaitForSeconds(speed);
        }
    }

    private void InitBackground(int idx)
    {
        DebugEx.Log("LoadingBackground.InitBackground : " + idx);

        loadingTexture.mainTexture = ResourceManager.Instance.LoadingTexture(idx);

        string nameLabel = LanguageData.UIString(string.Format(LoadingGirlNameFormat, idx));
        GirlNameLabel.text = nameLabel;
        GirlNameShadowLabel.text = nameLabel;
        GirlNameEnglishLabel.text = LanguageData.UIString(string.Format(LoadingGirlNameEngFormat, idx));
        PlaneNameLabel.text = LanguageData.UIString(string.Format(LoadingPlaneNameFormat, idx));
        ElementalLabel.text = LanguageData.UIString(string.Format(LoadingElementalFormat, idx));
    }
}

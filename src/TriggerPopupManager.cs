// The game's TriggerPopupManager: keeps the server's trigger popups (offers shown when the player runs short) and shows the one that fits a trigger, within its daily limit and chance.
using UnityEngine;
using System.Collections.Generic;

public static class TriggerPopupManager
{
    // The server's popup types (_TriggerPopup.nType, as TriggerPopupType).
    public enum TriggerType
    {
        Shop_Ghem = TriggerPopupType.Ghem,
        RaidTicket = TriggerPopupType.RaidTicket,
        ChallengeReset = TriggerPopupType.ChallengeReset,
        RareGacha = TriggerPopupType.RareGacha,
        Stamina = TriggerPopupType.Stamina,
    }

    static readonly List<_TriggerPopup> popups = new List<_TriggerPopup>();

    /// <summary>
    /// Fetches the current trigger popups from the server; a failed reply keeps the previous list.
    /// </summary>
    public static void Init()
    {
        NetworkManager.GetTriggerPopupInfo(delegate(Protocol p)
        {
            MSGSM_Trigger_Popup reply = p as MSGSM_Trigger_Popup;
            if (reply == null || !reply.MSGHeader.bResult)
                return;
            popups.Clear();
            popups.AddRange(reply.m_Data.gInfo_TriggerPopUpz.Values);
        });
    }

    public static void CheckPopupAndShow(TriggerType type, System.Action onEnd)
    {
        CheckPopupAndShow((int)type, onEnd);
    }

    public static void CheckPopupAndShow(PopupTrigger trigger)
    {
        if (trigger == PopupTrigger.RareGachaOpen)
            CheckPopupAndShow(TriggerType.RareGacha, null);
    }

    // A screen's own trigger: the raid screen offers raid tickets.
    public static void CheckPopupAndShow(PopupGameData.PopupPos pos, System.Action onEnd)
    {
        if (pos == PopupGameData.PopupPos.Raid)
            CheckPopupAndShow(TriggerType.RaidTicket, onEnd);
        else if (onEnd != null)
            onEnd();
    }

    /// <summary>
    /// Shows the first applied popup of the type that is under its daily show limit and wins its chance roll
    /// (nProbability percent). Confirming buys its shop item; onEnd runs once the popup is closed, or at once when
    /// no popup is shown.
    /// </summary>
    public static void CheckPopupAndShow(int type, System.Action onEnd = null)
    {
        _TriggerPopup popup = popups.Find(t => t.nApply != 0 && t.nType == type && ShownToday(t) < t.nMaxShowPerDay);
        if (popup == null || Random.Range(0, 100) >= popup.nProbability)
        {
            if (onEnd != null)
                onEnd();
            return;
        }

        PlayerPrefs.SetInt(ShownKey(popup), ShownToday(popup) + 1);
        System.Action close = delegate { if (onEnd != null) onEnd(); };
        System.Action confirm = delegate
        {
            if (popup.nShopInfoIdx > 0)
                GlobalVariables.Instance.BuyItem(popup.nShopInfoIdx, delegate { close(); });
            else
                close();
        };
        // The main menu has its own trigger popup (the back key closes it); elsewhere the common popup shows the offer.
        if (MainMenuPanelManager.Instance != null)
            MainMenuPanelManager.Instance.TriggerPopup.ShowPopup(popup, confirm, close);
        else
            CommonPopup.Instance.SetPopup(LanguageData.UIString(popup.szPopupTitleStringKey), LanguageData.UIString(popup.szPopupDescStringKey), () => confirm(), () => close());
    }

    // Times the popup was shown today, kept in PlayerPrefs under a key of the popup and the date.
    static int ShownToday(_TriggerPopup popup)
    {
        return PlayerPrefs.GetInt(ShownKey(popup), 0);
    }

    static string ShownKey(_TriggerPopup popup)
    {
        return string.Format("TriggerPopup_{0}_{1:yyyyMMdd}", popup.nIdx, LAUtils.CurrentDateTime);
    }
}

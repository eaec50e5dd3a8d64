/*
 * Scrolls server system announcements across a clipped NGUI panel as a ticker, using two labels
 * that leapfrog each other. OnEnable requests the latest messages through NetworkManager. On a
 * successful reply, UpdateMsg turns the first log entry with a positive kind into one formatted
 * string, both labels are filled from it, and scrolling starts. Update moves both labels left each
 * frame, recycles whichever label is due once it passes the left threshold, and requests messages
 * again every refreshTime seconds. The message and color lists are shared state: GetMsg advances
 * msgIdx and GetColor reads it, so the two must be called in that order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AutoScrollMessage : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The refresh callback in Update applies replies through it, so a reply reaches
    /// the component that most recently ran Awake.
    /// </summary>
    public static AutoScrollMessage Instance { get; private set; }

    /// <summary>
    /// Seconds of accumulated frame time between refresh requests in Update.
    /// </summary>
    static readonly float refreshTime = 60;

    public UILabel label_1;
    public UILabel label_2;

    /// <summary>
    /// Cached in OnEnable; Update moves these every frame.
    /// </summary>
    Transform transform_1;
    Transform transform_2;

    /// <summary>
    /// Rendered widths of the labels' current text, refreshed by Text_1 and Text_2. They set both
    /// the wrap thresholds and the spacing used when a label is repositioned.
    /// </summary>
    float size_1;
    float size_2;

    public float scrollSpeed;
    public float labelSpace;

    public UIPanel clippingPanel;
    /// <summary>
    /// Width of the clipping panel's view, read in OnEnable. Half of it is added to a label's width
    /// to get how far left that label travels before it is recycled.
    /// </summary>
    float scrollMsgPanelSize;

    /// <summary>
    /// Local x of label_1 when the first successful reply arrived. Every recycled label is placed
    /// relative to this start position, not relative to the other label.
    /// </summary>
    float initPosX;

    /// <summary>
    /// Stays false until the first successful reply, so Update does nothing before the labels hold
    /// text and positions.
    /// </summary>
    bool isInitialized = false;
    /// <summary>
    /// Chooses which label is checked against the wrap threshold. It flips after each recycle, so
    /// the two labels take turns.
    /// </summary>
    bool isFirstLabel1 = false;

    float elaspedTime = 0;

    /// <summary>
    /// Parallel lists in which colorList[i] tints msgList[i]. Each UpdateMsg branch clears both and
    /// adds a single entry.
    /// </summary>
    List<string> msgList = new List<string>();
    List<Color> colorList = new List<Color>();
    /// <summary>
    /// Shared by GetMsg and GetColor: GetMsg advances it, and GetColor reads the value GetMsg just
    /// set.
    /// </summary>
    int msgIdx = 0;
    /// <summary>
    /// Builds the sender tag. For example, level 12 gives "[Lv. 12 " followed by the name and "]".
    /// </summary>
    static readonly string nameFormat = "[Lv. {0} {1}]";

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Write-only setter: assigning text also caches the printed width, so size_1 always matches
    /// what label_1 shows.
    /// </summary>
    string Text_1
    {
        set
        {
            label_1.text = value;
            size_1 = label_1.printedSize.x;
        }
    }
    string Text_2
    {
        set
        {
            label_2.text = value;
            size_2 = label_2.printedSize.x;
        }
    }

    void OnEnable()
    {
        scrollMsgPanelSize = clippingPanel.GetViewSize().x;

        transform_1 = label_1.transform;
        transform_2 = label_2.transform;

        // The callback is registered again on every enable. Only a reply whose header reports
        // success sets up the labels and starts scrolling.
        NetworkManager.SystemMsgForAutoScroll((p) => {
            var pp = p as MSGSM_SystemMsg;
            if (pp != null && pp.MSGHeader.bResult)
            {
                UpdateMsg(pp);

                // GetMsg must run before GetColor so the color matches the text just taken. When
                // the list holds one message, both labels receive the same text.
                Text_1 = GetMsg();
                label_1.color = GetColor();

                Text_2 = GetMsg();
                label_2.color = GetColor();

                initPosX = transform_1.localPosition.x;
                // Places label_2 one label width plus labelSpace to the right of label_1. For
                // example, initPosX 0, size_1 300 and labelSpace 50 put label_2 at x 350.
                transform_2.localPosition = new Vector3((size_1 + initPosX + labelSpace), transform_2.localPosition.y, transform_2.localPosition.z);

                isInitialized = true;
                isFirstLabel1 = true;
            }
        });
    }

    void Update()
    {
        if (!isInitialized)
            return;

        // Both labels move left by scrollSpeed units per second, so the gap between them stays
        // constant between recycles.
        transform_1.localPosition += new Vector3(Time.deltaTime * -scrollSpeed, 0, 0);
        transform_2.localPosition += new Vector3(Time.deltaTime * -scrollSpeed, 0, 0);

        if (isFirstLabel1)
        {
            // Example: with a 600-wide panel and size_1 of 200, label_1 is recycled once its x
            // reaches -500.
            if (transform_1.localPosition.x <= - (size_1 + scrollMsgPanelSize/2.0f))
            {
                // The flag flips only after a recycle, so label_2 is not checked until label_1 has
                // wrapped.
                FinishedLabel_1();
                isFirstLabel1 = false;
            }
        }
        else
        {
            if (transform_2.localPosition.x <= -( size_2 + scrollMsgPanelSize / 2.0f))
            {
                FinishedLabel_2();
                isFirstLabel1 = true;
            }
        }

        // The timer advances only after initialization, because Update returns early before then.
        elaspedTime += Time.deltaTime;
        
        if (elaspedTime > refreshTime)
        {
            // The reply only refreshes the lists. The labels pick up new text when they are next
            // recycled.
            NetworkManager.SystemMsgForAutoScroll((p) => {
                var pp = p as MSGSM_SystemMsg;
                if (pp != null && pp.MSGHeader.bResult)
                {
                    if (Instance != null)
                        Instance.UpdateMsg(pp);
                }
            });

            // The timer resets when the request is sent, not when the reply arrives, so requests
            // go out on a fixed cadence whatever the reply time.
            elaspedTime = 0;
        }
    }

    void FinishedLabel_1()
    {
        // Moves label_1 back to the start position, offset by label_2's current width plus the
        // gap. For example, initPosX 0, size_2 250 and labelSpace 50 give x 300.
        transform_1.localPosition = new Vector3((size_2 + labelSpace) + initPosX, transform_1.localPosition.y, transform_1.localPosition.z);
        // 문자열교체
        Text_1 = GetMsg();
        label_1.color = GetColor();
    }

    void FinishedLabel_2()
    {
        // Mirror of FinishedLabel_1, offset by label_1's width instead.
        transform_2.localPosition = new Vector3((size_1 + labelSpace) + initPosX, transform_2.localPosition.y, transform_2.localPosition.z);
        // 문자열교체
        Text_2 = GetMsg();
        label_2.color = GetColor();
    }

    string GetMsg()
    {
        // The index advances before the empty check, so with no messages msgIdx keeps growing and
        // is only reset once the list has entries. With one message, msgIdx goes from 0 to 1,
        // which is not less than Count, so it resets to 0 and msgList[0] is returned.
        msgIdx++;
        // An empty list yields an empty string, which blanks the label.
        if (msgList.Count == 0)
            return string.Empty;

        if (msgIdx >= msgList.Count)
            msgIdx = 0;

        return msgList[msgIdx];
    }

    Color GetColor()
    {
        // Falls back to white when no color exists for the current index, for example while both
        // lists are empty.
        if (msgIdx >= colorList.Count)
            return Color.white;
        return colorList[msgIdx];
    }

    public void UpdateMsg(MSGSM_SystemMsg pp)
    {
        // Only the first log entry with a positive kind is used; later entries in the same reply
        // are ignored.
        _Chat chatLog = null;
        for (int i = 0; i < pp.m_Data.Log_Chat_All.Count; ++i)
        {
            int idx = pp.m_Data.Log_Chat_All[i].nSysTemMsgInfozIdx;
            if (idx > 0)
            {
                chatLog = pp.m_Data.Log_Chat_All[i];
                break;
            }
        }

        // If no entry qualifies, the current lists are kept. Kinds with no branch below, such as
        // 12 to 14, likewise leave the lists unchanged.
        if (chatLog == null)
            return;

        DebugEx.Log(string.Format("msgList.Count = " + msgList.Count.ToString()));

        // Default sender tag built from the entry's level and sender name. Kind 5 replaces it, and
        // kind 15 does not use it.
        var nickName = string.Format(nameFormat, chatLog.nLevel, chatLog.szFromGameUserName);

        // Kinds 1 to 6, 9 and 10 clear the list only when their data lookup succeeds, so an unknown card,
        // raid, achievement or girl keeps the previous text.
        if (chatLog.nSysTemMsgInfozIdx == 1)
        {
            PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(chatLog.nCardIdx);
            if (cardData != null)
            {
                msgList.Clear();
                colorList.Clear();

                // The [f8b500] ... [-] wrapper is NGUI color markup that tints the sender tag. The
                // localized template receives the girl name and star count.
                string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Gacha),
                    LanguageData.GirlName(cardData.nGirlIdx), cardData.nStar);

                // Line breaks in the template become spaces so the ticker text stays on one line;
                // every branch does the same.
                textMsg = textMsg.Replace("\n", " ");
                msgList.Add(textMsg);
                colorList.Add(new Color(255, 255, 255));
            }
        }
        else if (chatLog.nSysTemMsgInfozIdx == 2)
        {
            PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(chatLog.nCardIdx);
            if (cardData != null)
            {
                msgList.Clear();
                colorList.Clear();

                string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Evolve),
                    LanguageData.GirlName(cardData.nGirlIdx), cardData.nStar);

                textMsg = textMsg.Replace("\n", " ");
                msgList.Add(textMsg);
                colorList.Add(new Color(255, 255, 255));
            }
        }
        else if (chatLog.nSysTemMsgInfozIdx == 3)
        {
            PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(chatLog.nCardIdx);
            if (cardData != null)
            {
                msgList.Clear();
                colorList.Clear();

                string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Reward),
                    LanguageData.GirlName(cardData.nGirlIdx), cardData.nStar);

                textMsg = textMsg.Replace("\n", " ");
                msgList.Add(textMsg);
                colorList.Add(new Color(255, 255, 255));
            }
        }
        else if (chatLog.nSysTemMsgInfozIdx == 4)
        {
            PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(chatLog.nCardIdx);
            if (cardData != null)
            {
                msgList.Clear();
                colorList.Clear();

                string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_MaxLucky), 
                    LanguageData.GirlName(cardData.nGirlIdx), cardData.nStar);

                textMsg = textMsg.Replace("\n", " ");
                msgList.Add(textMsg);
                colorList.Add(new Color(255, 255, 255));
            }
        }
        else if (chatLog.nSysTemMsgInfozIdx == 5)
        {
            RaidInfozData raidData = GameData.raids.GetRaid(chatLog.nRaidInfoIdx);
            if (raidData != null)
            {
                msgList.Clear();
                colorList.Clear();
                // Raid messages credit the room host's name instead of the sender's, but keep the
                // entry's level.
                nickName = string.Format(nameFormat, chatLog.nLevel, chatLog.szRoomHostNickName);
                
                string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Raid), LanguageData.raidName(raidData.nIdx));
                textMsg = textMsg.Replace("\n", " ");
                msgList.Add(textMsg);
                colorList.Add(new Color(255, 255, 255));
            }
        }
        else if (chatLog.nSysTemMsgInfozIdx == 6)
        {
            AchievementInfozData achData = GameData.achievements.GetAcheievement(chatLog.nAchievementInfoIdx);
            if (achData != null)
            {
                msgList.Clear();
                colorList.Clear();
                string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Achievement), achData.szAchievementTitle);
                textMsg = textMsg.Replace("\n", " ");
                msgList.Add(textMsg);
                colorList.Add(new Color(255, 255, 255));
            }
        }
        else if (chatLog.nSysTemMsgInfozIdx == 7)
        {
            msgList.Clear();
            colorList.Clear();

            // The stage number comes from the local player's UserData minus one, not from the log
            // entry.
            string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_Challenge), UserData.Instance.ChallengeStage - 1);
            textMsg = textMsg.Replace("\n", " ");
            msgList.Add(textMsg);
            colorList.Add(new Color(255, 255, 255));
        }
        else if (chatLog.nSysTemMsgInfozIdx == 8)
        {
            msgList.Clear();
            colorList.Clear();

            // Fills the template with the sender's level from the entry.
            string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_8LevelUp20), chatLog.nLevel);
            textMsg = textMsg.Replace("\n", " ");
            msgList.Add(textMsg);
            colorList.Add(new Color(255, 255, 255));
        }
        else if (chatLog.nSysTemMsgInfozIdx == 9)
        {
            PlayingCardInfozData cardData = GameData.playingCards.GetPlayingCard(chatLog.nCardIdx);
            if (cardData == null)
                return;
            msgList.Clear();
            colorList.Clear();
            string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_9CardLevelMax), 
                LanguageData.GirlName(cardData.nGirlIdx));
            textMsg = textMsg.Replace("\n", " ");
            msgList.Add(textMsg);
            colorList.Add(new Color(255, 255, 255));
        }
        else if (chatLog.nSysTemMsgInfozIdx == 10)
        {
            // Looks up the girl table by the entry's nGirlIdx rather than by a card.
            GirlInfozData cardData = GameData.girls.GetGirl(chatLog.nGirlIdx);
            if (cardData == null)
                return;
            msgList.Clear();
            colorList.Clear();
            string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_10DateMax), LanguageData.GirlName(cardData.nIdx));
            textMsg = textMsg.Replace("\n", " ");
            msgList.Add(textMsg);
            colorList.Add(new Color(255, 255, 255));
        }
        else if (chatLog.nSysTemMsgInfozIdx == 11)
        {
            msgList.Clear();
            colorList.Clear();

            // Fills the template with the entry's VIP level.
            string textMsg = "[f8b500]" + nickName + "[-] " + string.Format(LanguageData.UIString(LanguageKey.SystemMsg_11VIPLevelUp), chatLog.nVIPLevel);
            textMsg = textMsg.Replace("\n", " ");
            msgList.Add(textMsg);
            colorList.Add(new Color(255, 255, 255));
        }
        else if (chatLog.nSysTemMsgInfozIdx == 15)
        {
            msgList.Clear();
            colorList.Clear();

            // Uses the local player's nickname and the entry's raw chat text instead of the sender
            // tag and a formatted template.
            string textMsg = "[f8b500]" + UserData.Instance.Nickname + "[-]" + LanguageData.UIString(LanguageKey.Honor_Noun) + " " + chatLog.szChat;
            textMsg = textMsg.Replace("\n", " ");
            msgList.Add(textMsg);
            colorList.Add(new Color(255, 255, 255));
        }
    }
}

/*
 * Shows the player's achievements in three tabs (basic, daily and weekly) through one recycled
 * scroll list, and lets the player claim rewards one by one or all at once. ShowPanel counts the
 * claimable entries in each tab, opens one tab and sets the badge numbers. SelectTab recolors the
 * tab widgets and calls the matching ResetItems method, which filters and sorts that tab's entries
 * and rebinds dragPanel. TakeAllReward sends one claim request per qualifying entry of the
 * selected tab, waits for each reply before sending the next, then rebuilds the tab. At tutorial
 * step 7 the basic tab is forced and a two-step tutorial is queued over the row for achievement 1.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class AchievementPanel : BasePanel
{
    /// <summary>
    /// Recycled list shared by all three tabs; each ResetItems call re-inits it with its own row
    /// count and binder.
    /// </summary>
    public CustomDraggablePanel dragPanel;

    public UILabel allTakeRewardBtnLabel;

    /// <summary>
    /// Tab labels, sprites and buttons; SelectTab recolors each set so that only the selected tab
    /// uses SelectColor.
    /// </summary>
    public UILabel BasicTabLabel;
    public UILabel DailyTabLabel;
    public UILabel WeeklyTabLabel;
    public UISprite BasicTabSprite;
    public UISprite DailyTabSprite;
    public UISprite WeeklyTabSprite;
    public UIButton BasicTabBtn;
    public UIButton DailyTabBtn;
    public UIButton WeeklyTabBtn;

    /// <summary>
    /// Badge counters per tab, shown with the claimable count or hidden when it is zero; their
    /// label and sprite colors follow the tab selection too.
    /// </summary>
    public NoticeNumUI noticeBasic;
    public NoticeNumUI noticeDaily;
    public NoticeNumUI noticeWeekly;
    public UILabel noticeBasicLabel;
    public UILabel noticeDailyLabel;
    public UILabel noticeWeeklyLabel;
    public UISprite noticeBasicSprite;
    public UISprite noticeDailySprite;
    public UISprite noticeWeeklySprite;

    /// <summary>
    /// Static, so the last selected tab is shared by every instance and outlives the panel; it
    /// reads as Basic until SelectTab first runs, and the click handlers and TakeAllReward read it.
    /// </summary>
    private static Tab SelectedTab;

    /// <summary>
    /// Time used by the counts in ShowPanel and by the weekly list; it is set at construction and
    /// again in Start, so it holds the time of Start rather than of later ShowPanel calls.
    /// </summary>
    private DateTime NowDate = DateTime.Now;

    /// <summary>
    /// Rows currently bound to dragPanel for each tab; the binder lambdas read them by row index,
    /// and TakeAllReward walks achievementList for the basic tab.
    /// </summary>
    private List<AchievementInfozData> achievementList = new List<AchievementInfozData>();
    private List<_DailyAchievement> dailyAchievementList = new List<_DailyAchievement>();
    private List<_WeeklyAchievement> weeklyAchievementList = new List<_WeeklyAchievement>();

    /// <summary>
    /// nIdx of the basic achievement that the step-7 tutorial points at.
    /// </summary>
    private static readonly int TutorialAchievemenIdx = 1;

    /// <summary>
    /// Sprite name given as normalSprite to the selected tab button; defaultTabSpritename goes to
    /// the other two.
    /// </summary>
    private static readonly string selectedTabSpriteName = "msshop_bt1";

    private static readonly string defaultTabSpritename = "msshop_bt2";

    /// <summary>
    /// Row bound to achievement TutorialAchievemenIdx, captured by the basic binder; ShowTutorial
    /// skips the tutorial while this is null.
    /// </summary>
    private AchievementItem tutoItem = null;

    /// <summary>
    /// Values run 0 to 2 in this order; TakeAllReward passes the literal codes 0, 1 and 2 for the
    /// same tabs.
    /// </summary>
    private enum Tab
    {
        Basic,
        Daily,
        Weekly
    }



    /// <summary>
    /// Localizes the labels and colors everything as if Basic were selected; the SelectTab call in
    /// ShowPanel repaints them for the tab it actually picks.
    /// </summary>
    protected override void Start()
    {
        base.Start();

        allTakeRewardBtnLabel.text = LanguageData.UIString(LanguageKey.Achievement_All_Take_Reward_Btn);

        BasicTabLabel.text = LanguageData.UIString(LanguageKey.Achievement_BasicTab_Label);
        DailyTabLabel.text = LanguageData.UIString(LanguageKey.Achievement_DailyTab_Label);
        WeeklyTabLabel.text = LanguageData.UIString(LanguageKey.Achievement_WeeklyTab_Label);
        BasicTabLabel.color = GlobalVariables.SelectColor;
        DailyTabLabel.color = GlobalVariables.DefaultColor;
        WeeklyTabLabel.color = GlobalVariables.DefaultColor;
        BasicTabSprite.color = GlobalVariables.SelectColor;
        DailyTabSprite.color = GlobalVariables.DefaultColor;
        WeeklyTabSprite.color = GlobalVariables.DefaultColor;

        noticeBasicLabel.color = GlobalVariables.SelectColor;
        noticeDailyLabel.color = GlobalVariables.DefaultColor;
        noticeWeeklyLabel.color = GlobalVariables.DefaultColor;
        noticeBasicSprite.color = GlobalVariables.SelectColor;
        noticeDailySprite.color = GlobalVariables.DefaultColor;
        noticeWeeklySprite.color = GlobalVariables.DefaultColor;

        // Refreshed before the coroutine starts, since the claimable counts in ShowPanel compare
        // against this value.
        NowDate = System.DateTime.Now;
        StartCoroutine(CheckValidAchievement());
    }

    /// <summary>
    /// Reloads achievement data when LAUtils reports that a refresh is due. Load runs
    /// synchronously, so the spinner is shown and hidden within the coroutine's first step, before
    /// its single yield.
    /// </summary>
    private IEnumerator CheckValidAchievement()
    {
        if(LAUtils.DoRefreshAchievement() == true)
        {
            LoadingSpinner.Instance.Show();
            AchievementHelper.Load();
            LoadingSpinner.Instance.Hide();
        }

        yield return null;
    }

    /// <summary>
    /// Counts the daily entries the user has that are unclaimed (flag false), start today and meet
    /// their condition. Only the day of month of NowDate is compared with nStart_Day, so nStart_Day
    /// 5 matches the 5th of any month. Entries missing from the user's dictionary or lacking a
    /// GameData record are not counted.
    /// </summary>
    private int GetNotTakeDailyAchievementNum()
    {
        int num = 0;
        List<_DailyAchievement> daList = AchievementHelper.GetDailyAchievementInfoz();
        for (int j = 0; j < daList.Count; ++j)
        {
            int dailyAchievementIdx = daList[j].nIdx;
            if (UserData.Instance.DailyAchievements.ContainsKey(dailyAchievementIdx) == true)
            {
                if (UserData.Instance.DailyAchievements[dailyAchievementIdx] == false)
                {
                    if (NowDate.Day == daList[j].nStart_Day)
                    {
                        var achi = GameData.dailyAchievements.GetDailyAcheievement(daList[j].nDailyAchievementInfozIdx);
                        if (achi != null)
                        {
                            if (AchievementHelper.DailyAchievementConditionSatisfied(achi))
                            {
                                ++num;
                            }
                        }
                    }
                }
            }
        }
        return num;
    }

    /// <summary>
    /// Counts the weekly entries the user has that are unclaimed (flag false), whose date range
    /// holds NowDate and whose condition is met; entries without a GameData record are skipped.
    /// </summary>
    private int GetNotTakeWeeklyAchievementNum()
    {
        int num = 0;
        List<_WeeklyAchievement> waList = AchievementHelper.GetWeeklyAchievementInfoz();
        for (int i = 0; i < waList.Count; ++i)
        {
            int weeklyAchievementIdx = waList[i].nIdx;
            if (UserData.Instance.WeeklyAchievements.ContainsKey(weeklyAchievementIdx) == true)
            {
                if (UserData.Instance.WeeklyAchievements[weeklyAchievementIdx] == false)
                {
                    DateTime startDate = new DateTime(waList[i].nStart_Year, waList[i].nStart_Month, waList[i].nStart_Day);
                    // The end is moved to the last tick of the end day, so the range is inclusive:
                    // with end day 10, any time on day 10 still counts, and the first tick of day
                    // 11 does not.
                    DateTime endDate = new DateTime(waList[i].nEnd_Year, waList[i].nEnd_Month, waList[i].nEnd_Day).AddDays(1).AddTicks(-1);
                    if (NowDate.Ticks >= startDate.Ticks && NowDate.Ticks <= endDate.Ticks)
                    {
                        var achi = GameData.weeklyAchievements.GetWeeklyAcheievement(waList[i].nWeeklyAchievementInfozIdx);
                        if (achi != null)
                        {
                            if (AchievementHelper.WeeklyAchievementConditionSatisfied(achi))
                            {
                                ++num;
                            }
                        }
                    }
                }
            }
        }
        return num;
    }


    public override void ShowPanel()
    {
        base.ShowPanel();

        // Basic count is satisfied minus cleared: 5 satisfied and 3 cleared give 2.
        int basicTakableNum = UserData.Instance.SatisfiedAchievementNum - UserData.Instance.ClearAchievementNum;

        int dailyTakableNum = GetNotTakeDailyAchievementNum();

        int weeklyTakableNum = GetNotTakeWeeklyAchievementNum();


        int totalTakableNum = basicTakableNum + dailyTakableNum + weeklyTakableNum;
        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Achievement_Title_Label), string.Empty);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        // Tab priority: tutorial step 7 forces Basic; otherwise the first of Daily, Weekly and
        // Basic that has something to claim opens, with Daily as the fallback when none does. For
        // example, counts of basic 2, daily 0 and weekly 1 open Weekly.
        if (TutorialUI.TutorialStep == 7)
            SelectTab(Tab.Basic);
        else if (dailyTakableNum > 0)
        {
            SelectTab(Tab.Daily);
        }
        else if (weeklyTakableNum > 0)
        {
            SelectTab(Tab.Weekly);
        }
        else if (basicTakableNum > 0)
        {
            SelectTab(Tab.Basic);
        }
        else
        {
            SelectTab(Tab.Daily);
        }

        // Badges are set after SelectTab, whose ResetItems call also sets the badge of its own
        // tab; the values computed here are the ones left showing.
        if (basicTakableNum > 0)
        {
            noticeBasic.Show(basicTakableNum);
        }
        else
        {
            noticeBasic.Hide();
        }

        if (dailyTakableNum > 0)
        {
            noticeDaily.Show(dailyTakableNum);
        }
        else
        {
            noticeDaily.Hide();
        }

        if (weeklyTakableNum > 0)
        {
            noticeWeekly.Show(weeklyTakableNum);
        }
        else
        {
            noticeWeekly.Hide();
        }
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        // 튜토리얼
        if (TutorialUI.TutorialStep == 7)
        {
            // At step 7 ShowPanel has selected the basic tab, and that tab's binder is what sets
            // tutoItem for ShowTutorial.
            ShowTutorial();
        }

        yield return null;
    }

    /// <summary>
    /// Finds the achievement whose nIdx is TutorialAchievemenIdx by a linear scan. The tutorial is
    /// queued only when its value has reached the max, it is not yet cleared and its row is bound;
    /// otherwise the step moves to 8 and the method returns.
    /// </summary>
    private void ShowTutorial()
    {
        AchievementInfozData data = null;
        for (int i = 0; i < GameData.achievements.Size; i++)
        {
            if (GameData.achievements.GetAcheievement(i).nIdx == TutorialAchievemenIdx)
            {
                data = GameData.achievements.GetAcheievement(i);
                break;
            }
        }
        int valueNow = AchievementHelper.GetAchievementValueNow(data);
        int valueMax = AchievementHelper.GetAchievementValueMax(data);

        // For example, valueNow 1 and valueMax 1 satisfy it, while 0 of 1 does not.
        bool conditionSatisfied = valueNow >= valueMax;

        if (conditionSatisfied == false || UserData.Instance.Achievements.Contains(TutorialAchievemenIdx) == true || tutoItem == null)
        {
            TutorialUI.TutorialStep = 8;
            return;
        }

        string desc = string.Format(LanguageData.TutorialString(LanguageKey.Tutor_28_0), LanguageData.UIString(LanguageKey.AchievementItem_TakeReward_Btn));
        // The first step asks for a click on the row's claim button, with the marker offset 100
        // units up, and invokes the row's own claim handler.
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, false, desc, tutoItem.TakeRewardBtnObj, new Vector3(0, 100, 0),
            new EventDelegate.Callback(tutoItem.OnClickTakeRewardBtn)));

        // The second step shows text only; its callback ends the tutorial at step 8 and switches
        // to the main panel.
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, false, LanguageData.TutorialString(LanguageKey.Tutor_28_1), null, Vector3.zero, 
            () => 
            {
                TutorialUI.TutorialStep = 8;
                MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
            }));
    }

    public override void HidePanel()
    {
        base.HidePanel();

        // Hides the shared title that ShowPanel displayed.
        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    public void OnClickedBasicTab()
    {
        // Clicking the tab that is already selected returns without rebuilding the list; the other
        // two handlers do the same.
        if (SelectedTab == Tab.Basic)
        {
            return;
        }
        SelectTab(Tab.Basic);
    }

    public void OnClickedDailyTab()
    {
        if (SelectedTab == Tab.Daily)
        {
            return;
        }
        SelectTab(Tab.Daily);
    }
    
    public void OnClickedWeeklyTab()
    {
        if (SelectedTab == Tab.Weekly)
        {
            return;
        }
        SelectTab(Tab.Weekly);
    }

    /// <summary>
    /// Stores the tab, gives only the chosen tab's button the selected sprite and only its widgets
    /// the selected color, then rebuilds that tab's list.
    /// </summary>
    private void SelectTab(Tab tab)
    {
        SelectedTab = tab;

        BasicTabBtn.normalSprite = tab == Tab.Basic ? selectedTabSpriteName : defaultTabSpritename;
        DailyTabBtn.normalSprite = tab == Tab.Daily ? selectedTabSpriteName : defaultTabSpritename;
        WeeklyTabBtn.normalSprite = tab == Tab.Weekly ? selectedTabSpriteName : defaultTabSpritename;

        BasicTabLabel.color = tab == Tab.Basic ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        DailyTabLabel.color = tab == Tab.Daily ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        WeeklyTabLabel.color = tab == Tab.Weekly ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        BasicTabSprite.color = tab == Tab.Basic ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        DailyTabSprite.color = tab == Tab.Daily ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        WeeklyTabSprite.color = tab == Tab.Weekly ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;

        noticeBasicLabel.color = tab == Tab.Basic ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        noticeDailyLabel.color = tab == Tab.Daily ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        noticeWeeklyLabel.color = tab == Tab.Weekly ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        noticeBasicSprite.color = tab == Tab.Basic ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        noticeDailySprite.color = tab == Tab.Daily ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;
        noticeWeeklySprite.color = tab == Tab.Weekly ? GlobalVariables.SelectColor : GlobalVariables.DefaultColor;

        if (tab == Tab.Basic)
        {
            ResetItemsBasic();
        }
        else if (tab == Tab.Daily)
        {
            ResetItemsDaily();
        }
        else if (tab == Tab.Weekly)
        {
            ResetItemsWeekly();
        }
    }

    /// <summary>
    /// Rebuilds the daily list from entries that exist in the user's dictionary and whose
    /// nStart_Day equals the day of month of LAUtils.CurrentDateTime. Both claimed and unclaimed
    /// entries are listed, and the sort decides their order. Those with flag false and a satisfied
    /// condition are counted as claimable.
    /// </summary>
    private void ResetItemsDaily()
    {
        dailyAchievementList.Clear();
        int takableCount = 0;

        List<_DailyAchievement> daList = AchievementHelper.GetDailyAchievementInfoz();
        for (int i = 0; i < daList.Count; ++i)
        {
            int dailyAchievementIdx = daList[i].nIdx;
            if (UserData.Instance.DailyAchievements.ContainsKey(dailyAchievementIdx) == true)
            {
                // Entries from another day are skipped before counting, so the count covers only
                // rows that are listed.
                if (LAUtils.CurrentDateTime.Day == daList[i].nStart_Day)
                {
                    dailyAchievementList.Add(daList[i]);
                }
                else
                {
                    continue;
                }

                if (UserData.Instance.DailyAchievements.ContainsKey(dailyAchievementIdx) == true)
                {
                    if (UserData.Instance.DailyAchievements[dailyAchievementIdx] == false)
                    {
                        if (LAUtils.CurrentDateTime.Day == daList[i].nStart_Day)
                        {
                            if (LAUtils.CurrentDateTime.Day == daList[i].nStart_Day)
                            {
                                DailyAchievementInfozData data = GameData.dailyAchievements.GetDailyAcheievement(daList[i].nDailyAchievementInfozIdx);
                                if (data != null)
                                {
                                    if (AchievementHelper.DailyAchievementConditionSatisfied(data))
                                    {
                                        ++takableCount;
                                    }
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }

                    }
                    else 
                    {
                        continue;
                    }
                }
            }
        }

        // Entries with flag true go last, in ascending nIdx; the rest come first by progress
        // ratio, highest first. For example, unclaimed a at 3/5 (0.6) and b at 1/2 (0.5):
        // bValueRatio is neither greater nor equal, so -1 puts a first. Indexing the dictionary
        // directly holds because only keys present in it were added.
        dailyAchievementList.Sort((_DailyAchievement a, _DailyAchievement b) => 
        {
            if (UserData.Instance.DailyAchievements[a.nIdx] == true)
            {
                if (UserData.Instance.DailyAchievements[b.nIdx] == true)
                {
                    return a.nIdx - b.nIdx;
                }
                else
                {
                    return 1;
                }
            }
            else
            {
                if (UserData.Instance.DailyAchievements[b.nIdx] == true)
                {
                    return -1;
                }
            }

            DailyAchievementInfozData aData = GameData.dailyAchievements.GetDailyAcheievement(a.nDailyAchievementInfozIdx);
            DailyAchievementInfozData bData = GameData.dailyAchievements.GetDailyAcheievement(b.nDailyAchievementInfozIdx);

            int aValueNow = AchievementHelper.GetDailyAchievementValueNow(aData);
            int aValueMax = AchievementHelper.GetDailyAchievementValueMax(aData);
            int bValueNow = AchievementHelper.GetDailyAchievementValueNow(bData);
            int bValueMax = AchievementHelper.GetDailyAchievementValueMax(bData);
            // Unlike the basic sort, these ratios are not clamped, so 6/5 (1.2) sorts ahead of
            // 5/5.
            float aValueRatio = (float)aValueNow / (float)aValueMax;
            float bValueRatio = (float)bValueNow / (float)bValueMax;

            if(bValueRatio > aValueRatio)
            {
                return 1;
            }
            else if (bValueRatio == aValueRatio)
            {
                return 0;
            }
            else 
            {
                return -1;
            }
        });

        // Binder called per row with its index. A row with no GameData record is shown empty
        // through InitNull, and the others get ResetItemsDaily as their callback.
        dragPanel.Init(dailyAchievementList.Count, (item, idx) => {
            AchievementItem achievementItem = item.Target.GetComponent<AchievementItem>();
            DailyAchievementInfozData data = GameData.dailyAchievements.GetDailyAcheievement(dailyAchievementList[idx].nDailyAchievementInfozIdx);

            if (data == null)
            {
                achievementItem.InitNull();
                return;
            }

            achievementItem.InitDaily(dailyAchievementList[idx].nIdx, data, ResetItemsDaily);
        });

        dragPanel.ResetPosition();

        // The badge shows the count from this rebuild.
        if (takableCount > 0)
        {
            noticeDaily.Show(takableCount);
        }
        else
        {
            noticeDaily.Hide();
        }
    }

    /// <summary>
    /// Follows the daily rebuild step for step, but an entry is listed only when NowDate lies in
    /// its inclusive start-to-end range, computed as in GetNotTakeWeeklyAchievementNum.
    /// </summary>
    private void ResetItemsWeekly()
    {
        weeklyAchievementList.Clear();
        int takableCount = 0;


        List<_WeeklyAchievement> waList = AchievementHelper.GetWeeklyAchievementInfoz();
        for (int i = 0; i < waList.Count; ++i)
        {
            int weeklyAchievementIdx = waList[i].nIdx;
            if (UserData.Instance.WeeklyAchievements.ContainsKey(weeklyAchievementIdx) == true)
            {
                DateTime startDate = new DateTime(waList[i].nStart_Year, waList[i].nStart_Month, waList[i].nStart_Day);
                DateTime endDate = new DateTime(waList[i].nEnd_Year, waList[i].nEnd_Month, waList[i].nEnd_Day).AddDays(1).AddTicks(-1);

                if (NowDate.Ticks >= startDate.Ticks && NowDate.Ticks <= endDate.Ticks)
                {
                    weeklyAchievementList.Add(waList[i]);
                }
                else
                {
                    continue;
                }
                

                if (UserData.Instance.WeeklyAchievements.ContainsKey(weeklyAchievementIdx) == true)
                {
                    if (UserData.Instance.WeeklyAchievements[weeklyAchievementIdx] == false)
                    {
                        if (NowDate.Ticks >= startDate.Ticks && NowDate.Ticks <= endDate.Ticks)
                        {
                            var achi = GameData.weeklyAchievements.GetWeeklyAcheievement(waList[i].nWeeklyAchievementInfozIdx);
                            if (achi != null)
                            {
                                if (AchievementHelper.WeeklyAchievementConditionSatisfied(achi))
                                {
                                    ++takableCount;
                                }
                            }
                        }
                    }
                    else
                    {
                        continue;
                    }
                }
            }
        }

        // Same order as the daily sort: flag-true entries last by ascending nIdx, the others by
        // unclamped ratio, highest first.
        weeklyAchievementList.Sort((_WeeklyAchievement a, _WeeklyAchievement b) =>
        {
            if (UserData.Instance.WeeklyAchievements[a.nIdx] == true)
            {
                if (UserData.Instance.WeeklyAchievements[b.nIdx] == true)
                {
                    return a.nIdx - b.nIdx;
                }
                else
                {
                    return 1;
                }
            }
            else 
            {
                if (UserData.Instance.WeeklyAchievements[b.nIdx] == true)
                {
                    return -1;
                }
            }

            WeeklyAchievementInfozData aData = GameData.weeklyAchievements.GetWeeklyAcheievement(a.nWeeklyAchievementInfozIdx);
            WeeklyAchievementInfozData bData = GameData.weeklyAchievements.GetWeeklyAcheievement(b.nWeeklyAchievementInfozIdx);

            int aValueNow = AchievementHelper.GetWeeklyAchievementValueNow(aData);
            int aValueMax = AchievementHelper.GetWeeklyAchievementValueMax(aData);
            int bValueNow = AchievementHelper.GetWeeklyAchievementValueNow(bData);
            int bValueMax = AchievementHelper.GetWeeklyAchievementValueMax(bData);
            float aValueRatio = (float)aValueNow / (float)aValueMax;
            float bValueRatio = (float)bValueNow / (float)bValueMax;

            if (bValueRatio > aValueRatio)
            {
                return 1;
            }
            else if (bValueRatio == aValueRatio)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });

        // A row with no GameData record is shown empty; the others get ResetItemsWeekly as their
        // callback.
        dragPanel.Init(weeklyAchievementList.Count, (item, idx) => {
            AchievementItem achievementItem = item.Target.GetComponent<AchievementItem>();
            WeeklyAchievementInfozData data = GameData.weeklyAchievements.GetWeeklyAcheievement(weeklyAchievementList[idx].nWeeklyAchievementInfozIdx);

            if (data == null)
            {
                achievementItem.InitNull();
                return;
            }

            achievementItem.InitWeekly(weeklyAchievementList[idx].nIdx, data, ResetItemsWeekly);
        });

        dragPanel.ResetPosition();

        if (takableCount > 0)
        {
            noticeWeekly.Show(takableCount);
        }
        else
        {
            noticeWeekly.Hide();
        }
    }

    /// <summary>
    /// Lists uncleared, visible achievements whose nType is not 0, sorted by progress, then appends
    /// the cleared ones after them.
    /// </summary>
    private void ResetItemsBasic()
    {
        achievementList.Clear();
 
        int takableCount = UserData.Instance.SatisfiedAchievementNum - UserData.Instance.ClearAchievementNum;

        for (int i = 0; i < GameData.achievements.Size; i++)
        {
            AchievementInfozData data = GameData.achievements.GetAcheievement(i);
            // Cleared achievements are left out here because they are appended after the sort; the
            // nHidden and nType filters apply only to the uncleared part.
            if (UserData.Instance.Achievements.Contains(data.nIdx) == true)
            {
                continue;
            }
            if (data.nHidden > 0)
            {
                continue;
            }
            if (data.nType == 0)
            {
                continue;
            }

            achievementList.Add(data);
        }

        achievementList.Sort((AchievementInfozData a, AchievementInfozData b) =>
        {
            int aValueNow = AchievementHelper.GetAchievementValueNow(a);
            int aValueMax = AchievementHelper.GetAchievementValueMax(a);
            int bValueNow = AchievementHelper.GetAchievementValueNow(b);
            int bValueMax = AchievementHelper.GetAchievementValueMax(b);
            // Clamp01 caps overflow, so 7/5 and 5/5 both become 1 and tie, and every tie falls
            // back to ascending nIdx. For example, a at 2/4 (0.5) against b at 1/4 (0.25) gives
            // -1, so a comes first.
            float aValueRatio = Mathf.Clamp01((float)aValueNow / (float)aValueMax);
            float bValueRatio = Mathf.Clamp01((float)bValueNow / (float)bValueMax);

            if (aValueRatio > bValueRatio)
            {
                return -1;
            }
            else if (aValueRatio < bValueRatio)
            {
                return 1;
            }
            else
            {
                return a.nIdx - b.nIdx;
            }
        });

        // Cleared achievements are appended after the sort, in the order UserData stores them. The
        // lookup matches the stored id against each entry's nIdx in GameData.achievements.
        List<AchievementInfozData> clearedList = new List<AchievementInfozData>();
        for (int i = 0; i < UserData.Instance.Achievements.Count; i++)
        {
            int idx = UserData.Instance.Achievements[i];
            AchievementInfozData achievementData = null;
            for (int j = 0; j < GameData.achievements.Size; j++)
            {
                if (GameData.achievements.GetAcheievement(j).nIdx == idx)
                {
                    achievementData = GameData.achievements.GetAcheievement(j);
                    break;
                }
            }
            // Stored ids with no matching entry in GameData.achievements are dropped.
            if (achievementData == null)
            {
                continue;
            }
            achievementList.Add(achievementData);
            clearedList.Add(achievementData);
        }

        // Binds each row with the shared rebuild callback and keeps the row showing the tutorial
        // achievement in tutoItem.
        dragPanel.Init(achievementList.Count, (item, idx) =>
        {
            AchievementItem achievementItem = item.Target.GetComponent<AchievementItem>();
            achievementItem.InitBasic(achievementList[idx], ResetItemsBasic);
            if (achievementList[idx].nIdx == TutorialAchievemenIdx)
            {
                tutoItem = achievementItem;
            }
        });

        dragPanel.ResetPosition();

        // The badge uses the UserData counts, not the number of rows listed.
        if(takableCount > 0)
        {
            noticeBasic.Show(takableCount);
        }
        else
        {
            noticeBasic.Hide();
        }
    }

    public void OnClickAllTakeRewardBtn()
    {
        // Run as a coroutine so it can wait for each reply across frames.
        StartCoroutine(TakeAllReward());
    }

    /// <summary>
    /// Claims every qualifying entry of the selected tab one request at a time. It clears end,
    /// sends the request, and yields every frame until the reply callback sets end. A reply counts
    /// as success when it is an MSGSM_Req_Achievement whose header result is true, and as fail
    /// otherwise. Afterwards the tab is rebuilt and a popup is picked from the counts.
    /// </summary>
    private IEnumerator TakeAllReward()
    {
        LoadingSpinner.Instance.Show();

        bool end = false;

        int success = 0;
        int fail = 0;

        if (SelectedTab == Tab.Basic)
        {
            for (int i = 0; i < achievementList.Count; ++i)
            {
                AchievementInfozData data = achievementList[i];
                // achievementList also holds the appended cleared entries, so they are skipped
                // here.
                if (UserData.Instance.Achievements.Contains(data.nIdx))
                {
                    continue;
                }
                if (AchievementHelper.AchievementConditionSatisfied(data))
                {
                    end = false;

                    // Type code 0 is sent for basic claims; the daily branch sends 1 and the
                    // weekly branch 2.
                    NetworkManager.ReqAchievement(0, data.nIdx, (p) =>
                    {
                        end = true;
                        MSGSM_Req_Achievement message = p as MSGSM_Req_Achievement;
                        if (message != null && message.MSGHeader.bResult == true)
                        {
                            ++success;
                        }
                        else
                        {
                            ++fail;
                        }
                    });

                    // Waiting here keeps the requests strictly one after another, so success and
                    // fail are updated by one reply at a time.
                    while (end == false)
                    {
                        yield return new WaitForEndOfFrame();
                    }
                }
            }
        }
        else if (SelectedTab == Tab.Daily)
        {
            List<_DailyAchievement> daList = AchievementHelper.GetDailyAchievementInfoz();
            for (int i = 0; i < daList.Count; ++i)
            {
                int dailyAchievementIdx = daList[i].nIdx;
                if (UserData.Instance.DailyAchievements.ContainsKey(dailyAchievementIdx) == true)
                {
                    if (UserData.Instance.DailyAchievements[dailyAchievementIdx] == false)
                    {
                        DailyAchievementInfozData data = GameData.dailyAchievements.GetDailyAcheievement(daList[i].nDailyAchievementInfozIdx);
                        if (data != null)
                        {
                            if (AchievementHelper.DailyAchievementConditionSatisfied(data))
                            {
                                end = false;
                                NetworkManager.ReqAchievement(1, daList[i].nIdx, (p) =>
                                {
                                    end = true;
                                    MSGSM_Req_Achievement message = p as MSGSM_Req_Achievement;
                                    if (message != null && message.MSGHeader.bResult == true)
                                    {
                                        ++success;
                                    }
                                    else
                                    {
                                        ++fail;
                                    }
                                });

                                while (end == false)
                                {
                                    yield return new WaitForEndOfFrame();
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (SelectedTab == Tab.Weekly)
        {
            List<_WeeklyAchievement> waList = AchievementHelper.GetWeeklyAchievementInfoz();
            for (int i = 0; i < waList.Count; ++i)
            {
                int weeklyAchievementIdx = waList[i].nIdx;
                if (UserData.Instance.WeeklyAchievements.ContainsKey(weeklyAchievementIdx) == true)
                {
                    if (UserData.Instance.WeeklyAchievements[weeklyAchievementIdx] == false)
                    {
                        WeeklyAchievementInfozData data = GameData.weeklyAchievements.GetWeeklyAcheievement(waList[i].nWeeklyAchievementInfozIdx);
                        if (data != null)
                        {
                            if (AchievementHelper.WeeklyAchievementConditionSatisfied(data))
                            {
                                end = false;
                                NetworkManager.ReqAchievement(2, waList[i].nIdx, (p) =>
                                {
                                    end = true;
                                    MSGSM_Req_Achievement message = p as MSGSM_Req_Achievement;
                                    if (message != null && message.MSGHeader.bResult == true)
                                    {
                                        ++success;
                                    }
                                    else
                                    {
                                        ++fail;
                                    }
                                });

                                while (end == false)
                                {
                                    yield return new WaitForEndOfFrame();
                                }
                            }
                        }
                    }
                }
            }
        }

        // Rebuilds the selected tab so that its rows and its badge reflect the replies.
        if (SelectedTab == Tab.Basic)
        {
            ResetItemsBasic();
        }
        else if (SelectedTab == Tab.Daily)
        {
            ResetItemsDaily();
        }
        else if (SelectedTab == Tab.Weekly)
        {
            ResetItemsWeekly();
        }

        LoadingSpinner.Instance.Hide();

        // A popup appears only when no request failed: one text when at least one reward was
        // claimed, another when nothing qualified.
        if (fail > 0)
        {
        }
        else if (success > 0)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Achievement_Title_Label), LanguageData.UIString(LanguageKey.Achievement_All_Take_Reward_PopupDesc));
        }
        else
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Achievement_Title_Label), LanguageData.UIString(LanguageKey.Achievement_All_Take_Reward_None_PopupDesc));
        }
    }
}

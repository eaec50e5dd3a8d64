/*
 * Shows the challenge stage map and handles challenge resets. ShowPanelPostProcess fetches today's
 * challenge when none is cached and fills the static ChallengeMissions table. That table maps each
 * of the 15 stages to a mission number, and ChallengeDeckPanel also reads it when a run starts.
 * InitStages marks each stage as cleared, current or unknown from the user's progress and wires
 * each item to open the stage popup. Resets use the free allowance first and then a cash item, and
 * a successful reset redraws stages and labels and clears the saved challenge deck.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 챌린지 모드 메인 패널입니다. 스테이지 정보를 받아와 스테이지 아이템을 배치합니다.
/// </summary>
public class ChallengePanel : BasePanel
{
    /// <summary>
    /// Stage items in order, where index i shows stage i + 1.
    /// </summary>
    public ChallengeStageItem[] stages;
    public UILabel ResetBtnLabel;
    public UILabel DefaultResetRemainLabel;
    public UILabel CashResetRemainLabel;

    public UILabel RankingBtnLabel;
    public ChallengeStagePopup challengePopup;

    public ChallengeRankingPopup rankingPopup;

    public GameObject panel;

    public UITexture bgUITexture;

    /// <summary>
    /// Indexed by stage number minus one, it gives that stage's 1-based mission number. It stays
    /// null until SetChallengeMissions runs, and then mission 1 is used everywhere.
    /// </summary>
    public static int[] ChallengeMissions;

    private _ChallengeInfo todayInfo;

    public _ChallengeInfo TodayInfo
    {
        get
        {
            return this.todayInfo;
        }
    }

    /// <summary>
    /// Size of ChallengeMissions, one entry per stage.
    /// </summary>
    public static readonly int ChallengeStageMax = 15;

    protected override void Start()
    {
        this.ResetBtnLabel.text = LanguageData.UIString(LanguageKey.Challenge_Reset_Btn);
        this.RankingBtnLabel.text = LanguageData.UIString(LanguageKey.Challenge_Ranking_Btn);
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.Challenge_Title_Label), string.Empty, true);
        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        InitStages();

        InitRemainResetLabel();
    }

    public override void HidePanel()
    {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);
    }

    /// <summary>
    /// The server is asked only when no challenge is cached. The coroutine then yields every frame
    /// until the callback sets end.
    /// </summary>
    public override IEnumerator ShowPanelPostProcess()
    {
        this.todayInfo = ChallengeInfoData.Instance.TodayInfo();

        if (this.todayInfo == null)
        {
            bool end = false;

            LoadingSpinner.Instance.Show();
            NetworkManager.ChallengeInfo((p) =>
                          {
                end = true;

                LoadingSpinner.Instance.Hide();
                MSGSM_ChallengeMission_Info info = p as MSGSM_ChallengeMission_Info;
                if (info != null && info.MSGHeader.bResult)
                {
                    ChallengeInfoData.Instance.UpdateInfo(info);
                    this.todayInfo = ChallengeInfoData.Instance.TodayInfo();
                }

                // A run still in progress, meaning any run records exist, is tied to the challenge
                // key it started under.
                _ChallengeInfo userInfo = null;

                if (UserData.Instance.ChallengeUserCards.Count > 0)
                {
                    userInfo = ChallengeInfoData.Instance.GetInfo(UserData.Instance.ChallengeInfoKey);
                }

                if (this.todayInfo == null)
                {
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_Title_Label),
                                                  LanguageData.UIString(LanguageKey.Challenge_NoChallengeInfo_PopupDesc), null, () =>
                                                      {
                        MainMenuPanelManager.Instance.ChangePrevPanel();
                    });
                }
                else if (userInfo != null && userInfo.szKey != this.todayInfo.szKey)
                {
                    SetChallengeMissions(userInfo);
                    CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_Title_Label),
                                                  LanguageData.UIString(LanguageKey.Challenge_NewChallengeNoti_PopupDesc), null, null);
                }
                else
                {
                    SetChallengeMissions(this.todayInfo);
                }
            });

            while (!end)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Copies the fifteen per-stage mission numbers into the static table and redraws the stages
    /// with them.
    /// </summary>
    private void SetChallengeMissions(_ChallengeInfo info)
    {
        ChallengeMissions = new int[ChallengeStageMax];
        ChallengeMissions[0] = info.nStage01;
        ChallengeMissions[1] = info.nStage02;
        ChallengeMissions[2] = info.nStage03;
        ChallengeMissions[3] = info.nStage04;
        ChallengeMissions[4] = info.nStage05;
        ChallengeMissions[5] = info.nStage06;
        ChallengeMissions[6] = info.nStage07;
        ChallengeMissions[7] = info.nStage08;
        ChallengeMissions[8] = info.nStage09;
        ChallengeMissions[9] = info.nStage10;
        ChallengeMissions[10] = info.nStage11;
        ChallengeMissions[11] = info.nStage12;
        ChallengeMissions[12] = info.nStage13;
        ChallengeMissions[13] = info.nStage14;
        ChallengeMissions[14] = info.nStage15;

        InitStages();
    }

    /// <summary>
    /// 스테이지 아이템을 배치합니다.
    /// </summary>
    private void InitStages()
    {
        // Progress below the first challenge stage counts as the first stage. Example with now =
        // 3: items 0 and 1 show cleared, item 2 shows current, and the rest show unknown.
        int now = UserData.Instance.ChallengeStage;
        if (now < GlobalVariables.ChallengeStageStart)
        {
            now = GlobalVariables.ChallengeStageStart;
        }

        for (int i = 0; i < this.stages.Length; i++)
        {
            if (i < now - 1)
            {
                this.stages[i].SetClear(i + 1);
            }
            else if (i == now - 1)
            {
                this.stages[i].SetNow(i + 1);
            }
            else
            {
                this.stages[i].SetUnknown(i + 1);
            }

            int stage = i + 1;

            List<MissionData> missionDatas = ResourceManager.Instance.LoadChallengeDirect(stage);

            int missionIdx = 1;

            if (ChallengeMissions != null)
            {
                missionIdx = ChallengeMissions[stage - 1];
            }

            // missionIdx is 1-based, so mission 1 is element 0 of the stage's list.
            MissionData missionData = missionDatas[missionIdx - 1];

            this.stages[i].SetBoss(missionData.BossIdx, i);

            // The handler reads ChallengeMissions when clicked, not when wired, so a later
            // SetChallengeMissions takes effect without rewiring.
            this.stages[i].OnClickDel = new ChallengeStageItem.voidDelArgInt(stageNum =>
            {
                List<MissionData> missionDatas2 = ResourceManager.Instance.LoadChallengeDirect(stageNum);

                int missionIdx2 = 1;

                if (ChallengeMissions != null)
                {
                    missionIdx2 = ChallengeMissions[stageNum - 1];
                }

                MissionData missionData2 = missionDatas2[missionIdx2 - 1];

                MissionInfozData missionInfoData = GameData.missions.GetChallengeMission(stageNum, missionIdx2);

                this.challengePopup.UpdateInfo(stageNum, missionData2, missionInfoData);
                this.challengePopup.Show();
            });
        }
    }

    private void InitRemainResetLabel()
    {
        int nDefaultResetRemain = UserData.Instance.ChallengeRemainDefaultReset;
        int nCashResetRemain = UserData.Instance.ChallengeRemainCashReset;

        // Amount of the first owned item whose type is ChallengeReset, or 0 when none is owned.
        int cashItemCount = 0;

        for (int i = 0; i < UserData.Instance.Items.Count; i++)
        {
            ItemInfozData item = GameData.items.GetItem(UserData.Instance.Items[i].ItemInfoIdx);
            if (item.nItemType == (int)ITEM_TYPE.ChallengeReset)
            {
                cashItemCount = UserData.Instance.Items[i].Amount;
                break;
            }
        }

        // Each label is a caption, " : " and the formatted remaining count. The cash label adds
        // the owned item count as (xN).
        DefaultResetRemainLabel.text = LanguageData.UIString(LanguageKey.Challenge_DefaultReset_Label) + " : " +
                                       string.Format(LanguageData.UIString(LanguageKey.Challenge_ResetRemain_Format), nDefaultResetRemain);
        CashResetRemainLabel.text = LanguageData.UIString(LanguageKey.Challenge_CashReset_Label) + " : " +
                                    string.Format(LanguageData.UIString(LanguageKey.Challenge_ResetRemain_Format), nCashResetRemain) + string.Format("(x{0})", cashItemCount);
    }

    /// <summary>
    /// Free resets are offered first. Cash resets are offered only when no free one remains, and
    /// only with a reset item in stock. With no item, confirm opens the shop's item tab, and cancel
    /// runs the shop-item trigger popup check and then refreshes the labels. With neither kind
    /// left, a notice is shown.
    /// </summary>
    public void OnResetBtnClicked()
    {
        if (UserData.Instance.ChallengeRemainDefaultReset > 0)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_ResetPopup_Title), LanguageData.UIString(LanguageKey.Challenge_DefaultResetPopup_Desc), DefaultReset, null);
        }
        else if (UserData.Instance.ChallengeRemainCashReset > 0)
        {
            int cashItemAmount = 0;

            for (int i = 0; i < UserData.Instance.Items.Count; i++)
            {
                ItemInfozData item = GameData.items.GetItem(UserData.Instance.Items[i].ItemInfoIdx);
                if (item.nItemType == (int)ITEM_TYPE.ChallengeReset)
                {
                    cashItemAmount = UserData.Instance.Items[i].Amount;
                    break;
                }
            }

            if (cashItemAmount <= 0)
            {
                CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_UseCashItem_PopupTitle), LanguageData.UIString(LanguageKey.Challenge_UseCashItemNone_PopupDesc),
                    () =>
                    {
                        GlobalVariables.InitShopTab = ShopPanel.eShopType.eItem;
                        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_SHOP);
                    }, 
                        () =>
                        {
                            TriggerPopupManager.CheckPopupAndShow((int)TRIGGER_TYPE.SHOPITEM, 
                               () =>
                            { 
                                InitRemainResetLabel();
                            });
                        }
                    );

                return;
            }

            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_UseCashItem_PopupTitle), LanguageData.UIString(LanguageKey.Challenge_UseCashItem_PopupDesc), CashReset, null);
        }
        else
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Challenge_ResetPopup_Title), LanguageData.UIString(LanguageKey.Challenge_ResetNonePopup_Desc), null, () =>
                {
                });
        }
    }

    #region CallBack

    /// <summary>
    /// On a successful reply the stages and labels are redrawn and the saved deck keys are set to
    /// -1, so ChallengeDeckPanel starts empty.
    /// </summary>
    private void DefaultReset()
    {
        LoadingSpinner.Instance.Show();
        NetworkManager.ChallengeResetDefault((p) =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_ChallengeMissionReset info = p as MSGSM_ChallengeMissionReset;
            if (info == null)
            {
                return;
            }

            if (info.MSGHeader.bResult)
            {
                InitStages();
                InitRemainResetLabel();
                ChallengeDeckPanel.ResetKey();
            }
        });
    }

    /// <summary>
    /// Same flow as DefaultReset, using the cash reset request.
    /// </summary>
    private void CashReset()
    {
        LoadingSpinner.Instance.Show();
        NetworkManager.ChallengeResetCash((p) =>
        {
            LoadingSpinner.Instance.Hide();
            MSGSM_ChallengeMissionReset info = p as MSGSM_ChallengeMissionReset;
            if (info == null)
            {
                return;
            }

            if (info.MSGHeader.bResult)
            {
                InitStages();
                InitRemainResetLabel();
                ChallengeDeckPanel.ResetKey();
            }
        });
    }

    #endregion

    public void OnClickedRankingBtn()
    {
        // The popup gets the challenge cached by ShowPanelPostProcess, which can be null.
        this.rankingPopup.InitInfo(this.todayInfo);

        this.rankingPopup.ShowPopup();
    }
}

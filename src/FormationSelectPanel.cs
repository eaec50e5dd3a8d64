/*
 * Drives the screen where the player picks a deck before a mission. ShowPanel reads the current
 * mission from GlobalVariables, looks up its stamina cost and entry restrictions, and hooks the
 * shared formation list so that each formation change refreshes the set-deck skill text and the
 * difficulty estimate. OnClickedStartBtn runs its checks in a fixed order: mission data,
 * hard-mission entry rules, stamina, hangar capacity, then the first deck slot. Only when all pass
 * does it write per-slot card arrays into GlobalVariables and either start a PVP game at once or
 * go on to the friend wingman flow. HidePanel unhooks the list and resets the cached mission
 * state.
 */
using UnityEngine;
using System.Collections;

public class FormationSelectPanel : BasePanel {
    public UILabel TitleLabel;
    public UILabel MissionInfoLabel;
    public UILabel ClearNumRewardBtnLabel;
    public UILabel DifficultyLabel;
    public UILabel FormationSettingBtnLabel;
    public UILabel StartBtnLabel;
    public UILabel SetDeckTitleLabel;
    public UILabel SetDeckDescLabel;

    /// <summary>
    /// Shared list owned by MainMenuPanelManager. It is fetched on every ShowPanel and its
    /// callbacks are cleared in HidePanel, so this panel only drives it while visible.
    /// </summary>
    FormationListUI formationList;

    public GameObject FormationSettingBtn;
    public GameObject StartBtn;

    public UILabel labelConstraint;
    public UISprite[] spriteConstraint;
    public UISprite[] spriteSubConstraint;

    /// <summary>
    /// Mission row looked up in ShowPanel for story, special, hard and arbeit missions;
    /// UpdateDifficultyLabel blanks the difficulty text while it is null.
    /// </summary>
    MissionInfozData missionData;
    /// <summary>
    /// Stamina cost shown in MissionInfoLabel and compared with the current stamina before
    /// starting; HidePanel resets it to 0.
    /// </summary>
    int needSTP = 0;
    int clearCount = 0;
    /// <summary>
    /// Set when the lookup for the current mission type found nothing. OnClickedStartBtn refuses to
    /// start while it is true, and HidePanel sets it back to true.
    /// </summary>
    bool missionNull = false;

    /// <summary>
    /// Static flag, cleared whenever a PVP mission is shown.
    /// </summary>
    public static bool hasFriend = false;

    // Use this for initialization
    protected override void Start() {
        // Fixed button and heading captions are set once here; mission-specific text is set in
        // ShowPanel each time the panel opens.
        ClearNumRewardBtnLabel.text = LanguageData.UIString(LanguageKey.FormationSelect_ClearNumReward_Btn);
        FormationSettingBtnLabel.text = LanguageData.UIString(LanguageKey.Hangar_Formation_Btn);
        StartBtnLabel.text = LanguageData.UIString(LanguageKey.FormationSelect_Start_Btn);

        SetDeckTitleLabel.text = LanguageData.UIString(LanguageKey.FormationSelect_SetDeck_Title);
    }

    public override void ShowPanel() {
        base.ShowPanel();

        // The list must be fetched before it is positioned, reset and hooked below.
        formationList = MainMenuPanelManager.Instance.formationList;

        MainMenuPanelManager.Instance.CommonTitle.SetTitle(LanguageData.UIString(LanguageKey.FormationSelect_Title_Label), string.Empty, true);

        MainMenuPanelManager.Instance.CommonTitle.Show(true);

        // Moves the list's parent to a fixed local offset for this screen.
        formationList.transform.parent.transform.localPosition = new Vector3(0f, 58, 0f);

        formationList.SetActive(true);

        formationList.Reset();

        #region str_title
        string strLabel = string.Empty;
        // Cleared before the branch below, so only a hard mission leaves a stage row here.
        // OnClickedStartBtn uses a non-null value to decide whether to run the per-card entry
        // check.
        GlobalVariables.Instance.stageInfozData = null;

        // The mission-name key template depends on the type. Hard missions use Piece_x_y, special
        // and arbeit missions share SpecialMission_x_y, and all others use Mission_x_y; each is
        // filled with the stage id and mission id.
        if(GlobalVariables.Instance.MissionType == MissionType.HardMission)
        {
            strLabel =    LanguageData.MissionNameString( string.Format(LanguageKey.Piece_x_y,
                GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId));
        }
        else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission ||
            GlobalVariables.Instance.MissionType == MissionType.Arbeit)
        {
            strLabel = LanguageData.MissionNameString(string.Format(LanguageKey.SpecialMission_x_y,
                GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId));
        }
        else
        {
            strLabel = LanguageData.MissionNameString(string.Format(LanguageKey.Mission_x_y,
                GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId));
        }

        TitleLabel.text = string.Format(
            LanguageData.UIString(LanguageKey.FormationSelect_Title_Format), strLabel);
        #endregion
        // Each mission type reads its cost from a different table. For types with a mission row,
        // the clear count comes from the user's record for that row's index.
        if (GlobalVariables.Instance.MissionType == MissionType.Story) {
           int stageId = GlobalVariables.Instance.StageId;
           int stageIdx = GlobalVariables.Instance.MissionId;
           missionData = GameData.missions.GetMission(stageId, stageIdx);

            if (missionData != null) {
                needSTP = missionData.nNeedSTP;
                clearCount = UserData.Instance.ClearCount(missionData.nIdx);
                missionNull = false;
            } else {
                missionNull = true;
            }
        } else if (GlobalVariables.Instance.MissionType == MissionType.SpecialMission) {
            missionData = GameData.missions.GetSpecialMission(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);

            if (missionData != null) {
                needSTP = missionData.nNeedSTP;
                clearCount = UserData.Instance.ClearCount(missionData.nIdx);
                missionNull = false;
            } else {
                missionNull = true;
            }
        } else if (GlobalVariables.Instance.MissionType == MissionType.HardMission) {
            missionData = GameData.missions.GetHardMission(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);

            if (missionData != null) {
                needSTP = missionData.nNeedSTP;
                clearCount = UserData.Instance.ClearCount(missionData.nIdx);
                missionNull = false;
            } else {
                missionNull = true;
            }

            // Hard missions also store a stage row in GlobalVariables for the entry check made at
            // start.
            GlobalVariables.Instance.stageInfozData = InfozHelper.Instance.GetStageInfo(8, GlobalVariables.Instance.StageId);
        } else if (GlobalVariables.Instance.MissionType == MissionType.Arbeit) {
            missionData = GameData.missions.GetArbeitMission(GlobalVariables.Instance.StageId, GlobalVariables.Instance.MissionId);

            if (missionData != null) {
                needSTP = missionData.nNeedSTP;
                clearCount = UserData.Instance.ClearCount(missionData.nIdx);
                missionNull = false;
            } else {
                missionNull = true;
            }
        } else if (GlobalVariables.Instance.MissionType == MissionType.Raid) {
            // Raids are looked up by RaidInfoIdx instead of stage and mission id and have no
            // per-user clear count, so it is set to -1.
            int raidInfoIdx = GlobalVariables.Instance.RaidInfoIdx;

            RaidInfozData data = GameData.raids.GetRaid(raidInfoIdx);

            if (data != null) {
                needSTP = data.nNeedSTP;
                clearCount = -1;
                missionNull = false;
            } else {
                missionNull = true;
            }
        } else if (GlobalVariables.Instance.MissionType == MissionType.RVR) {
            // no mission data to load.
            missionNull = false;
        } else if (GlobalVariables.Instance.MissionType == MissionType.PVP) {
            // PVP loads no mission row; it marks the data as present and clears the static friend
            // flag.
            clearCount = -1;
            missionNull = false;

            hasFriend = false;
        } else {
           // An unknown type only logs and zeroes the cost; missionNull is left as it was.
           DebugEx.LogError("unknown mission type");
            needSTP = 0;
        }

        #region 입장 제한
        // Entry restrictions are read per stage, using the numeric value of the mission type as
        // the table selector.
        StageInfozData stageInfo = InfozHelper.Instance.GetStageInfo((int)GlobalVariables.Instance.MissionType, GlobalVariables.Instance.StageId);

        if(stageInfo != null)
        {
            // Counts the constraint icons filled so far; it is also the next free slot index in
            // both sprite arrays.
            int max = 0;

            // 진영
            if (stageInfo.nEnterFire == 0 || stageInfo.nEnterWood == 0 || stageInfo.nEnterWater == 0 ||
                stageInfo.nEnterLight == 0 || stageInfo.nEnterDark == 0)
            {
                // The five element flags are drawn only when at least one of them is 0. Each flag
                // equal to 1 then takes the next slot with its own sprite and no sub-icon. For
                // example, Fire=1, Wood=0 and the rest 1 fills slots 0 to 3 with Fire, Water,
                // Light and Dark.
                if (stageInfo.nEnterFire == 1)
                {
                    spriteConstraint[max].gameObject.SetActive(true);
                    spriteConstraint[max].spriteName = "ability01";
                    spriteSubConstraint[max].gameObject.SetActive(false);

                    ++max;
                }

                if (stageInfo.nEnterWood == 1)
                {
                    spriteConstraint[max].gameObject.SetActive(true);
                    spriteConstraint[max].spriteName = "ability03";
                    spriteSubConstraint[max].gameObject.SetActive(false);
                    ++max;
                }

                if (stageInfo.nEnterWater == 1)
                {
                    spriteConstraint[max].gameObject.SetActive(true);
                    spriteConstraint[max].spriteName = "ability02";
                    spriteSubConstraint[max].gameObject.SetActive(false);
                    ++max;
                }

                if (stageInfo.nEnterLight == 1)
                {
                    spriteConstraint[max].gameObject.SetActive(true);
                    spriteConstraint[max].spriteName = "ability05";
                    spriteSubConstraint[max].gameObject.SetActive(false);
                    ++max;
                }

                if (stageInfo.nEnterDark == 1)
                {
                    spriteConstraint[max].gameObject.SetActive(true);
                    spriteConstraint[max].spriteName = "ability04";
                    spriteSubConstraint[max].gameObject.SetActive(false);
                    ++max;
                }
            }

            // 병종
            if (stageInfo.nEnterSF == 0 || stageInfo.nEnterNF == 0 || stageInfo.nEnterAC == 0 ||
                stageInfo.nEnterDB == 0)
            {
                // Unit-type flags follow the same rule and continue from max. Each uses the shared
                // background sprite with a distinct sub-icon over it.
                if (stageInfo.nEnterSF == 1)
                {
                    spriteConstraint[max].gameObject.SetActive(true);
                    spriteConstraint[max].spriteName = "bullet_icon_bg";
                    spriteSubConstraint[max].gameObject.SetActive(true);
                    spriteSubConstraint[max].spriteName = "ms_icon_weapon0";

                    ++max;
                }

                if (stageInfo.nEnterNF == 1)
                {
                    spriteConstraint[max].gameObject.SetActive(true);
                    spriteConstraint[max].spriteName = "bullet_icon_bg";
                    spriteSubConstraint[max].gameObject.SetActive(true);
                    spriteSubConstraint[max].spriteName = "ms_icon_weapon1";
                    ++max;
                }

                if (stageInfo.nEnterAC == 1)
                {
                    spriteConstraint[max].gameObject.SetActive(true);
                    spriteConstraint[max].spriteName = "bullet_icon_bg";
                    spriteSubConstraint[max].gameObject.SetActive(true);
                    spriteSubConstraint[max].spriteName = "ms_icon_weapon3";
                    ++max;
                }

                if (stageInfo.nEnterDB == 1)
                {
                    spriteConstraint[max].gameObject.SetActive(true);
                    spriteConstraint[max].spriteName = "bullet_icon_bg";
                    spriteSubConstraint[max].gameObject.SetActive(true);
                    spriteSubConstraint[max].spriteName = "ms_icon_weapon6";
                    ++max;
                }
            }

            // Slots past max are hidden and the caption is shown only when at least one icon was
            // placed; with no icons, only the caption is hidden.
            if(max > 0)
            {
                for(int i = max; i < spriteConstraint.Length; ++i)
                {
                    spriteConstraint[i].gameObject.SetActive(false);
                }

                labelConstraint.gameObject.SetActive(true);
                labelConstraint.text = LanguageData.UIString(LanguageKey.Admittance_Constraint);
            }
            else
            {
                labelConstraint.gameObject.SetActive(false);
            }
        }
        else
        {
            labelConstraint.gameObject.SetActive(false);
        }
        #endregion


        MissionInfoLabel.text = needSTP.ToString();

        // Hooks are set before the first refresh so that later list changes also route here.
        formationList.onChangeFormation = OnChangeFormation;
        formationList.onClickItem = OnClickFormationItem;

        // Refreshes the set-deck text and difficulty for the formation already selected, since
        // opening the panel fires no change event.
        OnChangeFormation(formationList.formations[formationList.SelectedFormation]);
    }

    public override void HidePanel() {
        base.HidePanel();

        MainMenuPanelManager.Instance.CommonTitle.Show(false);

        // Callbacks are cleared so the shared list no longer calls into this panel once it is
        // hidden.
        formationList.onChangeFormation = null;
        formationList.onClickItem = null;
        formationList.SetActive(false);

        // Because missionNull goes back to true, a start request without a fresh ShowPanel is
        // refused.
        needSTP = 0;
        clearCount = 0;
        missionNull = true;
    }

    /// <summary>
    /// Only the first matching pair of tutorial step and mission id adds a tutorial. Each is a
    /// click-button hint anchored on StartBtn and offset 90 units upward. The single yield ends the
    /// coroutine after one frame.
    /// </summary>
    public override IEnumerator ShowPanelPostProcess() {
        if(TutorialUI.TutorialStep == 2 && GlobalVariables.Instance.MissionId == 1)
        {
            TutorialUI.Instance.AddTutorial(
                new TutorialData(
                    TutorialType.ClickBtn,
                    false,
                    true,
                    LanguageData.TutorialString(LanguageKey.Tutor_4_1),
                    StartBtn,
                    new Vector3(0f, 90f, 0f)));
        }
        else if (TutorialUI.TutorialStep == 2 && GlobalVariables.Instance.MissionId == 2)
        {
            TutorialUI.Instance.AddTutorial(
                new TutorialData(
                    TutorialType.ClickBtn,
                    false,
                    true,
                    LanguageData.TutorialString(LanguageKey.Tutor_7_2),
                    StartBtn,
                    new Vector3(0f, 90f, 0f)));
        }
        else if(TutorialUI.TutorialStep == 4 && GlobalVariables.Instance.MissionId == 3)
        {
            TutorialUI.Instance.AddTutorial(
                new TutorialData(
                    TutorialType.ClickBtn,
                    false,
                    true,
                    LanguageData.TutorialString(LanguageKey.Tutor_15_1),
                    StartBtn,
                    new Vector3(0f, 90f, 0f)));
        }
        else if(TutorialUI.TutorialStep == 6 && GlobalVariables.Instance.MissionId == 4)
        {
            TutorialUI.Instance.AddTutorial(
                new TutorialData(
                    TutorialType.ClickBtn,
                    false,
                    true,
                    LanguageData.TutorialString(LanguageKey.Tutor_22_2),
                    StartBtn,
                    new Vector3(0f, 90f, 0f)));
        }
        else if(TutorialUI.TutorialStep == 6 && GlobalVariables.Instance.MissionId == 5)
        {
            TutorialUI.Instance.AddTutorial(
                new TutorialData(
                    TutorialType.ClickBtn,
                    false,
                    true,
                    LanguageData.TutorialString(LanguageKey.Tutor_24_1),
                    StartBtn,
                    new Vector3(0f, 90f, 0f)));
        }

        yield return null;
    }

    /// <summary>
    /// The estimate follows the strongest card. Each card's effective level is its base level plus
    /// its level minus 1, mapped to bands relative to the mission base level, and levelDiff keeps
    /// the smallest band. For mission base 20, a card with base 10 and level 26 gives 35, which is
    /// at least 20+15, so band 1; another card at 20 falls in band 3, and the result is 1.
    /// </summary>
    void UpdateDifficultyLabel(FormationUI formation) {
        if (missionData != null) {
            int exp = 1;

            // Starts at the hardest band, so a formation with no usable cards shows the hardest
            // label.
            int levelDiff = 5;
            for (int i = 0; i < formation.cards.Length; ++i) {
                // Empty slots and slots without card data do not lower the band.
                if (formation.cards[i] == null)
                    continue;
                if (formation.cards[i].CardData == null)
                    continue;

                exp = formation.cards[i].CardData.nBaseLevel + formation.cards[i].Level - 1;
                if (exp >= missionData.nBaseLevel + 15) {
                    levelDiff = Mathf.Min(levelDiff, 1);
                    continue;
                }
                else if (exp >= missionData.nBaseLevel + 5) {
                    levelDiff = Mathf.Min(levelDiff, 2);
                    continue;
                }
                else if (exp >= missionData.nBaseLevel - 2) {
                    levelDiff = Mathf.Min(levelDiff, 3);
                    continue;
                } else if (exp >= missionData.nBaseLevel - 8) {
                    levelDiff = Mathf.Min(levelDiff, 4);
                    continue;
                } else {
                    levelDiff = Mathf.Min(levelDiff, 5);
                    continue;
                }
            }

            // Each band wraps the localized word in an NGUI colour tag, running from green to red;
            // [-] closes the colour.
            switch (levelDiff) {
                case 1: DifficultyLabel.text = "[00ff00]" + LanguageData.UIString(LanguageKey.VeryEasy) + "[-]"; break;
                case 2: DifficultyLabel.text = "[88ff00]" + LanguageData.UIString(LanguageKey.Easy) + "[-]"; break;
                case 3: DifficultyLabel.text = "[ffff00]" + LanguageData.UIString(LanguageKey.Normal) + "[-]"; break;
                case 4: DifficultyLabel.text = "[ff8800]" + LanguageData.UIString(LanguageKey.Hard) + "[-]"; break;
                case 5: DifficultyLabel.text = "[ff0000]" + LanguageData.UIString(LanguageKey.VeryHard) + "[-]"; break;
                default: DifficultyLabel.text = "[ffff00]" + LanguageData.UIString(LanguageKey.Normal) + "[-]"; break;
            }
        } else {
            DifficultyLabel.text = string.Empty;
        }
    }

    /// <summary>
    /// Only a slot holding a card opens the card info panel; empty slots do nothing.
    /// </summary>
    void OnClickFormationItem(int formationIndex, int cardIndex, PlayingCardItem item) {
        if (item.CardData != null) {
            CardInfoPanel.UpdateInfo(item.Key, item.CardData, item.Exp, false);
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_CARD_INFO);            
        }
    }

    /// <summary>
    /// Converts the formation into base card indexes, with -1 for an empty slot, and asks the
    /// set-deck table which skills the combination matches. Each match is listed as a highlighted
    /// name and its description; with no match, a localized "none" text is shown. It ends by
    /// refreshing the difficulty label, so both labels follow the same formation.
    /// </summary>
    void OnChangeFormation(FormationUI formation) {
        // Sized by the global deck card count; the loop fills one entry per formation slot.
        int[] cardIdxs = new int[GlobalVariables.CardCountInDeck];

        for (int i = 0; i < formation.Cards.Length; ++i) {
            if (formation.cards[i].CardData != null) {
                cardIdxs[i] = formation.cards[i].CardData.nBaseCardIdx;
            } else {
                cardIdxs[i] = -1;
            }
        }

        int[] matchedIdxs = GameData.setDeckGameData.GetMatchedSkillIdxs(cardIdxs);

        string desc = string.Empty;

        if (matchedIdxs.Length == 0) {
            desc = LanguageData.UIString(LanguageKey.FormationSelect_SetDeck_None);
        } else {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            for (int i = 0; i < matchedIdxs.Length; ++i) {
                SetDeckGameData.SetDeckSkill newSkill = GameData.setDeckGameData.GetSetDeckSkill(matchedIdxs[i]);

                // Skill indexes the table cannot resolve are skipped.
                if (newSkill == null)
                    continue;

                // Entries after the first are separated by a newline.
                if (i != 0)
                    sb.Append("\n");
                sb.Append(string.Format("[ffaa00]{0}[-] - {1}", newSkill.GetNameString(), newSkill.GetDescString()));
            }

            desc = sb.ToString();
        }

        SetDeckDescLabel.text = desc;

        UpdateDifficultyLabel(formation);
    }

    /// <summary>
    /// Allows returning to this panel, then opens the formation setting panel.
    /// </summary>
    public void OnClickedFormationSettingBtn() {
        MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
        MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_FORMATIONFLIGHT);
    }

    /// <summary>
    /// Each failed check shows its popup and returns without touching GlobalVariables; the slot
    /// arrays are built and stored only after every check passes.
    /// </summary>
    public void OnClickedStartBtn() {
        if (missionNull) {
            CommonPopup.Instance.SetPopup(
                LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataTitle),
                LanguageData.UIString(LanguageKey.MissionStart_Error_MissionDataDesc)
                );
            return;
        }

        // mission type check
        if(GlobalVariables.Instance.MissionType == MissionType.HardMission
            && GlobalVariables.Instance.stageInfozData != null)
        {
            // For hard missions with a stage row, every assigned card of the selected deck is
            // checked against the stage's entry rules. Negative indexes, unknown cards and unknown
            // card info are skipped, and the first refused card stops the start.
            for (int i = 0; i < UserData.Instance.Formations[UserData.Instance.SelectedDeck].Length; ++i) {
                int uIdx = UserData.Instance.Formations[UserData.Instance.SelectedDeck][i];

                if(uIdx < 0)
                {
                    continue;
                }

                UserCardData card = UserData.Instance.GetCard(uIdx);

                if(card == null)
                {
                    continue;
                }

                PlayingCardInfozData pCard = GameData.playingCards.GetPlayingCard(card.cardInfoIdx);

                if(pCard == null)
                {
                    continue;
                }

                if(!InfozHelper.Instance.CanSally(GlobalVariables.Instance.stageInfozData, pCard))
                {
                   CommonPopup.Instance.SetPopup(
                       LanguageData.UIString(LanguageKey.Error_Title),
                       LanguageData.UIString(LanguageKey.No_Admittance)
                       );
                   
                   return;
                }
            }
        }

        // Uses the cost cached by ShowPanel.
        if (needSTP > UserData.Instance.StaminaNow) {
            CommonPopup.Instance.ShowInsufficientStaminaPopup();
            return;
        }

        // over
        if(UserData.Instance.Cards.Count > UserData.Instance.CardMax)
        {
            // Starting is blocked while the user holds more cards than the hangar limit.
            MainMenuPanelManager.Instance.HangarFullPopup.Show();
            return;
        }

        int[] formationCardIdxz = UserData.Instance.Formations[UserData.Instance.SelectedDeck];
        int cardCount = GlobalVariables.CardCountInDeck;

        // first check
        UserCardData firstU = UserData.Instance.GetCard(formationCardIdxz[0]);

        // The first deck slot must hold a card; otherwise the deck error popup is shown.
        bool isFUNull = (firstU == null);

        if(isFUNull)
        {
            CommonPopup.Instance.SetPopup(
                LanguageData.UIString(LanguageKey.MissionStart_Error_CardDeckTitle),
                LanguageData.UIString(LanguageKey.MissionStart_Error_CardDeckDesc));
            
            return;
        }

        // Each array is one longer than the deck size; index cardCount is an extra entry filled
        // after the loop.
        int[] cardBaseIdxz = new int[cardCount + 1];
        int[] cardIdxz = new int[cardCount + 1];
        int[] cardLevelz = new int[cardCount + 1];
        int[] cardLuckz = new int[cardCount + 1];
        _CardWingman[] cardWingmanz = new _CardWingman[cardCount + 1];
        UserCardData[] userCardz = new UserCardData[cardCount + 1];

        for (int i = 0; i < cardCount; ++i) {
            // Slots below the user's unlocked deck size take the card's data, or -1 and zeroes
            // when empty. Slots at or above it are marked -2.
            if (i < UserData.Instance.CardInDeck) {
                UserCardData userCard = UserData.Instance.GetCard(formationCardIdxz[i]);

                if (userCard == null) {
                    cardBaseIdxz[i] = -1;
                    cardIdxz[i] = -1;  
                    cardLevelz[i] = 0;
                    cardLuckz[i] = 0;
                    cardWingmanz[i] = null;
                    userCardz[i] = null;
                } else {
                    cardIdxz[i] = userCard.cardInfoIdx;

                    PlayingCardInfozData info = GameData.playingCards.GetPlayingCard(userCard.cardInfoIdx);
                    cardBaseIdxz[i] = info.nBaseCardIdx;

                    // Level is derived from the card's stored exp together with its info's max
                    // level.
                    int level = GameData.levels.GetLevel(userCard.exp, info.nMaxLevel);

                    cardLevelz[i] = level;
                    cardLuckz[i] = userCard.lucky;
                    cardWingmanz[i] = userCard.wingman;
                    userCardz[i] = userCard;
                }
            } else {
                cardBaseIdxz[i] = -2;
                cardIdxz[i] = -2;

                cardLevelz[i] = 0;
                cardLuckz[i] = 0;
                cardWingmanz[i] = null;
                userCardz[i] = null;
            }
        }

        // The extra entry is marked -2 for PVP and -1 otherwise, with level 1 in both cases.
        if(GlobalVariables.Instance.MissionType == MissionType.PVP)
        {
            cardBaseIdxz[cardCount] = -2;
            cardIdxz[cardCount] = -2;

            cardLevelz[cardCount] = 1;
            cardLuckz[cardCount] = 0;
            cardWingmanz[cardCount] = null;
            userCardz[cardCount] = null;
        }
        else
        {
            cardBaseIdxz[cardCount] = -1;
            cardIdxz[cardCount] = -1;

            cardLevelz[cardCount] = 1;
            cardLuckz[cardCount] = 0;
            cardWingmanz[cardCount] = null;
            userCardz[cardCount] = null;
        }

        // The arrays are handed to GlobalVariables for the game that starts next.
        GlobalVariables.Instance.BaseCardIdxz = cardBaseIdxz;
        GlobalVariables.Instance.CardIdxz = cardIdxz;

        GlobalVariables.Instance.CardLevelz = cardLevelz;
        GlobalVariables.Instance.CardLuckz = cardLuckz;
        GlobalVariables.Instance.CardWingmanz = cardWingmanz;
        GlobalVariables.Instance.UserCards = userCardz;

        // PVP starts immediately; other types enable returning here and go through the friend
        // wingman check.
        if(GlobalVariables.Instance.MissionType == MissionType.PVP)
		{
			// 강제 출격
			GlobalVariables.Instance.StartGame();
		}
		else
		{
			MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
			MainMenuPanelManager.Instance.CheckFriendRecommendAndChangePanelToFriendWingman();
		}
    }
}

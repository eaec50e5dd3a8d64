/*
 * Shows one set-deck skill entry with its class art and required cards, and applies the skill's
 * card formation when tapped. UpdateInfo fills the labels, sprites and card slots. It builds a
 * formation from the player's best owned copy of each required card only when every required card
 * is owned. OnClick uses that formation and its count, so it does nothing until UpdateInfo has
 * found a complete set.
 */
using UnityEngine;

public class SetDeckItem : cUIScrollListBase
{
	public void UpdateInfo( SetDeckGameData.SetDeckSkill setDeckSkill )
	{
		// A null skill returns without touching the display or the completion state.
		if( setDeckSkill == null )
		{
			return;
		}

		skillIdx = setDeckSkill.SkillIdx;
		skillName = setDeckSkill.GetNameString();
		skillEffectDesc = setDeckSkill.GetDescString();

		// title reads skillName and skillEffectDesc, so both are assigned first. The name appears
		// in orange NGUI colour markup, followed by the description.
		labelTitle.text = title;
		labelIdx.text = setDeckSkill.SkillIdx.ToString();

		// Combat, Attack and Support share the same background art and differ only in class icon,
		// while Epic uses other backgrounds. Any other class value leaves the sprites as they
		// were.
		switch( (SetDeckGameData.SetDeckSkillClass)setDeckSkill.Class )
		{
		case SetDeckGameData.SetDeckSkillClass.Combat:
			spriteClass.spriteName = "LAreward_tb";
			spriteBg[0].spriteName = "ms_setdeck_bg3";
			spriteBg[1].spriteName = "ms_setdeck_bg3";
			spriteArea[0].spriteName = "ms_setdeck_bg4";
			spriteArea[1].spriteName = "ms_setdeck_bg4";
			break;
		case SetDeckGameData.SetDeckSkillClass.Attack:
			spriteClass.spriteName = "LAreward_ta";
			spriteBg[0].spriteName = "ms_setdeck_bg3";
			spriteBg[1].spriteName = "ms_setdeck_bg3";
			spriteArea[0].spriteName = "ms_setdeck_bg4";
			spriteArea[1].spriteName = "ms_setdeck_bg4";
			break;
		case SetDeckGameData.SetDeckSkillClass.Support:
			spriteClass.spriteName = "LAreward_ts";
			spriteBg[0].spriteName = "ms_setdeck_bg3";
			spriteBg[1].spriteName = "ms_setdeck_bg3";
			spriteArea[0].spriteName = "ms_setdeck_bg4";
			spriteArea[1].spriteName = "ms_setdeck_bg4";
			break;
		case SetDeckGameData.SetDeckSkillClass.Epic:
			spriteClass.spriteName = "LAreward_tss";
			spriteBg[0].spriteName = "ms_setdeck_bg2";
			spriteBg[1].spriteName = "ms_setdeck_bg2";
			spriteArea[0].spriteName = "ms_setdeck_bg1";
			spriteArea[1].spriteName = "ms_setdeck_bg1";
			break;
		}

		bIsCompleted = false;
		nFormationCnt = 0;
		bool bIsMissing = false;
        // A card index above -1 marks a filled slot. Owned cards, whose inventory lookup returns
        // above -1, show normally. Unowned cards show the disable overlay and mark the set as
        // missing. Empty slots are hidden and get -1 in formation.
        for (int i = 0; i < GlobalVariables.CardCountInDeck; i++)
        {
            if(setDeckSkill.GetCardIdx(i) > -1)
            {
                playingCardItem[i].Init(-1, GameData.playingCards.GetPlayingCard(setDeckSkill.GetCardIdx(i)), 0, false);
                playingCardItem[i].gameObject.SetActive(true);

				if( UserData.Instance.GetInvenIdxByBaseCardIdx( setDeckSkill.GetCardIdx(i) ) > -1 )
				{
					playingCardItem[i].disableSprite.gameObject.SetActive( false );
				}
				else
				{
					bIsMissing = true;
					playingCardItem[i].disableSprite.gameObject.SetActive( true );
				}
            }
            else
            {
                formation[i] = -1;
                playingCardItem[i].gameObject.SetActive(false);
            }
        }

        // If any card is missing, filled slots keep their old formation values, but bIsCompleted
        // stays false, so OnClick ignores them. Otherwise each filled slot gets the best owned
        // copy's inventory index. For example, 3 filled slots give nFormationCnt 3.
        if( !bIsMissing )
        {
            bIsCompleted = true;
            for(int i = 0; i < GlobalVariables.CardCountInDeck; ++i)
            {
                if(setDeckSkill.GetCardIdx(i) > -1)
                {
                    formation[i] = UserData.Instance.GetInvenIdxByBaseCardIdx_Best(setDeckSkill.GetCardIdx(i));
                    ++nFormationCnt;
                }
                else
                {
                    formation[i] = -1;
                }
            }
        }
	}

	public void OnClick()
	{
		if( !bIsCompleted )
		{
			return;
		}

        // Refuses with an error popup when the player's CardInDeck value is smaller than the
        // number of cards the formation needs.
        if(UserData.Instance.CardInDeck < nFormationCnt)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.SetDeckSkill_Popup_Title),
                LanguageData.UIString(LanguageKey.Error_Insufficient_Deck), null);
            return;
        }

        // On confirmation the formation is written to UserData, the external-change flag is raised
        // and the view switches to the formation panel.
        CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.SetDeckSkill_Popup_Title),
            LanguageData.UIString(LanguageKey.SetDeckSkill_Popup_Text), 
            delegate()
            {
                UserData.Instance.SetFormation(formation);
                GlobalVariables.Instance.ChangedFormationExternal = true;
                MainMenuPanelManager.Instance.ChangePanelWithoutStack( PanelNames.PANEL_FORMATIONFLIGHT );
            },
            null);
	}


	#region - Properties -

	public string title
	{
		get
		{
			return "[ffaa00]" + skillName + "[-] - " + skillEffectDesc;
		}
	}

	#endregion


	#region - Variables -

	[HideInInspector] public int skillIdx = 0;
	[HideInInspector] public string skillName = "";
	[HideInInspector] public string skillEffectDesc = "";
	[HideInInspector] public Color FontGoldColor = new Color(0.6078431f, 0.5058824f, 0.1568627f);
	[HideInInspector] public Color FontGrayColor = new Color(0.5176471f, 0.5176471f, 0.5176471f);
	[HideInInspector] public Color FontWhilteColor = new Color(1f, 1f, 1f);
	[HideInInspector] public int[] cardIdx = new int[GlobalVariables.CardCountInDeck];
	public UILabel labelTitle = null;
	public UILabel labelIdx = null;
    public UISprite spriteClass = null;
	public UISprite[] spriteBg = new UISprite[2];
	public UISprite[] spriteArea = new UISprite[2];
	public PlayingCardItem[] playingCardItem = new PlayingCardItem[GlobalVariables.CardCountInDeck];
	private bool bIsCompleted = false;
	private int nFormationCnt = 0;
    private int[] formation = new int[GlobalVariables.CardCountInDeck];

	#endregion


	#region - MonoBehaviour if any -

	void Start()
	{
		Reset();
	}

	#endregion


	/// <summary>
	/// Called from Start, it clears the skill fields and sets every cardIdx entry to -1. Labels,
	/// sprites and formation are left alone. If UpdateInfo runs before Start, this later clears the
	/// skill fields while the labels keep their text. Unity also calls a method named Reset in the
	/// editor when the component is added or reset.
	/// </summary>
	private void Reset()
	{
		skillIdx = -1;
		skillName = "";
		skillEffectDesc = "";

		for( int i=0; i<GlobalVariables.CardCountInDeck; i++ )
		{
			cardIdx[i] = -1;
		}
	}
}

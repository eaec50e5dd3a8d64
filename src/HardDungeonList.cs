/*
 * Builds a seven-button hard-dungeon menu and keeps each button's state in step with daily time
 * windows. Awake finds the button objects by name, styles them, and maps each slot to a stage id.
 * ShowPanel asks the server for special-mission info and caches it, sorted, in
 * GameData.specialMissionInfoList. Update reads that shared list every frame to show countdowns
 * and turn buttons on or off. A click stores the chosen stage in GlobalVariables before switching
 * to the special-quest panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class HardDungeonList : BasePanel
{
	/// <summary>
	/// Sets the length of every per-slot array below, and the loop bounds in Awake, Update and
	/// ShowPanel.
	/// </summary>
	private const int maxButtons = 7;

	private GameObject[] objButtons = new GameObject[maxButtons];
	private UIButton[] btnButtons = new UIButton[maxButtons];
	private ButtonCallback[] buttonCallbacks = new ButtonCallback[maxButtons];
	private UISprite[] spriteButtons = new UISprite[maxButtons];
	private UILabel[] labelButtons = new UILabel[maxButtons];
	private UILabel[] labelTimes = new UILabel[maxButtons];
	/// <summary>
	/// Stage number for each slot, filled in Awake, for example slot 0 is stage 10 and slot 3 is
	/// stage 4. Server mission entries are matched to slots by comparing this value to nStageNum.
	/// </summary>
	private int[] stageId = new int[maxButtons];

	private UITexture textureMainBg;

	public int fontSize = 24;
	/// <summary>
	/// Sets the collider size of every button, and the sprite size only for slots outside the 0 to
	/// 6 cases.
	/// </summary>
	public int buttonSize = 135;

	protected override void Awake()
	{
		GameObject objMainBg = GameObject.Find( "MainBG" );
		if( objMainBg ) {
			textureMainBg = objMainBg.GetComponent<UITexture>();
		}

		if( textureMainBg ) {
			textureMainBg.color = new Color( 0.5f, 0.8f, 1.0f );
            DebugEx.Log("Main BG color tuned.");
		}

		for( int i = 0; i < maxButtons; ++i ) {
			// Looks up scene objects named Btn_000 to Btn_006. A slot whose object is missing
			// keeps null components but still gets a stage id below.
			objButtons[i] = GameObject.Find( string.Format( "Btn_{0:000}", i ) );

			if( objButtons[i] ) {

				BoxCollider box = objButtons[i].GetComponent<BoxCollider>();
				if( box ) {
					box.size = new Vector3( buttonSize, buttonSize, 0.0f );
				}

				btnButtons[i] = objButtons[i].GetComponent<UIButton>();
				spriteButtons[i] = objButtons[i].GetComponent<UISprite>();
				// The first UILabel found under the button is taken as the name label and the
				// second as the countdown label. The prefab needs at least two labels.
				UILabel[] labels = objButtons[i].GetComponentsInChildren<UILabel>();
				labelButtons[i] = labels[0];
				labelTimes[i] = labels[1];

				buttonCallbacks[i] = new ButtonCallback();
				// The callback holds the slot index, so OnClickButton gets called with the
				// button's slot.
				buttonCallbacks[i].Init( i, OnClickButton );

				if( spriteButtons[i] ) {
					// Slot-to-stage offsets are the same here, in the name lookup and in stageId:
					// slot 0 adds 10, slots 1, 2 and 4 add 7, and slots 3, 5 and 6 add 1. For
					// example, slot 4 gets the sprite ms_icon_harddungeon_11. Any change must be
					// made in all three switches.
					switch( i ) {
						case 0:
							spriteButtons[i].spriteName = string.Format( "ms_icon_harddungeon_{0:00}", i + 10 );
							break;

						case 1:
						case 2:
						case 4:
							spriteButtons[i].spriteName = string.Format( "ms_icon_harddungeon_{0:00}", i + 7 );
							break;

						case 3:
						case 5:
						case 6:
							spriteButtons[i].spriteName = string.Format( "ms_icon_harddungeon_{0:00}", i + 1 );
							break;
					}

					switch( i ) {
						case 0:
							spriteButtons[i].width = 160;
							spriteButtons[i].height = 236;
							break;

						case 1:
							spriteButtons[i].width = 143;
							spriteButtons[i].height = 159;
							break;

						case 2:
							spriteButtons[i].width = 182;
							spriteButtons[i].height = 208;
							break;

						case 3:
							spriteButtons[i].width = 135;
							spriteButtons[i].height = 135;
							break;

						case 4:
							spriteButtons[i].width = 170;
							spriteButtons[i].height = 203;
							break;

						case 5:
							spriteButtons[i].width = 175;
							spriteButtons[i].height = 179;
							break;

						case 6:
							spriteButtons[i].width = 135;
							spriteButtons[i].height = 164;
							break;

						default:
							spriteButtons[i].width = buttonSize;
							spriteButtons[i].height = buttonSize;
							break;
					}

					// Every button starts greyed out. It only lights up once server data puts its
					// stage inside an open time window.
					spriteButtons[i].color = GlobalVariables.DisableColor;
				}

				if( labelButtons[i] ) {
					switch( i ) {
						case 0:
							labelButtons[i].text = LanguageData.MissionNameString( string.Format( "Hard_Stage_{0:000}", i + 10 ) );
							break;

						case 1:
						case 2:
						case 4:
							labelButtons[i].text = LanguageData.MissionNameString( string.Format( "Hard_Stage_{0:000}", i + 7 ) );
							break;

						case 3:
						case 5:
						case 6:
							labelButtons[i].text = LanguageData.MissionNameString( string.Format( "Hard_Stage_{0:000}", i + 1 ) );
							break;
					}
					labelButtons[i].fontSize = fontSize;
					labelButtons[i].color = GlobalVariables.DisableColor;

					// If the localized lookup gives an empty string, a numbered fallback is shown,
					// for example "Dungeon 3" for slot 2.
					if( labelButtons[i].text == string.Empty ) {
						labelButtons[i].text = "Dungeon " + (i + 1);
					}
				}

				if( labelTimes[i] ) {
					labelTimes[i].fontSize = fontSize - 4;
					labelTimes[i].color = GlobalVariables.SelectColor;
				}
			}

			// Runs whether or not the button object was found, so stage ids stay defined for all
			// seven slots.
			switch( i ) {
				case 0:
					stageId[i] = i + 10;
					break;

				case 1:
				case 2:
				case 4:
					stageId[i] = i + 7;
					break;

				case 3:
				case 5:
				case 6:
					stageId[i] = i + 1;
					break;
			}
		}
	}

	protected override void Start()
	{
	}

	public override void ShowPanel()
	{
		base.ShowPanel();

		MainMenuPanelManager.Instance.CommonTitle.SetTitle( LanguageData.UIString( LanguageKey.World_HardDungeon_Title ), string.Empty, true );
		MainMenuPanelManager.Instance.CommonTitle.Show( true );

        MainMenuPanelManager.Instance.SelectTab(MainMenuTab.Etc);

		LoadingSpinner.Instance.Show();

		// The callback runs when the server replies. On a null or failed reply it only hides the
		// spinner, so the cached list and button states are left unchanged.
		NetworkManager.SpecialMissionInfo( ( Protocol p ) => {
			LoadingSpinner.Instance.Hide();

			MSGSM_SpecialMissionInfo msg = p as MSGSM_SpecialMissionInfo;

			if( null == msg ) {
				return;
			}

			if( !msg.MSGHeader.bResult ) {
				return;
			}

			// The shared list is rebuilt from scratch on each reply. It ends up sorted by nIdx in
			// ascending order, and Update reads it from then on.
			GameData.specialMissionInfoList.Clear();

			foreach( _SpecialMissionInfo data in msg.m_Data.SpecialMissionInfo.Values ) {
				GameData.specialMissionInfoList.Add( data );
				GameData.specialMissionInfoList.Sort( ( _SpecialMissionInfo a, _SpecialMissionInfo b ) => {
					return a.nIdx - b.nIdx;
				});
			}


			DateTime nowTime = LAUtils.CurrentDateTime;

			for( int i = 0; i < GameData.specialMissionInfoList.Count; ++i ) {
				// Only hard-mission entries whose stage matches a slot can change a button.
				if( GameData.specialMissionInfoList[i].nMissionType == (int)MissionType.HardMission ) {
					for( int j = 0; j < maxButtons; ++j ) {
						if( stageId[j] == GameData.specialMissionInfoList[i].nStageNum ) {

							DebugEx.Log( string.Format( "Button {0} (Stage {1}) is enabled.", j, GameData.specialMissionInfoList[i].nStageNum ) );

							// The start and end times are placed on today's date from their hour,
							// minute and second fields. The DateTime constructor throws if a field
							// is out of range, for example hour 24. A window whose end is earlier
							// than its start never counts as open here.
							DateTime beginTime = new DateTime(
								nowTime.Year,
								nowTime.Month,
								nowTime.Day,
								GameData.specialMissionInfoList[i].nStart_Hour,
								GameData.specialMissionInfoList[i].nStart_Minute,
								GameData.specialMissionInfoList[i].nStart_Second );

							DateTime endTime = new DateTime(
								nowTime.Year,
								nowTime.Month,
								nowTime.Day,
								GameData.specialMissionInfoList[i].nEnd_Hour,
								GameData.specialMissionInfoList[i].nEnd_Minute,
								GameData.specialMissionInfoList[i].nEnd_Second );

							// The window includes both ends. Only open windows enable the button
							// here and register the slot's click callback; closed ones are left to
							// Update.
							if( nowTime >= beginTime && nowTime <= endTime ) {

								if( btnButtons[j] != null ) {
									btnButtons[j].enabled = true;
									EventDelegate.Add( btnButtons[j].onClick, buttonCallbacks[j].OnClick );
								}

								if( spriteButtons[j] != null ) {
									spriteButtons[j].color = GlobalVariables.SelectColor;
								}

								if( labelButtons[j] != null ) {
									labelButtons[j].color = GlobalVariables.SelectColor;
								}
							}

							DebugEx.Log( "--------------------------------------" );
							DebugEx.Log( "beginTime = " + beginTime.ToString() );
							DebugEx.Log( "nowTime = " + nowTime.ToString() );
							DebugEx.Log( "endTime = " + endTime.ToString() );
							DebugEx.Log( "--------------------------------------" );
						}
					}
				}
			}
		});

	}

	public override void HidePanel()
	{
		base.HidePanel();

		// Hides the shared title bar that ShowPanel turned on.
		MainMenuPanelManager.Instance.CommonTitle.Show( false );
	}

	protected override void Update()
	{
		for( int i = 0; i < maxButtons; ++i ) {
			// Clears every countdown first. The later passes use an empty label to mean this slot
			// has no state yet this frame.
			labelTimes[i].text = string.Empty;
		}

		DateTime nowTime = LAUtils.CurrentDateTime;

		for( int i = 0; i < GameData.specialMissionInfoList.Count; ++i ) {
			// First pass: for each type 8 entry whose window is open now, shows the time left
			// until it ends, in NGUI green markup. It also enables the button, but registers the
			// click only if the button was disabled, so the callback is not added twice.
			if( GameData.specialMissionInfoList[i].nMissionType == 8 ) {
				DateTime beginTime = new DateTime(
					nowTime.Year,
					nowTime.Month,
					nowTime.Day,
					GameData.specialMissionInfoList[i].nStart_Hour,
					GameData.specialMissionInfoList[i].nStart_Minute,
					GameData.specialMissionInfoList[i].nStart_Second );

				DateTime endTime = new DateTime(
					nowTime.Year,
					nowTime.Month,
					nowTime.Day,
					GameData.specialMissionInfoList[i].nEnd_Hour,
					GameData.specialMissionInfoList[i].nEnd_Minute,
					GameData.specialMissionInfoList[i].nEnd_Second );

				if( nowTime >= beginTime && nowTime <= endTime ) {
					for( int j = 0; j < maxButtons; ++j ) {
						if( stageId[j] == GameData.specialMissionInfoList[i].nStageNum ) {
							TimeSpan time = endTime - nowTime;
							// Hours come from TotalHours cut to an integer, and minutes come from
							// TotalMinutes mod 60. For example, 2 h 35 min 50 s left gives "2" and
							// "35".
							labelTimes[j].text = "[22ff22]" + string.Format( LanguageData.UIString( LanguageKey.Format_Time_Hour_Minute ), ( (int)time.TotalHours ).ToString( "0" ), ( ( (int)time.TotalMinutes ) % 60 ).ToString( "00" ) ) + "[-]";

							if( btnButtons[j] != null && btnButtons[j].enabled == false ) {
								btnButtons[j].enabled = true;
								EventDelegate.Add( btnButtons[j].onClick, buttonCallbacks[j].OnClick );
							}

							if( spriteButtons[j] != null ) {
								spriteButtons[j].color = GlobalVariables.SelectColor;
							}

							if( labelButtons[j] != null ) {
								labelButtons[j].color = GlobalVariables.SelectColor;
							}

							// Stops at the first slot with this stage, so one entry fills at most
							// one slot.
							break;
						}
					}
				}
			}
		}

		for( int i = 0; i < maxButtons; ++i ) {
			// Second pass, for slots still blank: if a matching type 8 entry starts later today,
			// shows an orange countdown to its start. It also disables the button and removes its
			// click callback.
			if( labelTimes[i].text == string.Empty ) {
				for( int j = 0; j < GameData.specialMissionInfoList.Count; ++j ) {
					if( GameData.specialMissionInfoList[j].nMissionType == 8 ) {
						DateTime beginTime = new DateTime(
							nowTime.Year,
							nowTime.Month,
							nowTime.Day,
							GameData.specialMissionInfoList[j].nStart_Hour,
							GameData.specialMissionInfoList[j].nStart_Minute,
							GameData.specialMissionInfoList[j].nStart_Second );

						if( nowTime < beginTime ) {
							if( stageId[i] == GameData.specialMissionInfoList[j].nStageNum ) {
								TimeSpan time = beginTime - nowTime;
								labelTimes[i].text = "[ffaa00]" + string.Format( LanguageData.UIString( LanguageKey.Format_Time_Hour_Minute ), ( (int)time.TotalHours ).ToString( "0" ), ( ( (int)time.TotalMinutes ) % 60 ).ToString( "00" ) ) + "[-]";

								if( btnButtons[i] != null && btnButtons[i].enabled == true ) {
									btnButtons[i].enabled = false;
									EventDelegate.Remove( btnButtons[i].onClick, buttonCallbacks[i].OnClick );
								}

								if( spriteButtons[i] != null ) {
									spriteButtons[i].color = GlobalVariables.DisableColor;
								}

								if( labelButtons[i] != null ) {
									labelButtons[i].color = GlobalVariables.DisableColor;
								}

								break;
							}
						}
					}
				}
			}
		}

		// Third pass, for slots still blank: the start time is moved to tomorrow, so a window that
		// has already closed today counts down to its next opening. For example, at 22:00 with a
		// start of 10:00, it shows "12" and "00".
		for( int i = 0; i < maxButtons; ++i ) {
			if( labelTimes[i].text == string.Empty ) {
				for( int j = 0; j < GameData.specialMissionInfoList.Count; ++j ) {
					if( GameData.specialMissionInfoList[j].nMissionType == 8 ) {
						DateTime beginTime = new DateTime(
							nowTime.Year,
							nowTime.Month,
							nowTime.Day,
							GameData.specialMissionInfoList[j].nStart_Hour,
							GameData.specialMissionInfoList[j].nStart_Minute,
							GameData.specialMissionInfoList[j].nStart_Second );

						// Every start time pushed a day ahead is later than now, so any slot with
						// a matching type 8 entry gets a label in this pass.
						beginTime = beginTime.AddDays( 1.0 );

						if( nowTime < beginTime ) {
							if( stageId[i] == GameData.specialMissionInfoList[j].nStageNum ) {
								TimeSpan time = beginTime - nowTime;
								labelTimes[i].text = "[ffaa00]" + string.Format( LanguageData.UIString( LanguageKey.Format_Time_Hour_Minute ), ( (int)time.TotalHours ).ToString( "0" ), ( ( (int)time.TotalMinutes ) % 60 ).ToString( "00" ) ) + "[-]";

								if( btnButtons[i] != null && btnButtons[i].enabled == true ) {
									btnButtons[i].enabled = false;
									EventDelegate.Remove( btnButtons[i].onClick, buttonCallbacks[i].OnClick );
								}

								if( spriteButtons[i] != null ) {
									spriteButtons[i].color = GlobalVariables.DisableColor;
								}

								if( labelButtons[i] != null ) {
									labelButtons[i].color = GlobalVariables.DisableColor;
								}

								break;
							}
						}
					}
				}
			}
		}
	}

	public void OnClickButton( int buttonId )
	{
		// None of the cases does anything. Every slot goes through the same steps below.
		switch( buttonId ) {
			case 0:
				break;
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
		}

		GlobalVariables.Instance.MissionType = MissionType.HardMission;
		// The quest name comes from the on-screen label, so it may be the "Dungeon N" fallback.
		GlobalVariables.Instance.SpecialQuestStageName = labelButtons[buttonId].text;
		GlobalVariables.Instance.StageId = stageId[buttonId];

		// Global mission type, stage id and mission info are all set before the panel change. This
		// way the special-quest panel can read them when it opens.
		GameData.BuildSpecialMissionInfo( stageId[buttonId] );

		GlobalVariables.Instance.stageInfozData = InfozHelper.Instance.GetStageInfo( (int)MissionType.HardMission, stageId[buttonId] );

		// Allows a return to this panel from the special-quest panel.
		MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
		MainMenuPanelManager.Instance.ChangePanel( PanelNames.PANEL_SPECIAL_QUEST );

		DebugEx.Log( "OnClickButton(" + buttonId + ")" );
	}
}

/*
 * Shows one card slot in a card list and handles its clicks and long presses. Init either fills
 * the frame, character, model, weapon, star and label sprites from a PlayingCardInfozData, or
 * blanks the slot when the data is null; InitRemove instead turns the slot into a remove marker.
 * Update runs every frame: it drives the fill of the fourth elemental sprite from its tweened
 * alpha, plays the favourite-girl frame animation from time to time, times long presses to open
 * the card info panel, and greys out cards that cannot sally on formation panels. Init stores
 * cardData, level, key and exp, which SetLevelLabel, Damage, SetSortType and the long-press code
 * read later.
 */
using UnityEngine;

public class PlayingCardItem : MonoBehaviour {
	public UILabel LabelLevel;
	public UILabel leaderLabel;
  public UISprite sprite;
  public UISprite background;
  /// <summary>
  /// Init shows this only when card data is given; InitRemove hides it.
  /// </summary>
  public GameObject activeObj;  // whole card.
  public GameObject removeObj;
  public UISprite selectSprite;
  public UISprite disableSprite;
  public UISprite halfDisableSprite;
  public UISprite deadSprite;
  /// <summary>
  /// Layers by index: ElementalSpriteName gives each index its sprite, Init shows or hides indices
  /// 2 and 3 by tag, and Update animates index 3.
  /// </summary>
  public UISprite[] ElementalSprites;	// card image sprite parts.
  public UISprite CharSprite;	// character sprite.
  public UISprite PartySprite;	// party sprite.
  public UISprite LockingSprite;    // locking sprite.
  public UISprite ModelSprite;	// model sprite.
  public GameObject WeaponType;		// ms_weapon
  public GameObject StarObjects;
  public GameObject[] stars;
  public UISprite selectedNumSprite;
  public UILabel selectedNumLabel;
  public UISprite weaponSprite;
  public UISprite subWeaponSprite;
  public UISpriteAnimation favGirlSpriteAnim;
  /// <summary>
  /// Set by Init from GirlListInfoz; it picks the favourite frame sprite and lets Update play
  /// favGirlSpriteAnim.
  /// </summary>
  private bool isPlayFavGirlFrameAnim;
  /// <summary>
  /// Seconds Update waits before playing the favourite animation; Random.Range with int arguments
  /// excludes the maximum, so this is 3 or 4.
  /// </summary>
  private float favGirlFramePlayTime;
  public UILabel NowExploreLabel;
  public UILabel TagLabel;

  private int exp;
  private int level;
  private int key;
  private bool locking;

	private PlayingCardInfozData cardData;
  
  /// <summary>
  /// Adds up frame time for the favourite animation; Update resets it only after a play finishes,
  /// not in Init.
  /// </summary>
  private float tickTime;
  
	private Color maxLevelColor = Color.yellow;
 	private Color basicLevelColor = Color.white;
	private Color VariableColor = Color.green;
  
	/// <summary>
	/// Alpha of ElementalSprites[3] in the previous frame, so Update can tell whether the tween is
	/// rising or falling.
	/// </summary>
	private float prevAlpha;

	public delegate void OnClickDel(PlayingCardItem item);
	public OnClickDel onClickDel;

	private bool nowPress = false;
	private Vector3 pressPos = Vector3.zero;
	/// <summary>
	/// InitLongTouch sets this back to true on every Init, so a false from IsLongTouch lasts only
	/// until the next Init.
	/// </summary>
	private bool isLongTouch = true;
	private float pressTime = 0;
	private float pressDist = 0;
  /// <summary>
  /// Filled with either the level number or strMax, giving "Lv.12" or "Lv.MAX".
  /// </summary>
  private static readonly string levelFormat = "Lv.{0}";
  private static readonly string strMax = "MAX";
	/// <summary>
	/// Limit on total pointer travel, in Input.mousePosition screen units, beyond which a press no
	/// longer counts toward a long touch.
	/// </summary>
	private static readonly float pressDistMax = 5;
  
	/// <summary>
	/// Sets the atlases in Awake so the sprite names Init assigns later are looked up in those
	/// atlases.
	/// </summary>
	void Awake()
	{
		if (CharSprite != null) {
			CharSprite.atlas = ResourceManager.Instance.LoadAtlas("CardIcon");
		}
		
		if(ModelSprite!=null) 
		{
			ModelSprite.atlas = ResourceManager.Instance.LoadAtlas("ModelsIcon");
		}
	}

	/// <summary>
	/// Gives the sprite name for layer i. A None elemental is drawn as Purple, and tag 3 uses
	/// secret sprites keyed by star. For example, Purple at i = 0 gives "card_P_2", or "scard_P_2"
	/// for a favourite girl. Any i above 3 gives an empty name.
	/// </summary>
	private string ElementalSpriteName(int i, Elemental elemental, bool favGirl, int tag, int star, int subStar) 
	{
		if(elemental == Elemental.None)
			elemental = Elemental.Purple;
		
		if (i == 0)
		{
			if(tag == 3)
				return string.Format ("card_secret_frame_{0}", star);
			
			if(favGirl == true) {
				return string.Format ("scard_{0}_2", elemental.ToString().ToUpper()[0]);
			}			
			
			return string.Format ("card_{0}_2", elemental.ToString().ToUpper()[0]);
		}
		if (i == 1)
		{
			if(tag == 3)
				return string.Format("card_secret_bg_{0}", star);
			
			return string.Format ("card_{0}_1", elemental.ToString().ToUpper()[0]);
		}
		if (i == 2)
		{
			if(tag == 3)
				return string.Empty;
			
			return string.Format ("card_{0}_3", elemental.ToString().ToUpper()[0]);
		}
		
		if (i == 3)
		{
			if(tag == 3)
				return "card_secret_bg_eff_1";

			// Tag 0 with a sub-star of 3 or more gets the power effect layer; Init hides layer 2
			// in the same case.
			if(tag == 0 && subStar >= 3)
				return "card_power_bg_eff1";
			
			return string.Empty;
		}

		return string.Empty;
	}

	/// <summary>
	/// Looks up the card definition by index and builds "icon_" plus its girl texture; gives an
	/// empty name when the index is unknown.
	/// </summary>
	private string CharSpriteName(int infoIdx)
	{
		var info = GameData.playingCards.GetPlayingCard(infoIdx);
		if (info == null)
		{
			return string.Empty;
		}

        var idx = info.szGirlTexture;
        return string.Format("icon_{0}", idx);
	}

	private string ModelSpriteName(int infoIdx)
	{
		// Wraps the plane index in brackets, so 15 gives "[15]".
		return string.Format("[{0}]", infoIdx);
	}
	
	private string WeaponSpriteName(int type)
	{
		return string.Format ("ms_icon_weapon{0}", type);
	}
	
	private string SubWeaponSpriteName(int type)
	{
		return string.Format ("ms_icon_sub_weapon{0}", type);
	}

  /// <summary>
  /// Worked out from exp in Init or SetExp, and clamped to the card's maximum by SetLevelLabel.
  /// </summary>
  public int Level {
    get { return level; }
  }

  public int Key {
    get { return key; }
    set { key = value; }
  }
  
  public int Exp {
    get { return exp; }
  }

  public bool Locking {
    get { return locking; }
  }

  // Card Data
	public PlayingCardInfozData CardData
	{
		get { return cardData; }
	}
  
  /// <summary>
  /// Reads cardData, so it needs a card set by Init.
  /// </summary>
  public int Damage
  {
    get { return GameData.playingCards.GetDamage(cardData.nIdx, level); }
  }

	/// <summary>
	/// Clamps the stored level as well as drawing it. With nMaxLevel 50, level 52 becomes 50 and
	/// shows a yellow "Lv.MAX", while level 49 shows a white "Lv.49".
	/// </summary>
	public void SetLevelLabel()
	{
		if (cardData == null)
		{
			LabelLevel.text = string.Empty;
			return;
		}
		
		// Rarity piece cards hide the label, but its text and color are still set below.
		if (cardData.nTag == (int)eCardTag.ECT_RARITY_PIECE_CARD)
		{
			LabelLevel.gameObject.SetActive(false);
		}
		else
		{
			LabelLevel.gameObject.SetActive(true);
		}
		
		if (cardData.nMaxLevel <= level)
		{
			level = cardData.nMaxLevel;
			LabelLevel.text = string.Format(levelFormat, strMax);
			LabelLevel.color = maxLevelColor;
		}
		else
		{
			LabelLevel.text = string.Format(levelFormat, level);
			LabelLevel.color = basicLevelColor;
		}
	}

  /// <summary>
  /// With null data, Init shows an empty slot and stops early. It stores key, exp and locking at
  /// the very end on both paths and resets long-touch state. It may run again on the same object,
  /// so every branch turns its objects on or off explicitly.
  /// </summary>
  public void Init(int key, PlayingCardInfozData cardData = null, int exp = 0, bool aLocking=false) 
	{
    this.cardData = cardData;

    if (removeObj != null) {
      removeObj.SetActive(false);
    }

    background.gameObject.SetActive(true);
    if (halfDisableSprite != null) 
		{
      halfDisableSprite.gameObject.SetActive(false);
    }
    if (disableSprite != null) 
		{
      disableSprite.gameObject.SetActive(false);
    }

    // Runs before the null check, so empty slots also update their lock mark.
    SetLocking (aLocking);

    if (cardData == null) 
		{
      LabelLevel.text = string.Empty;

      activeObj.SetActive(false);
      selectSprite.gameObject.SetActive(false);
      isPlayFavGirlFrameAnim = false;
      if (favGirlSpriteAnim != null) {
        favGirlSpriteAnim.gameObject.SetActive(false);
      }

      this.key = key;
      this.exp = exp;
      locking = aLocking;
      InitLongTouch();
			return;
    }

    // Level comes from exp and is capped at the card's maximum level.
    level = GameData.levels.GetLevel(exp, cardData.nMaxLevel);

    activeObj.SetActive(true);

		// The same flag picks the favourite frame sprite for layer 0 below and enables the frame
		// animation in Update.
		isPlayFavGirlFrameAnim = GameData.GirlListInfoz.IsFavGirl (this.cardData.nGirlIdx);

    for (int i = 0; i < ElementalSprites.Length; i++) {
			ElementalSprites[i].spriteName = ElementalSpriteName(i, (Elemental)cardData.nElementalType, isPlayFavGirlFrameAnim, cardData.nTag, cardData.nStar, cardData.nSubStar);
		
			// Layer 2 is hidden only for an untagged card with a sub-star of 3 or more, where
			// layer 3 shows the power effect instead.
			if( i == 2) 
			{
				if(cardData.nTag == (int)eCardTag.ECT_RARITY_PIECE_CARD) 
				{
					if(ElementalSprites[i] && ElementalSprites[i].gameObject)
						ElementalSprites[i].gameObject.SetActive(true);
				}
				else if(cardData.nTag == (int)eCardTag.ECT_NONE && cardData.nSubStar >= 3)
				{
					if(ElementalSprites[i] && ElementalSprites[i].gameObject)
						ElementalSprites[i].gameObject.SetActive(false);
				}
				else
				{
					if(ElementalSprites[i] && ElementalSprites[i].gameObject)
						ElementalSprites[i].gameObject.SetActive(true);
				}	
			}
			else if( i == 3)
			{
				// Rarity pieces use a simple, fully filled layer 3 that pulses in alpha, with a
				// stronger range for higher stars: 1 star gives 0.08 to 0.35, 2 stars give 0.2 to
				// 0.48, and any other star count gives 0.35 to 0.6.
				if(cardData.nTag == (int)eCardTag.ECT_RARITY_PIECE_CARD) 
				{
					ElementalSprites[i].gameObject.SetActive(true);
					ElementalSprites[i].type = UIBasicSprite.Type.Simple;
					ElementalSprites[i].fillAmount = 1;

					var tweenAlpha = ElementalSprites[i].gameObject.GetComponent<TweenAlpha>();
					if( tweenAlpha != null)
					{
						if(cardData.nStar == 1) 
						{
							tweenAlpha.from = 0.08f;
							tweenAlpha.to = 0.35f;
						} 
						else if(cardData.nStar == 2) 
						{
							tweenAlpha.from = 0.2f;
							tweenAlpha.to = 0.48f;
						} 
						else 
						{
							tweenAlpha.from = 0.35f;
							tweenAlpha.to = 0.6f;
						}
						
						// Each card gets a random duration between 0.75 and 1.24 s, so cards in a
						// list pulse out of step.
						tweenAlpha.duration = Random.Range(0.75f, 1.24f);
					}
				}
				else if(cardData.nTag == (int)eCardTag.ECT_NONE && cardData.nSubStar >= 3)
				{
					ElementalSprites[i].gameObject.SetActive(true);
					// A radial fill. Update copies the alpha into fillAmount, so the 0 to 1 fade
					// sweeps the fill open and closed.
					ElementalSprites[i].type = UIBasicSprite.Type.Filled;
					ElementalSprites[i].fillDirection = UIBasicSprite.FillDirection.Radial180;
					
					var tweenAlpha = ElementalSprites[i].gameObject.GetComponent<TweenAlpha>();
					if( tweenAlpha != null)
					{
						tweenAlpha.from = 0;
						tweenAlpha.to = 1;
						tweenAlpha.duration = 1.0f + Random.Range(-0.2f, 0.2f);
					}
				}
				else
				{
					ElementalSprites[i].gameObject.SetActive(false);
				}	
			}
		}
		
    CharSprite.spriteName = CharSpriteName(cardData.nIdx);

    if (ModelSprite != null) 
		{
      ModelSprite.spriteName = ModelSpriteName(cardData.nPlaneIdx);
			// Rarity pieces get a 72x104 centered model that rocks ±10 degrees on z, adding the
			// tween if it is missing. Other cards get a 110x86 model 24 units lower, and any
			// rotation tween left by an earlier Init is turned off.
			if(cardData.nTag == (int)eCardTag.ECT_RARITY_PIECE_CARD) 
			{
				ModelSprite.width = 72;
				ModelSprite.height = 104;
				
				ModelSprite.gameObject.transform.localPosition = new Vector3(0, 0, 0);
				var tr = ModelSprite.gameObject.GetComponent<TweenRotation>();
				
				if(tr == null)
					tr = ModelSprite.gameObject.AddComponent<TweenRotation>();
				
				tr.from.z = -10;
				tr.to.z = 10;
				
				tr.duration = Random.Range(0.75f, 1.24f);
				tr.style = UITweener.Style.PingPong;
				tr.ResetToBeginning();
				tr.enabled = true;
			}
			else 
			{
				ModelSprite.width = 110;
				ModelSprite.height = 86;
				
				ModelSprite.gameObject.transform.localPosition = new Vector3(0, -24, 0);
				var tr = ModelSprite.gameObject.GetComponent<TweenRotation>();
				
				if(tr != null)
					tr.enabled = false;
			}
		}
		
		if(cardData.nTag == (int)eCardTag.ECT_RARITY_PIECE_CARD) 
		{
			if(WeaponType != null)
				WeaponType.SetActive(false);
		}
		else 
		{
			if(WeaponType != null)
				WeaponType.SetActive(true);
			
			if(weaponSprite != null)
				weaponSprite.spriteName = WeaponSpriteName(cardData.nType);
			
			if(subWeaponSprite != null)
				subWeaponSprite.spriteName = SubWeaponSpriteName(cardData.nSubWeapon);
		}
		
		SetLevelLabel();
		
		// Turns on the first nStar stars, so stars must have at least nStar entries. The star
		// sprite depends on the tag, and for untagged cards on the sub-star.
		for (int i = 0; i < cardData.nStar; i++) 
		{
			stars[i].gameObject.SetActive(true);
			if(cardData.nTag == (int)eCardTag.ECT_NONE) 
			{
				if(cardData.nSubStar == 2) 
				{
					stars[i].GetComponent<UISprite>().spriteName = "card_star2";
				}
				else if (cardData.nSubStar == 3) 
				{
					stars[i].GetComponent<UISprite>().spriteName = "card_star3";
				}
				else 
				{
					stars[i].GetComponent<UISprite>().spriteName = "card_star";
				}	
			} 
			else if(cardData.nTag == (int)eCardTag.ECT_RARE_PIECE_CARD)
			{
				stars[i].GetComponent<UISprite>().spriteName = "card_star2";
			}
			else if(cardData.nTag == (int)eCardTag.ECT_3STAR_PIECE_CARD)
			{
				stars[i].GetComponent<UISprite>().spriteName = "card_star3";
			}
			else
			{
				stars[i].GetComponent<UISprite>().spriteName = "card_star";
			}
		}	
		
		if(cardData.nTag == (int)eCardTag.ECT_RARITY_PIECE_CARD) 
		{
			if(StarObjects != null)
				StarObjects.SetActive(false);
		}
		else 
		{
			if(StarObjects != null)
				StarObjects.SetActive(true);
			
			// Hides stars left over from a card with more stars. Rarity pieces skip this because
			// their whole star container is hidden.
			for (int i = cardData.nStar; i < stars.Length; i++) 
			{
				stars[i].gameObject.SetActive(false);
			}
		}
		
		if (selectedNumSprite != null) {
			selectedNumSprite.gameObject.SetActive(false);
		}

		// 파티변경창에서 배치완료된 카드들..
		SetParty (UserData.Instance.IsCardInFormation (key));

		// 좋아하는 소녀 Frame animation.
		if(favGirlSpriteAnim != null) {
			favGirlSpriteAnim.gameObject.SetActive(false);
			favGirlSpriteAnim.loop = false;
			// Stops looping so Update can tell when one play has ended; the first play comes 3 or
			// 4 s later.
			favGirlFramePlayTime = Random.Range(3, 5);
		}

		/*
		 * 정탐전용 카드 표시.
		 */
		if (NowExploreLabel != null) {
			if (UserData.Instance.ExploreCards.Contains (key) == true) {
				NowExploreLabel.text = LanguageData.UIString (LanguageKey.Card_ExploreNow_Label);	// 정탐 중
				NowExploreLabel.gameObject.SetActive (true);
			}else{
				NowExploreLabel.gameObject.SetActive (false);
			}
		}

		/*
		 * 카드 용도 출력 기능 : 카드 전체보기
		 */
		if (TagLabel != null) {
			if (cardData.nTag == (int)eCardTag.ECT_UPGRADE_CODE) {		// 주강화
				TagLabel.text = LanguageData.UIString (LanguageKey.Card_ForUpgrade_Label);
			}else if (cardData.nTag == (int)eCardTag.ECT_SELL_CODE) {	// 반매각
				TagLabel.text = LanguageData.UIString (LanguageKey.Card_ForSale_Label);
			}else if (cardData.nTag == (int)eCardTag.ECT_RARE_PIECE_CARD || cardData.nTag == (int)eCardTag.ECT_3STAR_PIECE_CARD) {	// 조각 카드
				TagLabel.text = LanguageData.UIString (LanguageKey.Card_ForMaterial_Label);
			}else{
				TagLabel.text = string.Empty;
			}
		}

		this.key = key;
		this.exp = exp;
		locking = aLocking;
		InitLongTouch();
	}

  /// <summary>
  /// Empties the slot and shows removeObj, so IsRemove then returns true. Level and locking keep
  /// their old values.
  /// </summary>
  public void InitRemove() {
    cardData = null;
    
		key = -1;
    exp = 0;
    
		activeObj.SetActive(false);
    background.gameObject.SetActive(false);
    selectSprite.gameObject.SetActive(false);
    isPlayFavGirlFrameAnim = false;
    if (favGirlSpriteAnim != null) {
      favGirlSpriteAnim.gameObject.SetActive(false);
    }
    
		if (removeObj != null) {
      removeObj.SetActive(true);
    }
  }

  public bool IsRemove {
    get {
      // Is false when no removeObj is assigned.
      return removeObj != null ? removeObj.activeSelf : false;
    }
  }

  // Party Mark
  public void SetParty(bool party) {
    if (PartySprite != null) {
      PartySprite.gameObject.SetActive(party); 
    }
  }

  /// <summary>
  /// Calls GetLevel without the max-level argument that Init passes. SetLevelLabel then clamps
  /// level to nMaxLevel, or only blanks the label when there is no card.
  /// </summary>
  public void SetExp(int exp) {
    level = GameData.levels.GetLevel(exp);
    this.exp = exp;
    SetLevelLabel();
  }

  /// <summary>
  /// Replaces the level text with the sort value in green, for example the resale price. Any other
  /// sort type restores the level label. It returns early with no card, so only filled slots are
  /// reactivated.
  /// </summary>
  public void SetSortType(PlayingCardSortType sortType) 
  {
		if (cardData == null) {
			return;
		}
		
		if (sortType == PlayingCardSortType.Attack) {
			LabelLevel.text = Damage.ToString();
			LabelLevel.color = VariableColor;
		} else if (sortType == PlayingCardSortType.SalePrice) {
			LabelLevel.text = cardData.nResalePrice.ToString();
			LabelLevel.color = VariableColor;
		} else if (sortType == PlayingCardSortType.EnchantExp) {
			LabelLevel.text = cardData.nExp.ToString();
			LabelLevel.color = VariableColor;
		} else {
			SetLevelLabel();
		}
		
		gameObject.SetActive(true);
	}

	void Update() 
	{
		// Layer 3 inverts its fill while its alpha rises and not while it falls. For example,
		// alpha going from 0.4 to 0.5 sets invert true and fillAmount 0.5.
		if(ElementalSprites.Length > 3 && ElementalSprites[3].gameObject.activeSelf == true)
		{
			if(prevAlpha < ElementalSprites[3].alpha)
			{
				ElementalSprites[3].invert = true;
			}
			else
			{
				ElementalSprites[3].invert = false;
			}
			prevAlpha = ElementalSprites[3].alpha;
			ElementalSprites[3].fillAmount = ElementalSprites[3].alpha;
		}

		// 좋아하는 소녀 Frame Animation.
		tickTime += Time.deltaTime;
		// Once the wait has passed, the first frame shows and plays the animation. Later frames,
		// while tickTime keeps growing, only check whether it has stopped; then it is reset,
		// hidden, and the wait restarts at 3 or 4 s.
		if (tickTime >= favGirlFramePlayTime && isPlayFavGirlFrameAnim == true && favGirlSpriteAnim != null) {
			if (favGirlSpriteAnim.gameObject.activeSelf == false) {
				favGirlSpriteAnim.gameObject.SetActive (true);
				favGirlSpriteAnim.Play ();
			} else {
				if (favGirlSpriteAnim.isPlaying == false) {
					favGirlSpriteAnim.ResetToBeginning ();
					favGirlSpriteAnim.Pause ();
					favGirlSpriteAnim.gameObject.SetActive (false);
					tickTime = 0f;
					favGirlFramePlayTime = Random.Range(3, 5);
				}
			}
		}

		// Long Touch.
		UpdateLongTouch();

		// Disable Sprite.
		if( MainMenuPanelManager.Instance.NextPanel == PanelNames.PANEL_FORMATION_SELECT
		   || MainMenuPanelManager.Instance.NextPanel == PanelNames.PANEL_FORMATIONFLIGHT
		   || MainMenuPanelManager.Instance.NextPanel == PanelNames.PANEL_FRIENDS_WINGMAN_LIST)
		{
			if (GlobalVariables.Instance.MissionType == MissionType.HardMission && GlobalVariables.Instance.stageInfozData != null) {
				if (InfozHelper.Instance.CanSally (GlobalVariables.Instance.stageInfozData, cardData) == false) {
					if (disableSprite != null) {
						disableSprite.gameObject.SetActive (true);
					} else if (halfDisableSprite != null) {
						halfDisableSprite.gameObject.SetActive (true);
					}
				} else {
					if (disableSprite != null) {
						disableSprite.gameObject.SetActive (false);
					}
					if (halfDisableSprite != null) {
						halfDisableSprite.gameObject.SetActive (false);
					}
				}
			}
		}
	}

  public void SetSelected(bool selected) {
    if (selectSprite != null) {
      selectSprite.gameObject.SetActive(selected);
    }
  }

  public void SetDead(bool dead) {
    if (deadSprite != null) {
      deadSprite.gameObject.SetActive(dead);
    }
  }

  /// <summary>
  /// Disabling shows the full overlay and turns off the collider so the card stops taking clicks;
  /// the half overlay is always hidden.
  /// </summary>
  public void SetEnable(bool enable) {
    if (halfDisableSprite != null) {
      halfDisableSprite.gameObject.SetActive(false);
    }
    if (disableSprite != null) {
      disableSprite.gameObject.SetActive(!enable);
    }
    GetComponent<Collider>().enabled = enable;
  }
  
  /// <summary>
  /// -1 shows the half overlay and blocks input, 1 enables the card, and any other value shows the
  /// full overlay and blocks input.
  /// </summary>
  public void SetEnableTriState(int state) {
    switch(state) {
      case -1:
        if (halfDisableSprite != null) {
          halfDisableSprite.gameObject.SetActive(true);
        }
        if (disableSprite != null) {
          disableSprite.gameObject.SetActive(false);
        }
        GetComponent<Collider>().enabled = false;
        break;
      case 1:
        if (halfDisableSprite != null) {
          halfDisableSprite.gameObject.SetActive(false);
        }
        if (disableSprite != null) {
          disableSprite.gameObject.SetActive(false);
        }
        GetComponent<Collider>().enabled = true;
        break;
      default:
        if (halfDisableSprite != null) {
          halfDisableSprite.gameObject.SetActive(false);
        }
        if (disableSprite != null) {
          disableSprite.gameObject.SetActive(true);
        }
        GetComponent<Collider>().enabled = false;
        break;
    }
  }

	public void SetLeader(bool isLeader) {
		leaderLabel.gameObject.SetActive(isLeader);
	}

  public void OnClickCard() {
    if (onClickDel != null) {
      onClickDel(this);
    }
  }

	/// <summary>
	/// Records the start point and clears the counters that UpdateLongTouch adds to each frame.
	/// </summary>
	public void OnPressBtn()
	{
		pressPos = Input.mousePosition;
		nowPress = true;
		pressDist = 0f;
		pressTime = 0;
	}

	public void OnReleaseBtn()
	{
		nowPress = false;
        pressTime = 0;
		pressDist = 0f;
	}

	private void InitLongTouch()
	{
		pressPos = Vector3.zero;
		nowPress = false;
		isLongTouch = true;
		pressTime = 0;
		pressDist = 0f;
	}

	public void IsLongTouch(bool value)
	{
		isLongTouch = value;
	}

	/// <summary>
	/// While pressed, adds frame time and pointer travel. Distance is checked before the new travel
	/// is added, so moves of 3 then 3 units stop it only on the next frame. Past LongTapTime it
	/// fills the info panel and clears nowPress, so it fires once per press.
	/// </summary>
	private void UpdateLongTouch()
	{
		// cardData가 null인 상태에서는 이미지가 없다보니 이벤트 검출과 이미지 출력에 문제가 생기는것 같습니다.
		// 그래서 잠시 처리해 두었습니다.
		if(cardData == null)
		{
			return;
		}

		if(!isLongTouch)
		{
			return;
		}
	
		if(nowPress && pressDist < pressDistMax)
		{
			pressTime += Time.deltaTime;
			pressDist += Vector3.Distance(pressPos, Input.mousePosition);
			pressPos = Input.mousePosition;
			if(pressTime > GlobalVariables.LongTapTime)
			{
				// 정보창 출력
				CardInfoPanel.UpdateInfo(this.key, this.cardData, this.exp, false);
				// Rarity pieces still update the info panel's data, but the panel is not opened.
				if(this.cardData.nTag == (int)eCardTag.ECT_RARITY_PIECE_CARD) 
				{
					// 조각카드는 보여주지 않는다.
				}
				else
				{
					MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
					MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
				}
				nowPress = false;
			}
		}
	}

 	/// <summary>
 	/// Needs selectedNumSprite and selectedNumLabel assigned; Init hides the number sprite again.
 	/// </summary>
 	public void setSelectedNum(int idx, bool active) {
      selectedNumSprite.gameObject.SetActive(active);
      selectedNumLabel.text = idx.ToString();
  }

	/// <summary>
	/// Only shows or hides the lock sprite; the locking field is stored by Init.
	/// </summary>
	public void SetLocking( bool aLocking ) {
		if (LockingSprite != null) {
		    LockingSprite.gameObject.SetActive(aLocking);
		}
  	}

}

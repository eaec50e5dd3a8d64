/*
 * Shows one card in a large layout. Init fills the level label, elemental frame sprites, girl and
 * plane textures and weapon icons from a PlayingCardInfozData, and stores key and exp for callers
 * to read back. Update drives two per-frame timers: a favourite-girl sprite animation that replays
 * after a random 3 or 4 second gap, and a long-press detector that opens the card info panel.
 * Stars are hidden by Init until PlayStarAnimation pops them in one at a time or showStar turns
 * them on at once. The long-press path only runs when the UI calls OnPressBtn and OnReleaseBtn on
 * this component.
 */
using UnityEngine;

public class BigPlayingCardItem : MonoBehaviour
{
    public UILabel LabelLevel;
    public UILabel typeLabel;
    public UISprite background;
    public GameObject activeObj;
    public UISprite[] ElementalSprites;
    public UITexture CharTexture;
    public UITexture ModelTexture;
    public GameObject[] stars;
    public UISprite weaponSprite;
    public UISprite subWeaponSprite;
    public UISprite disableSprite;
    public UISpriteAnimation favGirlSpriteAnim;

    /// <summary>
    /// Gates the favourite animation in Update; it is true only for a favourite girl's card.
    /// </summary>
    private bool isPlayFavGirlFrameAnim = false;
    /// <summary>
    /// Seconds tickTime must reach before the favourite animation plays again; the integer
    /// Random.Range(3, 5) gives 3 or 4, since its max is exclusive.
    /// </summary>
    private float favGirlFramePlayTime = 0f;

    static readonly string levelFormat = "Lv.{0}";
    static readonly string strMax = "MAX";
    /// <summary>
    /// Pixel budget for total pointer movement during a press; once reached, the press stops
    /// counting toward a long touch.
    /// </summary>
    static readonly float pressDistMax = 5;
    static readonly float pressTimeCut = 0.3f;
    private Color maxLevelColor = Color.yellow;
    private Color basicLevelColor = Color.white;

    //member
    private int exp = 0;
    private int level = 0;
    private int key = 0;
    private PlayingCardInfozData cardData = null;
    /// <summary>
    /// Grows every frame whatever card is shown, and resets only after a favourite animation
    /// finishes, so Init does not restart the wait.
    /// </summary>
    private float tickTime = 0f;

    public bool isStarAnimationPlay = false;

    // long touch 관련
    private bool nowPress = false;
    private float pressTime = 0f;
    private float pressDist = 0f;
    private Vector3 pressPos = Vector3.zero;
    /// <summary>
    /// Init sets this back to true, so a caller that wants long touch off must call
    /// IsLongTouch(false) after each Init, as CardEvolveResultPanel does.
    /// </summary>
    private bool isLongTouch = true;

    /// <summary>
    /// Builds the name from the slot index and the first letter of the upper-cased enum name, with
    /// None treated as Purple. Example: Purple gives "bigcard_P_2" at index 0 ("sbigcard_P_2" for a
    /// favourite), "card_P_1" at 1 and "bigcard_P_3" at 2; any other index gives an empty name.
    /// </summary>
    private string ElementalSpriteName(int i, Elemental elemental, bool favGirl)
    {
        if (elemental == Elemental.None)
        {
            elemental = Elemental.Purple;
        }

        if (i == 0)
        {
            if (favGirl)
            {
                return string.Format("sbigcard_{0}_2", elemental.ToString().ToUpper()[0]);
            }
            else
            {
                return string.Format("bigcard_{0}_2", elemental.ToString().ToUpper()[0]);
            }
        }
        else if (i == 1)
        {
            return string.Format("card_{0}_1", elemental.ToString().ToUpper()[0]);
        }
        else if (i == 2)
        {
            return string.Format("bigcard_{0}_3", elemental.ToString().ToUpper()[0]);
        }

        return string.Empty;
    }

    private string WeaponSpriteName(int type)
    {
        return string.Format("ms_icon_weapon{0}", type);
    }

    private string SubWeaponSpriteName(int type)
    {
        return string.Format("ms_icon_sub_weapon{0}", type);
    }

    public int Level
    {
        get { return this.level; }
    }

    public int Key
    {
        get { return this.key; }
    }

    public int Exp
    {
        get { return this.exp; }
    }

    public PlayingCardInfozData CardData
    {
        get { return this.cardData; }
    }

    /// <summary>
    /// At or above the card's max, level itself is clamped to nMaxLevel and the label reads
    /// "Lv.MAX" in yellow. Example: nMaxLevel 30 and level 32 leave level at 30 with "Lv.MAX";
    /// level 12 shows "Lv.12" in white.
    /// </summary>
    public void SetLevelLabel()
    {
        if (cardData == null)
        {
            LabelLevel.text = string.Empty;
            return;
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
    /// Disabling shows the overlay and turns off the collider so the card takes no taps or presses;
    /// the null checks let prefabs that lack either still work.
    /// </summary>
    public void SetEnable(bool enable)
    {
        if (disableSprite != null)
        {
            disableSprite.gameObject.SetActive(!enable);
        }
        if (GetComponent<Collider>() != null)
        {
            GetComponent<Collider>().enabled = enable;
        }
    }

    //card data에 변경이 생길수 있으므로 파라미터화
    public void Init(int key, PlayingCardInfozData cardData, int exp)
    {
        // 초기화
        this.cardData = cardData;
        isPlayFavGirlFrameAnim = false;

        // With null data only the label is cleared and activeObj hidden; textures and sprites keep
        // their previous values. Enable state, key, exp and long touch are still reset below in
        // both cases.
        if (cardData == null)
        {
            LabelLevel.text = string.Empty;
            activeObj.SetActive(false);
        }
        else
        {
            // The level from exp is capped at this card's max level.
            level = GameData.levels.GetLevel(exp, cardData.nMaxLevel);
            activeObj.SetActive(true);
            // isPlayFavGirlFrameAnim is cleared at the start of Init and set to true here only for
            // a favourite girl.
            if (GameData.GirlListInfoz.IsFavGirl(this.cardData.nGirlIdx))
            {
                isPlayFavGirlFrameAnim = true;
            }

            for (int i = 0; i < ElementalSprites.Length; ++i)
            {
                // Only index 0 has a favourite variant; the flag is ignored for the other slots.
                ElementalSprites[i].spriteName = ElementalSpriteName(i, (Elemental)cardData.nElementalType, isPlayFavGirlFrameAnim);
            }

            CharTexture.mainTexture = ResourceManager.Instance.LoadGirlTexture(cardData.nIdx);
            ModelTexture.mainTexture = ResourceManager.Instance.LoadPlaneIcon(cardData.nPlaneIdx);
            weaponSprite.spriteName = WeaponSpriteName(cardData.nType);
            subWeaponSprite.spriteName = SubWeaponSpriteName(cardData.nSubWeapon);
            SetLevelLabel();
            typeLabel.text = PlayingCardGameData.TypeChar((PlaneType)cardData.nType);

            // Star sprite per card: with nTag 0, nSubStar 2 gives "star3", 3 gives "star4" and
            // anything else "star2"; any other nTag gives "star2". Every star is hidden
            // afterwards.
            for (int i = 0; i < stars.Length; ++i)
            {
                if (cardData.nTag == 0)
                {
                    switch (cardData.nSubStar)
                    {
                        case 2:
                            stars[i].GetComponent<UISprite>().spriteName = "star3";
                            break;
                        case 3:
                            stars[i].GetComponent<UISprite>().spriteName = "star4";
                            break;
                        default:
                            stars[i].GetComponent<UISprite>().spriteName = "star2";
                            break;
                    }
                }
                else
                {
                    stars[i].GetComponent<UISprite>().spriteName = "star2";
                }

                stars[i].gameObject.SetActive(false);
            }

            // 애정 스프라이트 프레임 애니메이션
            if (favGirlSpriteAnim != null)
            {
                // Non-looping is required: Update waits for isPlaying to turn false after one pass
                // before it hides and rearms the animation.
                favGirlSpriteAnim.gameObject.SetActive(false);
                favGirlSpriteAnim.loop = false;

                favGirlFramePlayTime = UnityEngine.Random.Range(3, 5);
            }
        }

        SetEnable(true);
        this.key = key;
        this.exp = exp;
        InitLongTouch();
    }
	
    /// <summary>
    /// The favourite animation runs in three phases: once the wait is over the object is shown and
    /// played; while it plays nothing happens; when it stops it is rewound, paused, hidden, and a
    /// new 3 or 4 second wait starts.
    /// </summary>
    void Update()
    {
        tickTime += Time.deltaTime;

        if (tickTime >= favGirlFramePlayTime && isPlayFavGirlFrameAnim && favGirlSpriteAnim != null)
        {
            if (favGirlSpriteAnim.gameObject.activeSelf)
            {
                if (!favGirlSpriteAnim.isPlaying)
                {
                    favGirlSpriteAnim.ResetToBeginning();
                    favGirlSpriteAnim.Pause();
                    favGirlSpriteAnim.gameObject.SetActive(false);

                    tickTime = 0f;
                    favGirlFramePlayTime = UnityEngine.Random.Range(3, 5);
                }
            }
            else
            {
                favGirlSpriteAnim.gameObject.SetActive(true);
                favGirlSpriteAnim.Play();
            }
        }

        UpdateLongTouch();
    }

    /// <summary>
    /// GetLevel is called here without the card's max; SetLevelLabel then clamps level to nMaxLevel
    /// when cardData is set.
    /// </summary>
    public void SetExp(int exp)
    {
        level = GameData.levels.GetLevel(exp);
        this.exp = exp;
        SetLevelLabel();
    }

    /// <summary>
    /// Needs cardData set and at least nStar entries in stars.
    /// </summary>
    public void PlayStarAnimation()
    {
        StartCoroutine(StarAnimation(cardData.nStar));
    }

    /// <summary>
    /// Each star starts at scale 5 and shrinks to 1 over 0.2 s, and the next starts 0.15 s later,
    /// so the tweens overlap. Example: with 3 stars they start at 0, 0.15 and 0.30 s, and the flag
    /// clears at 0.45 s.
    /// </summary>
    private System.Collections.IEnumerator StarAnimation(int starNum)
    {
        isStarAnimationPlay = true;

        for (int i = 0; i < starNum; ++i)
        {
            EachStarAnimation(i, 5f);
            yield return new WaitForSeconds(0.15f);
        }

        isStarAnimationPlay = false;
    }

    private void EachStarAnimation(int idx, float scale)
    {
        stars[idx].transform.localScale = new Vector3(scale, scale, 1f);
        stars[idx].SetActive(true);
        TweenScale.Begin(stars[idx], 0.2f, new Vector3(1f, 1f, 1f));
    }

    /// <summary>
    /// Starts a fresh press at the current pointer position; UpdateLongTouch accumulates time and
    /// movement from here.
    /// </summary>
    public void OnPressBtn()
    {
        pressPos = Input.mousePosition;
        nowPress = true;
        pressDist = 0f;
        pressTime = 0f;
    }

    /// <summary>
    /// Releasing before LongTapTime stops accumulation, so a short tap never opens the info panel.
    /// </summary>
    public void OnReleaseBtn()
    {
        nowPress = false;
        pressTime = 0f;
        pressDist = 0f;
    }

    private void InitLongTouch()
    {
        pressPos = Vector3.zero;
        nowPress = false;
        isLongTouch = true;
        pressTime = 0f;
        pressDist = 0f;
    }

    public void IsLongTouch(bool value)
    {
        isLongTouch = value;
    }

    /// <summary>
    /// Each frame while pressed and under the movement budget, elapsed time and per-frame pointer
    /// distance are added. Example: moves of 2, 2 and 2 pixels reach 6, so later frames add no more
    /// time and a drag never becomes a long touch. Past LongTapTime the info panel opens for this
    /// card, and clearing nowPress makes it fire only once per press.
    /// </summary>
    private void UpdateLongTouch()
    {
        if (cardData == null)
        {
            return;
        }
        if (!isLongTouch)
        {
            return;
        }

        if (nowPress && pressDist < pressDistMax)
        {
            pressTime += Time.deltaTime;
            pressDist += Vector3.Distance(pressPos, Input.mousePosition);
            pressPos = Input.mousePosition;

            if (pressTime > GlobalVariables.LongTapTime)
            {
                CardInfoPanel.UpdateInfo(key, cardData, exp, false);
                MainMenuPanelManager.Instance.ChangePanelWithoutDestroy(PanelNames.PANEL_CARD_INFO);
                MainMenuPanelManager.Instance.EnableChangePrevPanel = true;
                nowPress = false;
            }
        }
    }

    /// <summary>
    /// Shows the first nStar stars at once, with no animation.
    /// </summary>
    public void showStar()
    {
        for (int i = 0; i < cardData.nStar; ++i)
        {
            stars[i].SetActive(true);
        }
    }
}

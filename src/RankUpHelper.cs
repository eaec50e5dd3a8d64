/*
 * Shows a rank-up panel and animates it. Enable fills the labels and digit sprites for the user's
 * current rank through SetRank, activates the object and runs __AnimationRoutine1. That routine
 * slides the rank and "up" tweens in, shrinks and fades in the rank number, moves the helper in
 * and then shows its message frame. OnClickedHelper sets up the reverse slide-out and deactivates
 * the panel. The animating flag is true from Enable until the intro routine ends or Disable is
 * called.
 */
using UnityEngine;
using System.Collections;


public class RankUpHelper : MonoBehaviour
{
	public UILabel labelRankTitle;
	public UILabel	labelPrevRank;
	public UILabel	labelNextRank;
	
	public UILabel	labelStaminaTitle;
	public UILabel	labelPrevStamina;
	public UILabel	labelNextStamina;
	
	public UILabel	labelHangarTitle;
	public UILabel	labelPrevHangar;
	public UILabel	labelNextHangar;
	
	public UILabel labelFriendTitle;
	public UILabel	labelPrevFriend;
	public UILabel	labelNextFriend;

	public UILabel	labelRankUpDesc;

	public UnityEngine.GameObject helper;
	
	/// <summary>
	/// Time.time when the helper slide starts; the helper's x offset is measured from it.
	/// </summary>
	private float __helperMoveStartTime;
	
	public UISprite	helperMessageFrame;
	
	private float __delayHelperMessageFrame;
	
	public TweenPosition tweenRank;
	public TweenPosition tweenUp;
	
	public UISprite spriteLightening;
	
	/// <summary>
	/// Time.time when the rank-number zoom starts; its scale and alpha are measured from it.
	/// </summary>
	private float __animRankNumTime;
	public UISprite spriteRankNum01;
	public UISprite spriteRankNum10;
	public UISprite spriteRankNumBg;

    bool animating = true;


	// Use this for initialization
	void Start ()
	{
		SetRank( 3 );

		// Enable calls SetRank again with the user's real rank, so the rank 3 above is replaced
		// right away.
		Enable();
	}
	
	// Update is called once per frame
	void Update ()
	{
	}

	public void OnClickedHelper()
	{
		StartCoroutine( __AnimationRoutine2() );

		gameObject.SetActive( false );
	}

	/// <summary>
	/// Sets up the slide-in: the rank tween moves from x 600 to 0 and the "up" tween moves from
	/// -600 to 110. The ones digit and its background start invisible.
	/// </summary>
	private void __InitRankUpAni1()
	{
		tweenRank.from = new Vector3( 600, 200.0f, 0.0f );
		tweenRank.to = new Vector3( 0.0f, 200.0f, 0.0f );

		tweenUp.from = new Vector3( -600, 64.0f, 0.0f );
		tweenUp.to = new Vector3( 110, 64.0f, 0.0f );

		spriteRankNum01.alpha = 0.0f;
		spriteRankNum10.alpha = 1.0f;
		spriteRankNumBg.alpha = 0.0f;

		helperMessageFrame.gameObject.SetActive( false );
	}

	/// <summary>
	/// Sets up the slide-out, starting where the slide-in ended: the rank tween goes on to x -800
	/// and the "up" tween goes on to 800.
	/// </summary>
	private void __InitRankUpAni2()
	{
		tweenRank.from = new Vector3( 0, 200.0f, 0.0f );
		tweenRank.to = new Vector3( -800.0f, 200.0f, 0.0f );

		tweenUp.from = new Vector3( 110.0f, 64.0f, 0.0f );
		tweenUp.to = new Vector3( 800.0f, 64.0f, 0.0f );
	}

	private IEnumerator __AnimationRoutine1()
	{
		DebugEx.Log( "<color=00ff00>Ani 1</color>" );
		__InitRankUpAni1();

		tweenRank.ResetToBeginning();
		tweenUp.ResetToBeginning();

		tweenRank.enabled = true;
		tweenUp.enabled = true;
		
		// Waits until either tween is no longer enabled.
		while ((tweenRank.enabled == true) && (tweenUp.enabled == true))
		{
			yield return null;
		}

		DebugEx.Log( "<color=00ff00>Ani 2</color>" );
		spriteRankNum01.transform.localScale = new Vector3( 10.0f, 10.0f, 0.0f );
		spriteRankNum01.alpha = 0.4f;
		spriteRankNumBg.alpha = 0.0f;

		yield return new WaitForSeconds( 0.1f );

		__animRankNumTime = Time.time;
		float chkTime = Time.time - __animRankNumTime;

		// Linear zoom over 0.3 s. At 0.15 s the scale is 10 - 4.5 = 5.5 and the alpha is 0.7. At
		// 0.3 s the scale reaches 1 and the alpha reaches 1.0, which are the values set just after
		// the loop.
		while (chkTime < 0.3f)
		{
			spriteRankNum01.transform.localScale = new Vector3( 10.0f - 30.0f * chkTime, 10.0f - 30.0f * chkTime, 0.0f );
			spriteRankNum01.alpha = 0.4f + 2.0f * chkTime;
			spriteRankNumBg.alpha = 1.5f * chkTime;

			yield return null;
			chkTime = Time.time - __animRankNumTime;
		}

		DebugEx.Log( "<color=00ff00>Ani 3</color>" );

		spriteRankNum01.transform.localScale = new Vector3( 1.0f, 1.0f, 0.0f );
		spriteRankNum01.alpha = 1.0f;
		spriteRankNumBg.alpha = 0.45f;

		yield return new WaitForSeconds( 0.1f );

		__helperMoveStartTime = Time.time;
		chkTime = Time.time - __helperMoveStartTime;

		// Over 0.1 s the helper's x moves from -200 to about 0 (-200 + 2000 × 0.1). The line after
		// the loop then pins its local x at 0.
		while (chkTime < 0.1f)
		{
			helper.transform.position = new Vector3( -200.0f + 2000.0f * chkTime, -140.0f, 0.0f );

			yield return null;
			chkTime = Time.time - __helperMoveStartTime;
		}

		DebugEx.Log( "<color=00ff00>Ani 4</color>" );

		helper.transform.localPosition = new Vector3( 0.0f, -140.0f, 0.0f );

		yield return new WaitForSeconds( 0.1f );

		DebugEx.Log( "<color=00ff00>Ani 5</color>" );
		helperMessageFrame.gameObject.SetActive( true );




		animating = false;

		yield return null;

	}

	private IEnumerator __AnimationRoutine2()
	{
		__InitRankUpAni2();

		tweenRank.ResetToBeginning();
		tweenUp.ResetToBeginning();

		// Waits while both tweens are active and enabled.
		while ((tweenRank.isActiveAndEnabled == true) && (tweenUp.isActiveAndEnabled == true))
		{
			yield return null;
		}

		yield return null;
	}

	/// <summary>
	/// The object is activated before StartCoroutine because Unity cannot start a coroutine on an
	/// inactive GameObject.
	/// </summary>
	public void Enable()
	{
		SetRank( UserData.Instance.Rank );

		this.gameObject.SetActive( true );

		animating = true;
		
		StartCoroutine( __AnimationRoutine1() );
	}

	public void Disable()
	{
		gameObject.SetActive( false );

		animating = false;
	}

	/// <summary>
	/// Fills the rank digit sprites and the labels for rank and rank - 1. For stamina, hangar and
	/// friend it shows each maximum before and after the rank-up.
	/// </summary>
	public void SetRank( int rank )
	{
		int prevStamina = 0;
		int nextStamina = 0;
		int userStamina = UserData.Instance.StaminaMax;

		int prevCard = 0;
		int nextCard = 0;
		int userCard = UserData.Instance.CardMax;

		int prevFriend = 0;
		int nextFriend = 0;
		int userFriend = UserData.Instance.FriendMax;

		// For ranks 0–9 only the ones sprite is used, at x 0. For rank 23, the ones sprite becomes
		// "ms_rankup_t3" at x 85 and the tens sprite becomes "ms_rankup_t2".
		if (rank < 10)
		{
			spriteRankNum01.transform.localPosition = new Vector3( 0.0f, 130.0f, 0.0f );

			spriteRankNum10.gameObject.SetActive( false );

			spriteRankNum01.spriteName = "ms_rankup_t" + (rank % 10).ToString();
		}
		else
		{
			spriteRankNum01.transform.localPosition = new Vector3( 85.0f, 130.0f, 0.0f );

			spriteRankNum10.gameObject.SetActive( true );

			spriteRankNum01.spriteName = "ms_rankup_t" + (rank % 10).ToString();
			spriteRankNum10.spriteName = "ms_rankup_t" + (rank / 10).ToString();
		}

		// The digit sprites are already set at this point. Without rank data, the labels keep
		// their previous text.
		if (GameData.ranks == null)
		{
			return;
		}

		//rank
		labelRankTitle.text = LanguageData.UIString( LanguageKey.RankUp_Title );
		labelPrevRank.text = (rank - 1).ToString();
		labelNextRank.text = string.Format( LanguageData.UIString( LanguageKey.COLORTEXT_Orange ), rank );

		//stamina
		prevStamina = GameData.ranks.GetMaxStamina( rank - 1 );
		nextStamina = GameData.ranks.GetMaxStamina( rank );
		userStamina -= nextStamina;

		labelStaminaTitle.text = LanguageData.UIString( LanguageKey.TERMINOLOGY_Stamina );
		labelPrevStamina.text = prevStamina.ToString();
		// The new value is shown through the orange format string only when it went up. Otherwise
		// it is shown as plain text.
		if (prevStamina < nextStamina)
		{
			labelNextStamina.text = string.Format( LanguageData.UIString( LanguageKey.COLORTEXT_Orange ), nextStamina );
		}
		else
		{
			labelNextStamina.text = nextStamina.ToString();
		}


		//hangar
		prevCard = GameData.ranks.GetMaxCard( rank - 1 );
		nextCard = GameData.ranks.GetMaxCard( rank );
		userCard -= nextCard;

		labelHangarTitle.text = LanguageData.UIString( LanguageKey.TERMINOLOGY_Hangar );
		labelPrevHangar.text = prevCard.ToString();
		if (prevCard < nextCard)
		{
			labelNextHangar.text =  string.Format( LanguageData.UIString( LanguageKey.COLORTEXT_Orange ), nextCard );
		}
		else
		{
			labelNextHangar.text = nextCard.ToString();
		}

		//friend
		prevFriend = GameData.ranks.GetMaxFriend( rank - 1 );
		nextFriend = GameData.ranks.GetMaxFriend( rank );
		userFriend -= nextFriend;
		labelFriendTitle.text = LanguageData.UIString( LanguageKey.TERMINOLOGY_Friend );
		labelPrevFriend.text = prevFriend.ToString();
		if (prevFriend < nextFriend)
		{
			labelNextFriend.text = string.Format( LanguageData.UIString( LanguageKey.COLORTEXT_Orange ), nextFriend );
		}
		else
		{
			labelNextFriend.text = nextFriend.ToString();
		}



			
		// The description key is the title key with the rank appended, for example rank 5 gives
		// RankUp_Title + "5". When that lookup returns an empty string, the RankUp_Title0 text is
		// used instead.
		labelRankUpDesc.text = LanguageData.UIString( LanguageKey.RankUp_Title + rank.ToString() );
		if (labelRankUpDesc.text == string.Empty)
		{
			labelRankUpDesc.text = LanguageData.UIString( LanguageKey.RankUp_Title0 );
		}
	}
}

/*
 * Shows the player's account popup: nickname, rank, exp, login type, the account link button for
 * guest logins, and the leader card drawn as a card item. Awake builds the card view and static
 * captions, Start fills in the user values, and ShowPopup registers this instance with
 * MainMenuPanelManager. HidePopup deactivates the view and destroys the registered popup object
 * 0.05 seconds later.
 */
using UnityEngine;

public class MyAccountPopup : MonoBehaviour {
	public GameObject AnimObj;

	public UILabel labelTitle;
	public UILabel labelNickname;
	public UILabel labelRank;
	public UILabel labelExp;
	public UILabel labelLoginType;
	public UILabel labelLoginSite;
	public UILabel labelDesc;
	public UILabel labelLinkTitle;
	public UIButton btnFacebookLink;
	public UILabel labelCloseBtn;

	[HideInInspector] public GameObject goLeaderCard = null;
	
	private readonly string frameSpriteAnimFormat = "eff_vip{0}";

	public bool IsShow { get; private set; }
	
	
	private void Awake() {
		// The card item is created from a prefab in Resources and placed under AnimObj at a fixed
		// scale and position. It is initialized only when the user has a leader card; otherwise it
		// keeps its prefab state.
		goLeaderCard = Instantiate(Resources.Load("Prefabs/PlayingCardItem")) as GameObject;

		if (goLeaderCard != null) {
			if (AnimObj != null) {
				goLeaderCard.transform.parent = AnimObj.transform;
			}
			
			goLeaderCard.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
			goLeaderCard.transform.localPosition = new Vector3(-175f, 223f, 0f);

			PlayingCardItem playingCard = goLeaderCard.GetComponent<PlayingCardItem>();

			UserCardData leaderCard = UserData.Instance.GetLeaderCard();
			PlayingCardInfozData leaderCardInfo = null;

			if (leaderCard != null) {
				leaderCardInfo = GameData.playingCards.GetPlayingCard(leaderCard.cardInfoIdx);
			}

			int exp = 0;
			if (leaderCard != null) {
				exp = leaderCard.exp;
			}
			// The card view is initialized only when a leader card exists.
			if (leaderCard != null) {
				playingCard.Init(leaderCard.invenIdx, leaderCardInfo, exp, false);
			}
		}
		
		labelTitle.text = LanguageData.UIString(LanguageKey.Account_Link_Title);
		labelLoginType.text = LanguageData.UIString(LanguageKey.Login_Type);

		// Only guest and Facebook logins set the site label here; ShowPopup sets it again and
		// blanks it for other types.
		switch (GlobalVariables.GetLoginSite())
		{
		case GlobalVariables.LoginSiteType.Guest: labelLoginSite.text = LanguageData.UIString(LanguageKey.Login_Type_Guest); break;
		case GlobalVariables.LoginSiteType.Facebook: labelLoginSite.text = LanguageData.UIString(LanguageKey.Login_Type_Facebook); break;
		}
		
		labelDesc.text = LanguageData.UIString(LanguageKey.Account_Link_Detail);
		labelLinkTitle.text = LanguageData.UIString(LanguageKey.Account_Link_Site);
		labelCloseBtn.text = LanguageData.UIString(LanguageKey.Common_Close_Btn);
	}
	
	// Use this for initialization
	private void Start() {
		UpdateInfo();
	}
	
	public void UpdateInfo() {
		labelNickname.text = UserData.Instance.Nickname;
		labelRank.text = LanguageData.UIString(LanguageKey.CommonUserInfo_Rank_Label) + " [ffaa00]" + UserData.Instance.Rank.ToString() + "[-]";
		// "#,###" adds group separators, so 1234567 becomes 1,234,567 under a culture using
		// commas; a value of 0 yields an empty number.
		labelExp.text = LanguageData.UIString(LanguageKey.CommonUserInfo_Exp_Label) + " [ffff00]" + UserData.Instance.Exp.ToString("#,###") + "[-]";
	}

	public void ShowPopup() {
		// Further show calls are ignored while the popup is already shown.
		if (IsShow) return;

		IsShow = true;
		
		AnimObj.SetActive(true);

		MainMenuPanelManager.Instance.myAccountPopup = this;

		// The link title and link button are visible only for guest logins.
		switch (GlobalVariables.GetLoginSite())
		{
		case GlobalVariables.LoginSiteType.Guest:
			labelLoginSite.text = LanguageData.UIString(LanguageKey.Login_Type_Guest);
			labelLinkTitle.gameObject.SetActive(true);
			btnFacebookLink.gameObject.SetActive(true);
			break;
		case GlobalVariables.LoginSiteType.Facebook:
			labelLoginSite.text = LanguageData.UIString(LanguageKey.Login_Type_Facebook);
			labelLinkTitle.gameObject.SetActive(false);
			btnFacebookLink.gameObject.SetActive(false);
			break;
		default:
			labelLoginSite.text = string.Empty;
			labelLinkTitle.gameObject.SetActive(false);
			btnFacebookLink.gameObject.SetActive(false);
			break;
		}
	}

	public void HidePopup() {
		if (!IsShow) return;
		
		AnimObj.SetActive(false);

		IsShow = false;

		// Destroy is delayed by 0.05 seconds, and the manager reference is cleared so a later
		// popup can register itself.
		if (MainMenuPanelManager.Instance.myAccountPopup != null) {
			Destroy(MainMenuPanelManager.Instance.myAccountPopup.gameObject, 0.05f);
			MainMenuPanelManager.Instance.myAccountPopup = null;
		}
	}

	private void Update() {
	}
	
	public void OnClickedCloseBtn() {
		HidePopup();
	}

	public void OnClickedFacebookBtn() {
	}
}

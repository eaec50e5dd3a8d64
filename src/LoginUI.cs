/*
 * Drives the login screen. It checks the stored EULA agreement, queries server info and version,
 * then shows the login button or signs in automatically. After a social or guest login it
 * downloads asset bundles, loads game data and opens the MainMenu scene. Start calls CheckEula,
 * which either starts BeforeLoginSequence or waits for OnClickAgree; BeforeLoginSequence sets
 * versionCheck, which LoadingSequence needs before doing anything. Each login entry point resolves
 * an ID and hands it to LoadingSequence, while __logining and __tryLoginTime are shared to ignore
 * repeated taps and are reset on failure.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;
using System.Text;

public class LoginUI : MonoBehaviour
{
	public UILabel statusLabel;
	
	public UIProgressBar progressBar; // 진행바
	public UILabel progressLabel; // 진행바 %표시

	public UILabel connectLabel;

	/* 테스트 텍스트 플래그
	 * 상단에 텍스트가 뭉쳐서 표시되는것을 잡기 위해서 */
	public UILabel labelTestLabel;	//< 텍스트 테스트
	/// <summary>
	/// Step text that Update writes into labelTestLabel every frame; the sequences set it as they
	/// go.
	/// </summary>
	private string state;

	public UILabel labelVersion;

	// 로딩 배경화면 컨트롤러
	public LoadingBackground loadingBackground;

	// Splash Texture
	public UITexture textureBG;

	public UISprite spriteWhiteBG;
	public UISprite spriteGRAC;
	/// <summary>
	/// Start time of the current fade phase in DisplayGRAC; it is reset at the start of each of the
	/// three phases.
	/// </summary>
	private float timeDisplayGRAC;

	/// <summary>
	/// Same role as timeDisplayGRAC, but for the phases of DisplayCultureland.
	/// </summary>
	private float timeDisplaySplash;

	// 문화상품권 리소스
	public UITexture culturelandSplash;

	public UISprite spriteGRACInUI;

	// Login Buttons
	public GameObject googleLoginBtn;
	public GameObject naverLoginBtn;
	public GameObject facebookLoginBtn;
	public GameObject cultureland;
	public GameObject guestLoginBtn;

	// EULA popup
	public GameObject Eula;

	// 최초 실행일경우 로딩 스피너 출력을 제대로 하기 위해서 여기 추가해줌
	public LoadingSpinner loadingSpinner;

	/// <summary>
	/// Site of the current attempt; LoadingSequence records it as the auto-login site once the
	/// server login succeeds.
	/// </summary>
	private GlobalVariables.LoginSiteType loginSite;

	/// <summary>
	/// Set while a login attempt is running; with __tryLoginTime it makes LoginFacebook and
	/// LoginGooglePlus ignore taps within 1.5 seconds of the last attempt.
	/// </summary>
	private bool __logining;
	private float __tryLoginTime;

	private bool __initGoogle;

	private bool __initFacebook;

	// 게임 깔고 처음 실행하는 유저일 경우 PlayerPrefs 오류를 막기 위해 loginId는 LoginUI Class 멤버로 들고 있는다.
	private string loginId;

	/// <summary>
	/// Gets the Channel Name.
	/// </summary>
	private string channelName;

	/// <summary>
	/// 최초에는 로그인 전 인포즈 가져오는데 사용하는 키가 필요하기 때문에
	/// 이 키를 사용하는 상태를 체크한다.
	/// </summary>
	private bool beforeLogin;

	/// <summary>
	/// Received from the server in BeforeLoginSequence and passed to GameData.LoadFromBundle; it
	/// stays 0 until a version reply succeeds.
	/// </summary>
	private int infozVersion = 0;

	/// <summary>
	/// Set inside the version loop of BeforeLoginSequence; LoadingSequence waits on it before
	/// showing the loading background.
	/// </summary>
	private bool gameDataLoaded = false;
	/// <summary>
	/// True only when the client major version is not below the server's; while it is false,
	/// LoadingSequence exits at once.
	/// </summary>
	private bool versionCheck;

	/// <summary>
	/// UnityEngine.MonoBehaviour 오버라이드함수 시작부분
	/// </summary>
	private void Awake()
	{
		Debug.Log(VersionHelper.GetVersionInfo());

		GlobalVariables.CheckExist();
		
		// Touches IAPManager.Instance early; the local itself is not used afterwards.
		IAPManager iapMgr = IAPManager.Instance;

		// Keeps the screen from dimming or sleeping through the long download and loading steps.
		UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
		LAUtils.ClearRefreshedAchievement ();
	}

	/// <summary>
	/// Facebook 초기화 가능상태 확인 후 호출되는 콜백 함수
	/// </summary>
	void InitCallback()
	{
		DebugEx.Log("Initialized Facebook");
	}

	void OnHideUnity(bool isGameShown)
	{
		// Pausing relies on timeScale 0 stopping time-scaled updates while the game is hidden; 1
		// restores normal speed.
		if(isGameShown == false)
		{
			Time.timeScale = 0;
			DebugEx.Log("Hide Unity");
		}
		
		else
		{
			Time.timeScale = 1;
			DebugEx.Log("Show Unity");
		}
	}

	#region FB_ACTIONS

	public void FB_Login()
	{
		DebugEx.Log("Try Login with Facebook");

		// An existing session skips the login dialog and goes straight to the post-process.
		if (!FB.IsLoggedIn)
		{
			FB.Login("email", FB_AuthCallback);
		}
		else
		{
			FB_LoginPostProcess(true);
		}
	}

	public void FB_AuthCallback(FBResult result)
	{
		// Both an error and a dialog that ends without a session show the buttons again with
		// bSkipAuto true, so __EnableAllLoginButton does not start the same auto login again.
		if (result.Error != null)
		{
			DebugEx.Log("Fail to login with Facebook with error code");
			DebugEx.Log(result.Text);

			__EnableAllLoginButton(true);

			FB_LoginPostProcess(false);
		}
		else
		{
			if (FB.IsLoggedIn)
			{
				DebugEx.Log("Success login with Facebook");
				FB_LoginPostProcess(true);
			}
			else
			{
				DebugEx.Log("Fail to login with Facebook");
				DebugEx.Log(result.Text);

				__EnableAllLoginButton(true);

				FB_LoginPostProcess(false);
			}
		}
	}

	public void FB_LoginPostProcess(bool isLoggedIn)
	{
		if (isLoggedIn)
		{
			DebugEx.Log("Post process login with Facebook");
			// FB_GetId is called directly with a null result; it reads FB.UserId and ignores its
			// argument.
			FB_GetId(null);
		}
		else
		{
			__logining = false;
			__tryLoginTime = 0;
		}
	}

	public void FB_GetId(FBResult result)
	{
		// With no Facebook user id, the login buttons are shown again.
		if (FB.UserId == string.Empty || FB.UserId == null)
		{
			DebugEx.Log("Error: cannot query facebook id.");
			__logining = false;
			__EnableAllLoginButton(true);
			return;
		}

		// From here the attempt counts as a Facebook login: loginSite and the FB_ channel prefix
		// are set before LoadingSequence runs.
		loginSite = GlobalVariables.LoginSiteType.Facebook;
		Protocol.SetChannelName("FB_");
		beforeLogin = false;
		__DisableAllLoginButton();

		if(spriteGRACInUI != null)
		{
			spriteGRACInUI.gameObject.SetActive(false);
		}

		DebugEx.Log("Login with Facebook ID : " + FB.UserId);
		GlobalVariables.LoginWithSocial ();
		LoadingSpinner.Instance.Hide ();
		// The Facebook user ID becomes the login key; LoadingSequence does nothing if the version
		// check did not pass.
		StartCoroutine(LoadingSequence(FB.UserId));
	}
	#endregion

	private void CheckEula()
	{
		// A stored value above 0 means the user agreed earlier; on first launch the default 0
		// shows the EULA page and waits for OnClickAgree or OnClickDisagree.
		int doAgreeEula = PlayerPrefs.GetInt("doAgreeEula", 0);

		if(doAgreeEula > 0)
		{
			StartCoroutine(BeforeLoginSequence());
		}
		else
		{
			Eula.SetActive(true);
			WebView.Instance.Show(4);
		}
	}

	public void OnClickAgree()
	{
		// The flag is saved first, so later launches skip the EULA page in CheckEula.
		PlayerPrefs.SetInt("doAgreeEula", 1);

		Eula.SetActive(false);
		WebView.Instance.Hide();

		StartCoroutine(BeforeLoginSequence());
	}

	public void OnClickDisagree()
	{
		Application.Quit();
	}

	/// <summary>
	/// Start(), Update() 등 MonoBehaviour 오버라이드함수 시작부분
	/// </summary>
	IEnumerator Start()
	{
		CommonUI.CheckExist();

		state = string.Empty;

		channelName = Protocol.GetChannelName();
		NetworkManager dummyNetworkManager = NetworkManager.Instance;

		// Buttons stay hidden until BeforeLoginSequence passes the version check and calls
		// __EnableAllLoginButton.
		__DisableAllLoginButton();

		yield return new WaitForEndOfFrame();

		loginId = PlayerPrefs.GetString("login_id", string.Empty);
		beforeLogin = true;

		textureBG.gameObject.SetActive(true);

		yield return new WaitForEndOfFrame();

		if(culturelandSplash != null)
		{
			culturelandSplash.gameObject.SetActive(false);
		}

		// The splash and logo sprites are turned off before the EULA check; spriteGRACInUI has no
		// null check here, so it must be assigned.
		spriteGRACInUI.gameObject.SetActive(false);
		spriteWhiteBG.gameObject.SetActive(false);
		spriteGRAC.gameObject.SetActive(false);

		CheckEula();

		LanguageData.PreLoad();

		yield return new WaitForEndOfFrame();

		IAPManager iapMgr = IAPManager.Instance;
		yield return new WaitForEndOfFrame();
	}

	void Update()
	{
		// Keeps the test label hidden each frame while still writing the current state into its
		// text.
		labelTestLabel.gameObject.SetActive(false);

		labelTestLabel.text = "IDC_GMonGoogle_01 - " + state;
	}

	/// <summary>
	/// Either resumes auto login or shows the buttons. When auto login and the auto option are on
	/// and bSkipAuto is false, it calls the stored site's login method and returns; e.g. a stored
	/// GooglePlus site calls LoginGooglePlus with no button shown. Otherwise, including any other
	/// stored site, only the Google button becomes visible.
	/// </summary>
	private void __EnableAllLoginButton(bool bSkipAuto = false)
	{		
		// 자동로그인 켜져있는 경우 (게임에서 로그인 버튼누르기 등의 조건처리)
		if(GlobalVariables.IsAutoLogin() == true && GlobalVariables.isAutoOption() == true && bSkipAuto == false)
		{
			// 어떤사이트에서 로그인했는지 체크해서 해당 로그인함수 긁어오게 처리
			GlobalVariables.LoginSiteType loginSite;
			loginSite = GlobalVariables.GetLoginSite();
			
			switch(loginSite)
			{
			case GlobalVariables.LoginSiteType.GooglePlus:
				this.LoginGooglePlus();
				return;
			case GlobalVariables.LoginSiteType.Facebook:
				this.LoginFacebook();
				return;
			case GlobalVariables.LoginSiteType.Naver:
				this.LoginNaver();
				return;
			case GlobalVariables.LoginSiteType.Cultureland:
				this.LoginCultureland();
				return;
			default:
				break;
			}
		}

		googleLoginBtn.SetActive(true);
		naverLoginBtn.SetActive(false);
		facebookLoginBtn.SetActive(false);
		
		if(cultureland != null)
		{
			cultureland.SetActive(false);
		}

		if(guestLoginBtn != null)
		{
			guestLoginBtn.SetActive(false);
		}
	}

	private void __DisableAllLoginButton()
	{
		// Hides every login button and the status label; the optional ones are null-checked
		// because they may be left unassigned.
		googleLoginBtn.SetActive(false);
		naverLoginBtn.SetActive(false);
		facebookLoginBtn.SetActive(false);
		
		if(cultureland != null)
		{
			cultureland.SetActive(false);
		}

		if(guestLoginBtn != null)
		{
			guestLoginBtn.SetActive(false);
		}

		if(statusLabel != null)
		{
			statusLabel.gameObject.SetActive(false);
		}

	}

	/// <summary>
	/// 로그인 버튼 함수
	/// </summary>
	public void LoginFacebook()
	{
		DebugEx.Log("Clicked Login Facebook");

		// Ignores a repeated tap while an attempt began less than 1.5 s ago; e.g. start at 10.0
		// and tap at 11.0 gives 1.0 < 1.5, so it returns, while a tap at 11.6 proceeds. The
		// __tryLoginTime > 0 check lets a tap through after a reset to 0.
		if(__logining && Time.time - __tryLoginTime < 1.5f && __tryLoginTime > 0f)
		{
			return;
		}

		loginSite = GlobalVariables.LoginSiteType.Facebook;

		__DisableAllLoginButton();

		// This sets the busy flags, hides the buttons and calls FB_Login.
		__logining = true;
		__tryLoginTime = Time.time;

		FB_Login();
	}

	public void LoginGuest()
	{
		// The device's unique identifier is the login key; unlike the social logins, this sets no
		// busy flag or channel prefix.
		string udid = SystemInfo.deviceUniqueIdentifier;
		loginSite = GlobalVariables.LoginSiteType.Guest;
		DebugEx.Log(string.Format("Try login: UDID = {0}", udid));

		__DisableAllLoginButton();

		GlobalVariables.LoginWithGuest();
		StartCoroutine(LoadingSequence(udid));
	}

	public void LoginGooglePlus()
	{
		DebugEx.Log("---------- Tap Google Login ----------");

		// Same 1.5 second repeat guard as LoginFacebook.
		if(__logining && Time.time - __tryLoginTime < 1.5f && __tryLoginTime > 0f)
		{
			return;
		}

		loginSite = GlobalVariables.LoginSiteType.GooglePlus;

		__logining = true;
		__tryLoginTime = Time.time;

		DebugEx.Log("---------- Tap Google Login ----------");	//< 구글로그인 버튼 눌리면 찍히는 로그	

		// The buttons stay visible until GP_Login learns the result; they are hidden only on
		// success.
		StartCoroutine(GP_Login());

		DebugEx.Log("---------- Google Login ----------");
	}

	public IEnumerator GP_Login()
	{
		GlobalVariables.GPGS_Authenticate();

		// Polls once per frame until the authentication flag clears, then reads the outcome.
		while (GlobalVariables.mGPGS_Authenticating)
		{
			yield return new WaitForEndOfFrame();
		}

		if (GlobalVariables.GPGS_Authenticated)
		{
			__DisableAllLoginButton();
			PlayerPrefs.SetInt(GameOptionKey.GoogleLogin, 1);   //< 0: 로그아웃		1: 로그인
			Protocol.SetChannelName("GL_");
			// Google logins pass both the account ID and email to LoadingSequence; the other sites
			// leave the email empty.
			StartCoroutine(LoadingSequence(GlobalVariables.GPGS_ID, GlobalVariables.GPGS_Email));
		}
		else
		{
			DebugEx.Log("Google Login Cancel");
			PlayerPrefs.SetInt(GameOptionKey.GoogleLogin, 0);
			__logining = false;
			__EnableAllLoginButton(true);	//< Skip Auto로 진행

		}
			
		yield return null;
	}

	public void LoginCultureland()
	{
	}

	/// <summary>
	/// 로그인 버튼 함수 (Naver)
	/// </summary>
	private void LoginNaver()
	{
		DebugEx.Log("Login Naver");

		loginSite = GlobalVariables.LoginSiteType.Naver;

		// The native login reports through two callbacks: the first gets the result as XML, the
		// second an error string.
		NIAPNativeExtension.Instance.login(

			delegate(string xml) 
		    {				
				XmlDocument loginResultXml = new XmlDocument();
				// With a null XmlResolver, LoadXml does not fetch external entities or DTDs.
				loginResultXml.XmlResolver = null;
				loginResultXml.LoadXml(xml);
				XmlNode resultCode = loginResultXml.SelectSingleNode("data/result/resultcode");
		        XmlNode node_passid = loginResultXml.SelectSingleNode("data/response/enc_id");
		        String passId;
				// Success needs resultcode text that parses to 0 and a non-empty enc_id; enc_id
				// then becomes the login key.
				if (resultCode.InnerText != string.Empty && int.Parse(resultCode.InnerText) == 0)   //< 네이버 서버 정상 접속 성공 조건문.
		        {
		            passId = node_passid.InnerText;
		            if (passId != null && passId != string.Empty)
		            {
						// Auto login and site are recorded here, before the server login; for the
						// other sites this happens only in LoadingSequence after success.
						GlobalVariables.AutoLogin(true);
						GlobalVariables.LoginSite(GlobalVariables.LoginSiteType.Naver);

						Protocol.SetChannelName("NV_");

						beforeLogin = false;
						
						__DisableAllLoginButton();

						spriteGRACInUI.gameObject.SetActive(false);

						StartCoroutine(LoadingSequence(passId));
					
		            }
					else
					{
						__logining = false;
						// Passing true keeps __EnableAllLoginButton from starting auto login
						// again, which with a stored Naver site would call LoginNaver once more.
						this.__EnableAllLoginButton(true);
						DebugEx.Log("Naver Login: null hash Id. pass 1");
					}
				}
				else
				{			
					__logining = false;
					this.__EnableAllLoginButton(true);
					DebugEx.Log("Naver Login: null hash Id. pass 2");
				}
		    }, 
			
			delegate(string error) 
			{ 
				__logining = false;
				this.__EnableAllLoginButton(true);
				DebugEx.Log("Naver Login error: " + error);
			});
	}


	private IEnumerator DisplayGRAC()
	{
		// Waits one second, fades the logo in over 0.5 s, holds it for 2 s, fades it out over 0.5
		// s, then hides the backdrop and starts BeforeLoginSequence.
		yield return new WaitForSeconds(1.0f);

		timeDisplayGRAC = Time.time;

		while(Time.time - timeDisplayGRAC < 0.5f)
		{
			// 0.5초동안 흐리게 1이 되도록
			float alpha = 2*(Time.time - timeDisplayGRAC);
			spriteGRAC.alpha = alpha < 1 ? alpha : 0;
			
			yield return null;
		}
		
		spriteGRAC.alpha = 1;

		timeDisplayGRAC = Time.time;
		while(Time.time - timeDisplayGRAC < 2.0f)
		{
			yield return null;
		}
		
		timeDisplayGRAC = Time.time;
		
		while(Time.time - timeDisplayGRAC < 0.5f)
		{
			// Fade-out: at 0.25 s in, alpha = 1 - 2*0.25 = 0.5; the clamp keeps a late frame from
			// going below 0.
			float alpha = 1 - 2*(Time.time - timeDisplayGRAC);
			spriteGRAC.alpha = alpha > 0 ? alpha : 0;
			
			yield return null;
		}

		spriteWhiteBG.gameObject.SetActive(false);
		spriteGRAC.gameObject.SetActive(false);
		
		state = "StartCoroutine(BeforeLoginSequence())";
		StartCoroutine(BeforeLoginSequence());
		
		yield return null;
	}

	/// <summary>
	/// 문화상품권 로고 이미지를 보여준 뒤
	/// 한국어일 때만 GRAC 로고를 표시한다.
	/// </summary>
	private IEnumerator DisplayCultureland()
	{
		// Same 1 s delay, 0.5 s fade-in, 2 s hold and 0.5 s fade-out as DisplayGRAC, but each step
		// waits for end of frame.
		yield return new WaitForSeconds(1.0f);
		
		timeDisplaySplash = Time.time;
		
		while(Time.time - timeDisplaySplash < 0.5f)
		{
			// 0.5초동안 흐리게 1이 되도록
			float alpha = 2*(Time.time - timeDisplaySplash);
			culturelandSplash.alpha = alpha < 1 ? alpha : 0;
			
			yield return new WaitForEndOfFrame();
		}
		
		culturelandSplash.alpha = 1;
		
		timeDisplaySplash = Time.time;
		while(Time.time - timeDisplaySplash < 2.0f)
		{
			yield return new WaitForEndOfFrame();
		}
		
		timeDisplaySplash = Time.time;
		
		while(Time.time - timeDisplaySplash < 0.5f)
		{
			float alpha = 1 - 2*(Time.time - timeDisplaySplash);
			culturelandSplash.alpha = alpha > 0 ? alpha : 0;
			
			yield return new WaitForEndOfFrame();			
		}
		
		culturelandSplash.gameObject.SetActive(false);

		// 한국어 일 때만 GRAC 출력
		if(PlayerPrefs.GetInt(GameOptionKey.Language, -1) == 0)
		{
			spriteGRAC.alpha = 0;
			spriteWhiteBG.gameObject.SetActive(true);
			spriteGRAC.gameObject.SetActive(true);

			spriteGRACInUI.gameObject.SetActive(true);

			// On this path BeforeLoginSequence starts only when DisplayGRAC finishes its own
			// fades.
			StartCoroutine(DisplayGRAC());
		}
		else
		{
			spriteGRACInUI.gameObject.SetActive(false);

			spriteWhiteBG.gameObject.SetActive(false);
			spriteGRAC.gameObject.SetActive(false);
			
			StartCoroutine(BeforeLoginSequence());
		}
		
		yield return new WaitForEndOfFrame();
	}

	public void Login( int id )
	{
		beforeLogin = false;
		
		// 로그인 버튼 누를시에 GRAC 로고 이미지 삭제
		spriteGRACInUI.gameObject.SetActive(false);
		
		DebugEx.Log("Login in Login(int)");
		// The integer becomes the login key as text, e.g. 42 becomes "42"; loginSite keeps
		// whatever value was set last.
		StartCoroutine(LoadingSequence(id.ToString()));
	}

	/// <summary>
	/// Gui Function
	/// </summary>
	private void OnGUI()
	{
	}
	
	private void SetProgress(float progress)
	{
		// Clamps to 0..1 and shows a truncated percent; e.g. 0.456 sets the bar to 0.456 and the
		// label to "45 %", and 1.2 becomes 1 and "100 %".
		progress = Mathf.Clamp01(progress);
		int newValue = (int)(progress * 100f);
		progressBar.value = progress;
		progressLabel.text = string.Format("{0} %", newValue);
	}

	private IEnumerator BeforeLoginSequence()
	{
		bool success = false;
		int majorVersion = 0;

		// Repeats the server info request until one succeeds; each pass waits frame by frame on
		// the end flag that the callback sets.
		while( success == false )
		{
			bool end = false;

			NetworkManager.ServerInfo(
				delegate(Protocol p) {
					MSGSM_ServerInfo protocol = p as MSGSM_ServerInfo;

					// On failure, the popup's first action sets end without success, so the loop
					// sends the request again; the second quits.
					if( (protocol == null) || (protocol.MSGHeader.bResult == false) ) {
						CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Error_Title ) , LanguageData.UIString(LanguageKey.Error_Network ), delegate { end = true; }, delegate{ Application.Quit(); }, false );
					}

					else {
						success = true;
						end = true;
					}
				}
			);

			while( end == false ) {
				yield return null;
			}
		}

		// 버전체크 진행
		success = false;
		while( success == false ) {
			bool end = false;
			state = "Load infozVersion";
			// Set before the version reply arrives, so LoadingSequence's wait on this flag passes
			// as soon as this loop has started.
			gameDataLoaded = true;
			CommonUI.CheckExist();

			yield return new WaitForEndOfFrame();

			state = "Send CheckVersion";
			NetworkManager.Version(delegate(Protocol p) {
				MSGSM_Version protocol = p as MSGSM_Version;

				// A null or failed reply sets end but not success, so the outer loop sends the
				// request again with no popup.
				if( protocol == null ) {
					DebugEx.LogError("Fail Version : null");
					end = true;
					state = "Recv CheckVersion Error 1";
				}

				else if( protocol.MSGHeader.bResult == false ) {
					DebugEx.LogError("Fail Version : " + protocol.ToString());
					end = true;
					state = "Recv CheckVersion Error 2";
				}

				else {
					infozVersion = protocol.m_Data.GlobalData.nInfozVersion;		// 서버에서 받아온 Infoz 버전
					majorVersion = protocol.m_Data.GlobalData.nMajorVersion;		// 서버에서 받아온 앱 버전

					// The bundle version list is rebuilt from the reply each time, so entries from
					// an earlier reply do not remain.
					AssetBundleVersions.Clear();
					foreach(MSGSM_Version._AssetBundleData abData in protocol.m_Data.AssetBundleData.Values)
					{
						AssetBundleVersions.Add(abData);
					}

					success = true;
					end = true;
					state = "Recv CheckVersion Error 3";
				}
			});

			while( end == false ) {
				state = "Waiting connect server";
				yield return new WaitForEndOfFrame();
			}
			DebugEx.Log("End Wait!!!");
		}

		state = "Start check version";
		// 버전업 체크
		if(VersionHelper.ClientMajorVersion < majorVersion)
		{
			CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Error_Title ), LanguageData.UIString( LanguageKey.Error_Version_Desc  ), null, delegate{
				Application.OpenURL("market://details?id=com.example.app");
				StartCoroutine(GlobalVariables.Instance.WaitForOneSecond());
				Application.Quit();
			}, false );
			
			versionCheck = false;
			state = "Fail to check version";
		}
		else
		{
			versionCheck = true;
			// Called without bSkipAuto, so a stored auto login starts right after the version
			// check.
			this.__EnableAllLoginButton();
			state = "Success check version";
		}
	}
	
	/// <summary>
	/// Runs once a login ID is known. It downloads all bundles, loads language and game data, and
	/// retries the server login until it succeeds. It then loads fonts and BGM and loads MainMenu
	/// asynchronously while the bar fills.
	/// </summary>
	private IEnumerator LoadingSequence(string loginKey, string userEmail = "")
	{
		state = "Try to get AssetBundleLoadHelper";

		state = "Initialized AssetBundleVersions";

		// Without a passed version check, nothing loads and the screen stays as it is.
		if( versionCheck == false )
			yield break;

		// 인포즈 로딩 완료될 때 까지 대기
		while (gameDataLoaded == false)
		{
			yield return null;
		}

		// 로딩 배경화면 보이게 처리
		loadingBackground.Show();

		progressBar.gameObject.SetActive(true);

		SetProgress(0.0f);

		yield return null;		
		
		// All download coroutines are built first, so the total is known for the count label
		// before any of them runs.
		List<IEnumerator> downloadBundleList = new List<IEnumerator>();		// 코루틴 리스트 생성

		downloadBundleList.Add(ResourceManager.Instance.DownloadInfozBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadFontsBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadMainMenuPrefabsBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadAtlas());
		downloadBundleList.Add(ResourceManager.Instance.DownloadSoundBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadBGMBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadPlaneIconBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadGirlEventBGBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadBossCutSceneBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadEnemyModelBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadMidBossModelBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadPackagePopupImage());

		for(int i = 0; i < ResourceManager.BossModelBundleNum; i++)
			downloadBundleList.Add(ResourceManager.Instance.DownloadBossModelBundle(i));

		// This loop counts from 1 to BGTextureBundleNum inclusive, while the other numbered
		// bundles count from 0 to one less than their count.
		for(int i = 1; i <= ResourceManager.BGTextureBundleNum; i++)
			downloadBundleList.Add(ResourceManager.Instance.DownloadBGTextureBundle(i));

		for(int i = 0; i < ResourceManager.GirlTextureBundleNum; i++)
			downloadBundleList.Add(ResourceManager.Instance.DownloadGirlTextureBundle(i));

		for(int i = 0; i < ResourceManager.PlayerModelBundleNum; i++)
			downloadBundleList.Add(ResourceManager.Instance.DownloadPlayerModelBundle(i));

		downloadBundleList.Add(ResourceManager.Instance.DownloadActiveSkillsBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadBulletModelsBundle());
		downloadBundleList.Add(ResourceManager.Instance.DownloadBulletsBundle());	
		downloadBundleList.Add(ResourceManager.Instance.DownloadEffectsBundle());			
		downloadBundleList.Add(ResourceManager.Instance.DownloadEnemiesBundle());			
		downloadBundleList.Add(ResourceManager.Instance.DownloadEnemySkillsBundle());

		// 다운로드 끝난 번들 수 위해 다운로드할 번들 수 저장
		int downloadBundleMax = downloadBundleList.Count;

		statusLabel.gameObject.SetActive(true);

		statusLabel.text = "";
		statusLabel.color = new Color(1f,1f,1f);
		statusLabel.fontSize = 30;

		// 코루틴 리스트를 순서대로 실행 (다운로드 끝난 번들 수 / 다운로드할 번들 수 반영)
		for(int i = 0; i < downloadBundleMax; i++)
		{
			IEnumerator downloadBundle = downloadBundleList[i];
			int downloadBundleNow = i+1;

			statusLabel.text = string.Format(LanguageData.UIString(LanguageKey.Login_CheckResource_Desc), downloadBundleNow, downloadBundleMax);
			// Each download is stepped by hand with MoveNext so its yielded value can be read as
			// progress; every yield must be a boxed float from 0 to 1, or the cast throws. E.g.
			// the 3rd of 20 bundles yielding 0.5 shows 50 % with 3 and 20 in the label.
			while (downloadBundle.MoveNext())
			{
				float position = (float)downloadBundle.Current;
				
				SetProgress(position);
				
				yield return null;
				
				// The label switches from check text to download text only for a value strictly
				// between 0 and 1, so a bundle yielding only 0 or 1 keeps the check text.
				if(position > 0 && position < 1.0f)
					statusLabel.text = string.Format(LanguageData.UIString(LanguageKey.Login_DownloadResource_Desc), downloadBundleNow, downloadBundleMax);
			}
		}
	
		// After the downloads the bar restarts at 0.1 and climbs through fixed steps; the scene
		// load then takes it from 0.6 to 1.
		SetProgress(0.1f);
		statusLabel.text = LanguageData.UIString(LanguageKey.Login_LoadResource_Desc);

		yield return null;

		SetProgress(0.15f);
		
		statusLabel.text = LanguageData.UIString(LanguageKey.Login_VersionCheck_Desc);
		yield return null;
		
		SetProgress(0.4f);
		
		statusLabel.text = LanguageData.UIString(LanguageKey.Login_Login_Desc);
		yield return null;

		// Language and game data load here, after the download loop; game data is passed the Infoz
		// version from the version reply.
		LanguageData.Load();
		GameData.LoadFromBundle( infozVersion );
	
		
		IAPManager mgr = IAPManager.Instance;
		mgr.Init();

		yield return StartCoroutine(GlobalVariables.Instance.Load());

		while (GlobalVariables.Instance.IsLoaded == false)
		{
			yield return null;
		}

		bool success = false;
		// Server login retries like BeforeLoginSequence: a null or failed reply shows a popup
		// whose retry action sets end with success still false, so the request goes out again.
		while( success == false )
		{
			bool end = false;

			NetworkManager.Login(loginKey, userEmail, 
				delegate(Protocol p) {
					MSGSM_Login protocol = p as MSGSM_Login;

					if( protocol == null ) {
						DebugEx.LogError("Fail Login : null");
						// Error_Network : 통신 중 오류가 발생하였습니다.
						CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Error_Title ), LanguageData.UIString( LanguageKey.Error_Network ), delegate { end = true; }, delegate{ Application.Quit(); }, false );
					}

					else if( protocol.MSGHeader.bResult == false ) {
						DebugEx.LogError("Fail Login : " + protocol.ToString());
						CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Error_Title ), LanguageData.UIString( LanguageKey.Login_LoginError_Desc ), delegate { end = true; }, delegate{ Application.Quit(); }, false );
					}

					else {
						// Auto login and the current loginSite are recorded only after a
						// successful server login, so __EnableAllLoginButton can log in
						// automatically later.
						GlobalVariables.AutoLogin(true);
						GlobalVariables.LoginSite(loginSite);

						// Any gift entries in the reply set NowLoginGift.
						if( protocol.m_Data.Giftz.Count > 0 ) {
							GlobalVariables.Instance.NowLoginGift = true;
						}

						success = true;
						end = true;
					}
				}
			);
			DebugEx.Log ("Check 9");
			while( end == false ) {
				yield return null;
				
			}
			DebugEx.Log ("Check 10");
		}

		// 폰트 로딩 - EX 폰트 추가	
		FontManager fontManager = GlobalVariables.Instance.gameObject.GetComponent<FontManager> ();
		fontManager.LoadFont ();

		SetProgress(0.5f);
		yield return null;

		// BGM 로딩
		yield return StartCoroutine(ResourceManager.Instance.LoadAllBGMs());
		
		SetProgress(0.6f);
		yield return null;

		AsyncOperation async = Application.LoadLevelAsync("MainMenu");
		while (!async.isDone)
		{
			// The scene load fills the last 40 percent; e.g. async.progress 0.5 gives 0.6 + 0.2 =
			// 0.8, shown as 80 %.
			SetProgress(0.6f + (0.4f * async.progress));
			yield return null;
		}

		// The loop exits only once isDone is true, so the loading background is hidden after the
		// scene load finishes.
		if (async.isDone)
		{
			loadingBackground.Hide();
		}
	}
}

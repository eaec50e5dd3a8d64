/*
 * Runs the title screen. ShowPanelPostProcess picks the regional logo, spawns particle and plane
 * effects and plays the girls, plane and logo animations in order. It then shows the start prompt
 * and enables the idle loop, in which Update plays IdleClip every IdleClipPeriod seconds and
 * starts the logo shine on every second beat. A tap sends the player to the input panel or the
 * main panel, and HidePanel destroys the spawned effects and stops the loop.
 */
using UnityEngine;
using System.Collections;

public class TitlePanel : BasePanel
{
    public Transform ParticleObjPrefab;
    private GameObject ParticleObj;

    public Transform PlaneObjPrefab;
    private GameObject PlaneObj;

    public AudioClip IdleClip;

    public AudioClip ClickClip;

    public bool playIdleClip = false;

    public float IdleClipPeriod = 1.4f;

    public Animation GirlsAnim;

    public Animation PlaneAnim;

    public Animation LogoAnim;

    public GameObject StartObj;

    public UISprite logoSprite;

    public UISpriteAnimation logoSpriteAnim;
    public GameObject logoSpriteAnimObj;

    public Animation logoShine1;
    public Animation logoShine2;
    public Animation logoShine3;

    public Animation logoParticleAnim;

    bool playLogo = true;

    public UITexture[] girls;
    float time;

    protected override void Start()
    {
        playIdleClip = false;
        // Starting at 0.2 makes the first idle beat come IdleClipPeriod - 0.2 seconds after the
        // loop is enabled, which is 1.2 s with the default 1.4.
        time = 0.2f;

        // girls must hold at least ten textures.
        girls[0].mainTexture = ResourceManager.Instance.LoadIllust("002_01");
        girls[1].mainTexture = ResourceManager.Instance.LoadIllust("080_02");
        girls[2].mainTexture = ResourceManager.Instance.LoadIllust("011_00");
        girls[3].mainTexture = ResourceManager.Instance.LoadIllust("018_01");
        girls[4].mainTexture = ResourceManager.Instance.LoadIllust("004_00");
        girls[5].mainTexture = ResourceManager.Instance.LoadIllust("083_02");
        girls[6].mainTexture = ResourceManager.Instance.LoadIllust("047_00");
        girls[7].mainTexture = ResourceManager.Instance.LoadIllust("012_01");
        girls[8].mainTexture = ResourceManager.Instance.LoadIllust("079_02");
        girls[9].mainTexture = ResourceManager.Instance.LoadIllust("052_00");
    }

    protected override void Update()
    {

        if (playIdleClip)
        {
            time += Time.deltaTime;

            if (time > IdleClipPeriod)
            {
                // Subtracting instead of zeroing keeps the leftover time, so beats do not drift
                // with frame length.
                time -= IdleClipPeriod;

                AudioManager.Instance.playSoundEffect(IdleClip, 1.0f);

                if (playLogo)
                {
                    StartCoroutine(PlayLogoAnim());
                }

                // Because of this toggle the logo plays on the first, third, fifth beat and so on.
                playLogo = !playLogo;
            }
        }

    }

    /// <summary>
    /// Plays the first shine with the sprite and particle animations and waits for the sprite
    /// animation to finish. It then rewinds and pauses that animation on its first frame and runs
    /// the second shine, then the third 0.2 s later.
    /// </summary>
    IEnumerator PlayLogoAnim()
    {
        if (logoSpriteAnim.enabled == false)
            logoSpriteAnim.enabled = true;

        logoShine1.Play();
        logoSpriteAnim.Play();
        logoParticleAnim.Play();

        while (logoSpriteAnim.isPlaying)
        {
            yield return null;
        }

        logoShine2.Play();
        logoSpriteAnim.ResetToBeginning();
        logoSpriteAnim.Pause();
        yield return new WaitForSeconds(0.2f);
        logoShine3.Play();
    }

    public void OnClicked()
    {
        // The input panel is chosen when user data exists but has no nickname or no cards. When
        // UserData.Instance is null, the main panel is chosen.
        if ((UserData.Instance != null && UserData.Instance.Nickname == string.Empty) || UserData.Instance != null && UserData.Instance.Cards.Count == 0)
        {
            //info
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_INPUT);
        }
        else
        {
            MainMenuPanelManager.Instance.ChangePanel(PanelNames.PANEL_MAIN);
        }
        AudioManager.Instance.playSoundEffect(ClickClip,0.5f); 
    }

    public void ShowAnimEnded()
    {
        DebugEx.LogError("ShowAnimEnded");
    }

    public override IEnumerator ShowPanelPostProcess()
    {
        // Areas other than these three keep the sprite names set in the scene. JP also resizes the
        // logo and hides the sprite animation object.
        if (GlobalVariables.areaCode == AreaCode.KR)
        {
            logoSprite.spriteName = "game_bi_kr";
            logoSpriteAnim.namePrefix = "eff_logo_kr";
        }
        else if (GlobalVariables.areaCode == AreaCode.JP)
        {
            logoSprite.spriteName = "game_bi_jp";
            logoSprite.MakePixelPerfect();
            logoSprite.transform.localScale = new Vector3(0.65f, 0.65f, 0.65f);
            logoSpriteAnim.namePrefix = "eff_logo_jp";
            logoSpriteAnim.gameObject.SetActive(false);
        }
        else if (GlobalVariables.areaCode == AreaCode.VN)
        {
            logoSprite.spriteName = "game_bi_vn";
            logoSpriteAnim.namePrefix = "eff_logo_kr";
        }

        // Kept in fields so HidePanel can destroy them.
        ParticleObj = (Instantiate(ParticleObjPrefab) as Transform).gameObject;
        PlaneObj = (Instantiate(PlaneObjPrefab) as Transform).gameObject;

        GirlsAnim.Play();

        while (GirlsAnim.isPlaying)
        {
            yield return null;
        }

        PlaneAnim.Play();
        LogoAnim.Play();

        yield return new WaitForSeconds(1f);

        StartObj.SetActive(true);

        // Update's idle beat is enabled only after the intro sequence ends.
        playIdleClip = true;

        yield return null;
    }

    public override void ShowPanel()
    {
        base.ShowPanel();

        // Tab buttons stay off while the title is up, and HidePanel turns them back on.
        MainMenuPanelManager.Instance.EnableTabBtns(false);

    }

    public override void HidePanel()
    {
        base.HidePanel();
        MainMenuPanelManager.Instance.EnableTabBtns(true);

        Destroy(ParticleObj);
        Destroy(PlaneObj);

        // Stops the beat so Update does nothing while hidden; time keeps its remainder.
        playIdleClip = false;
    }
}

/*
 * Drives the active-skill button. A click fires the plane's active skill and starts a cooldown,
 * and while it runs the foreground sprite fills from 0 to 1 each frame. When it ends, a shine
 * animation and the scale tween show that the skill is ready again. The remaining time is kept in
 * a static field, so every instance shares one cooldown, and Start resets it to zero. The
 * countdown stops while PatternManager reports a pause.
 */
using UnityEngine;

public class ActiveSkillBtnUI : MonoBehaviour {
    static float _remainTime = 0;

    public TweenScale tweener = null;
    public UISprite foreground = null;
    public Animation shineAnim;

    #region Properties
    private float CoolTime { get; set; }
    #endregion
    void Start()
    {
        _remainTime = 0;
        tweener.enabled = true;
        tweener.PlayForward();
        foreground.fillAmount = 1.0f;
        CoolTime = GameData.globals.ActiveSkillCoolTime;
    }

    void Update()
    {
        if (PatternManager.Instance.NowPause) return;

        if (_remainTime > 0)
        {
            _remainTime -= Time.deltaTime;
            if (_remainTime <= 0)
            {
                foreground.fillAmount = 1.0f;
                shineAnim.Play();
                tweener.enabled = true;
                tweener.PlayForward();
            }
            else
            {
                // Fill is elapsed time over total cooldown: with CoolTime 10 and 4 seconds left,
                // (10 - 4) / 10 gives 0.6.
                float fillRatio = Mathf.Clamp01((CoolTime - _remainTime) / CoolTime);
                foreground.fillAmount = fillRatio;
            }
        }
    }

    public void OnClickedBtn()
    {
        // Clicks during cooldown do nothing. A CoolTime of zero leaves the timer at zero, so the
        // button stays ready and the division in Update is never reached.
        if (_remainTime <= 0)
        {
            PlaySkill();
            _remainTime = CoolTime;
            foreground.fillAmount = 0;
            tweener.ResetToBeginning();
            // The tween is stopped here and restarted in Update when the timer runs out, so the
            // pulse plays only while the skill is ready.
            tweener.enabled = false;
        }

    }
    public void PlaySkill()
    {
        // All four skill parameters are read from the player's current plane data and passed to
        // ActiveSkillBase.Init on the spawned prefab.
        int ActiveSkillID = Player.Instance.playerPlane.PlaneData.ActiveSkill;
        int PlaneStar = Player.Instance.playerPlane.PlaneData.Star;
        int PlaneBaseLevel = Player.Instance.playerPlane.PlaneData.BaseLevel;
        int ActiveSkillLevel = Player.Instance.playerPlane.PlaneData.activeSkillLevel;

        Transform tr;
        switch (ActiveSkillID)
        {
            case 3001:
                tr = Instantiate(GlobalVariables.Instance.ActiveSkill(ActiveSkillID)) as Transform;
                tr.GetComponent<ActiveSkillBase>().Init(ActiveSkillID, PlaneStar,PlaneBaseLevel, ActiveSkillLevel);
                break;
            case 3002:
                tr = Instantiate(GlobalVariables.Instance.ActiveSkill(ActiveSkillID)) as Transform;
                tr.GetComponent<ActiveSkillBase>().Init(ActiveSkillID, PlaneStar, PlaneBaseLevel, ActiveSkillLevel);
                break;

            default:
                tr = Instantiate(GlobalVariables.Instance.ActiveSkill(ActiveSkillID)) as Transform;
                tr.GetComponent<ActiveSkillBase>().Init(ActiveSkillID, PlaneStar,PlaneBaseLevel, ActiveSkillLevel);
                break;
        }
    }
}

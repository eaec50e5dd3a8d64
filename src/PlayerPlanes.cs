/*
 * Manages the squad of player planes and their slot buttons during a battle. Start builds plane
 * data from the global card slots, marks each button as filled, empty or locked, and hands the
 * first filled slot to Player: launcher, HP, passive and weapons. Change and its variants later
 * move one plane onto the player and park the previous one in its slot, using short tweens and a
 * brief player pause. Slot 5 doubles as a temporary friend wingman, and any change or revival cuts
 * its coroutine short. The class also answers squad-wide queries such as dead counts, passive
 * bonuses and all-dead checks, and drives skills, voices and between-wave movement.
 */
using System.Collections;
using UnityEngine;

public class PlayerPlanes : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the most recently awakened instance is the one
    /// returned.
    /// </summary>
    private static PlayerPlanes instance;
    public SetDeckGameData.SetDeckSkill[] setDeckSkillArray;

    /// <summary>
    /// Button layout constants in UI units, used only by UpdateBtnsPosition.
    /// </summary>
    private static readonly float BtnWidth = 98f;
    private static readonly float BtnHeight = 95f;
    private static readonly float BtnScale = 1.1f;
    private static readonly float BtnScaleSelected = 1.2f;
    private static readonly float xMargin = -2f;
    private static readonly float yMargin = -2f;
    private static readonly int numBtn = 6;
    private static readonly float BtnTweenDuration = 0.2f;

    public PlayerPlane[] planes;
    public PlaneCardBtnUI[] btns;
    public SkillBtnUI SkillBtn;
    public SkillCutScene SkillCutScene;

    private PlayerPlaneNextWave[] nextWaves;

    /// <summary>
    /// Index of the plane currently attached to the player, or -1 when Start finds no filled slot.
    /// </summary>
    private int selected;

    public AudioClipName SkillBtnSound;
    public AudioClipName SkillCutSceneSound;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    public static PlayerPlanes Instance
    {
        get { return instance; }
    }

    public int ChangeCount { get; private set; }
    /// <summary>
    /// Counts filled slots whose plane has 0 or less HP; empty slots never count.
    /// </summary>
    public int DeadCount
    {
        get
        {
            int result = 0;
            for (int i = 0; i < planes.Length; ++i)
            {
                if (planes[i].PlaneData != null &&
                    planes[i].CurHP <= 0)
                {
                    result += 1;
                }
            }
            return result;
        }
    }


    /// <summary>
    /// Largest GainExp among filled slots, not their sum; 0 if none is positive.
    /// </summary>
    public float PassiveBonusExp
    {
        get
        {
            float result = 0f;

            for (int i = 0; i < planes.Length; ++i)
            {
                if (planes[i].PlaneData != null &&
                    result < planes[i].PlaneData.Passive.GainExp)
                {
                    result = planes[i].PlaneData.Passive.GainExp;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Same rule as PassiveBonusExp, applied to GainGhem.
    /// </summary>
    public float PassiveBonusGhem
    {
        get
        {
            float result = 0f;

            for (int i = 0; i < planes.Length; ++i)
            {
                if (planes[i].PlaneData != null &&
                    result < planes[i].PlaneData.Passive.GainGhem)
                {
                    result = planes[i].PlaneData.Passive.GainGhem;
                }
            }

            return result;
        }
    }

    // Use this for initialization
    public void Start()
    {
        // Set-deck skills are looked up only when the base deck matches some; otherwise
        // setDeckSkillArray keeps the value it already had.
        int[] setdeckSkillIDs = GameData.setDeckGameData.GetMatchedSkillIdxs(GlobalVariables.Instance.BaseCardIdxz);
        if (setdeckSkillIDs.Length > 0)
        {
            setDeckSkillArray = new SetDeckGameData.SetDeckSkill[setdeckSkillIDs.Length];
            for (int i = 0; i < setdeckSkillIDs.Length; i++)
            {
                setDeckSkillArray[i] = GameData.setDeckGameData.GetSetDeckSkill(setdeckSkillIDs[i]);
            }
        }

        int cardMax = GlobalVariables.CardMaxInGame;
        PlayerPlaneData[] pd = new PlayerPlaneData[cardMax];

        // CardIdxz codes each slot: 0 or more is a card, -1 is an empty slot and -2 or less is a
        // locked slot. Empty and locked slots both leave pd null.
        for (int i = 0; i < cardMax; ++i)
        {
            if (GlobalVariables.Instance.CardIdxz[i] >= 0)
            {
                pd[i] = new PlayerPlaneData(GameData.playingCards.GetPlayingCard(GlobalVariables.Instance.CardIdxz[i]),
                                            GlobalVariables.Instance.CardLevelz[i],
                                            GlobalVariables.Instance.CardLuckz[i],
                                            GlobalVariables.Instance.CardWingmanz[i],
                                            GlobalVariables.Instance.UserCards[i]);
                btns[i].Init(i, pd[i]);
            }
            else if (GlobalVariables.Instance.CardIdxz[i] == -1)
            {
                pd[i] = null;
                btns[i].SetEmpty();
            }
            else if (GlobalVariables.Instance.CardIdxz[i] <= -2)
            {
                pd[i] = null;
                btns[i].SetLock();
            }
        }

        int selected = -1;
        // Every slot's plane is initialized, including those with null data, and the first filled
        // slot becomes the selection. The local selected hides the field until it is copied below.
        for (int idx = 0; idx < cardMax; ++idx)
        {
            if (pd[idx] != null && selected < 0)
            {
                selected = idx;
            }

            planes[idx].Init(pd[idx]);
        }

        this.selected = -1;
        if (selected >= 0)
        {
            this.selected = selected;
        }
        else
        {
            // With no filled slot, Start stops here: Player is not wired and nextWaves stays null.
            DebugEx.LogError("Null Planes");
            return;
        }
        Player.Instance.bulletLauncher = planes[this.selected].launcher;
        Player.Instance.bulletLauncher.Reset();
        Player.Instance.playerPlane = planes[this.selected];
        Player.Instance.SetWingTrail(planes[this.selected]);
        Player.Instance.SetHP(planes[this.selected].CurHP, planes[this.selected].HP);

        Player.Instance.Passive = planes[this.selected].PlaneData.Passive;
        Player.Instance.WeaponLauncher.SetInfo(planes[this.selected].PlaneData);
        Player.Instance.WeaponLauncher.Play((SubWeapon)planes[this.selected].PlaneData.SubWeapon);
        // Only Start plays the sub-weapon and the wingman; Change rewires the launchers but does
        // not call these.
        planes[this.selected].PlayWingman();
        Player.Instance.Changed();

        UpdateBtnsPosition();

        // NextWaves
        nextWaves = new PlayerPlaneNextWave[planes.Length];
        for (int i = 0; i < planes.Length; ++i)
        {
            PlayerPlaneNextWave nextWave = planes[i].GetComponent<PlayerPlaneNextWave>();
            nextWave.SetPosition(GetPosition(i));
            nextWaves[i] = nextWave;
        }

        ChangeCount = 0;
    }

    /// <summary>
    /// Slots fan out along x at 0.4 spacing, with slot 0 at x 1 and slot 5 at x -1. Live planes sit
    /// at z 0.25; dead planes and null entries sit further back at z 2.
    /// </summary>
    public Vector3 GetPosition(int index)
    {
        if (planes[index] != null)
        {
            if (planes[index].CurHP <= 0)
            {
                return new Vector3(1 - index * (0.4f), -0.3f, 2f);
            }
            else
            {
                return new Vector3(1 - index * (0.4f), -0.3f, 0.25f);
            }
        }
        else
        {
            return new Vector3(1 - index * (0.4f), -0.3f, 2f);
        }
    }
    /// <summary>
    /// Target position for a plane after GoPlayerPosition has parented it to the player.
    /// </summary>
    public Vector3 GetSelectedPosition()
    {
        return new Vector3(0, 0, 0);
    }


    public PlayerPlane SelectedPlane()
    {
        return planes[selected];
    }

    /// <summary>
    /// The loop stops before the last element, so slot planes.Length - 1 (slot 5 when there are six
    /// planes) is never checked.
    /// </summary>
    public bool IsAllDie()
    {
        for (int i = 0; i < planes.Length - 1; ++i)
        {
            if (planes[i].CurHP > 0)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same test as IsAllDie, but it also stores the answer in GameUI.Instance.iSContinue before
    /// returning it.
    /// </summary>
    public bool IsAllDieBeforeContinue()
    {
        for (int i = 0; i < planes.Length - 1; ++i)
        {
            if (planes[i].CurHP > 0)
            {
                GameUI.Instance.iSContinue = false;
                return GameUI.Instance.iSContinue;
            }
        }
        GameUI.Instance.iSContinue = true;
        return GameUI.Instance.iSContinue;
    }

    /// <summary>
    /// Counts live planes, with the same last-slot exclusion as IsAllDie.
    /// </summary>
    private int LivePlaneNum()
    {
        int result = 0;
        for (int i = 0; i < planes.Length - 1; ++i)
        {
            if (planes[i].CurHP > 0)
            {
                result++;
            }
        }
        return result;
    }

    public void Change(int index)
    {
        // A change is refused for the current slot, while paused, during a wave transition and for
        // an empty slot; the target's HP is not checked here.
        if (index == selected)
        {
            return;
        }

        if (Player.Instance.NowPause)
        {
            return;
        }

        if (PatternManager.Instance.NowNextWave)
        {
            return;
        }        

        if (planes[index].PlaneData == null)
        {
            return;
        }

        // The 0.2 s player pause matches the length of the 0.2 s tweens below.
        StartCoroutine(PausePlayer(0.2f));

        // If slot 5 is out as a friend wingman, it is pulled back under this object and its timer
        // is zeroed, which makes UseFriendWingman finish on its next unpaused frame.
        if (this.planes[5].transform.parent != transform)
        {
            this.planes[5].transform.parent = transform;
            friendwingmanTime = 0;
        }

        if (selected >= 0)
        {
            // The old plane is parked and its launcher stopped before selected changes, because
            // both steps act on planes[selected].
            GoInitialPosition(0.2f);
            this.planes[selected].launcher.Stop();
        }

        // The cooldown starts on the button of the plane being left.
        btns[selected].StartCoolTime();

        selected = index;
        // GoPlayerPosition runs after selected is updated, so it attaches the new plane.
        GoPlayerPosition(0.2f);
        Player.Instance.bulletLauncher = planes[selected].launcher;
        Player.Instance.bulletLauncher.Reset();
        Player.Instance.playerPlane = planes[selected];
        Player.Instance.SetWingTrail(planes[selected]);
        Player.Instance.SetHP(planes[selected].CurHP, planes[selected].HP);

        Player.Instance.Passive = this.planes[selected].PlaneData.Passive;
        Player.Instance.WeaponLauncher.SetInfo(this.planes[selected].PlaneData);
        Player.Instance.Changed();
        Player.Instance.ShieldOn(0.2f);

        UpdateBtnsPosition();

        // ChangeCount counts every completed swap, including forced ones.
        ++ChangeCount;
    }

    /// <summary>
    /// Swaps without Change's guards or the button cooldown. ContinueStart uses it, where the
    /// target may equal the current slot.
    /// </summary>
    public void ChangeContinueMode(int index)
    {
        StartCoroutine(PausePlayer(0.2f));

        if (this.planes[5].transform.parent != transform)
        {
            this.planes[5].transform.parent = transform;
            friendwingmanTime = 0;
        }

        if (selected >= 0)
        {
            GoInitialPosition(0.2f);
            this.planes[selected].launcher.Stop();
        }

        selected = index;
        GoPlayerPosition(0.2f);
        Player.Instance.bulletLauncher = planes[selected].launcher;
        Player.Instance.bulletLauncher.Reset();
        Player.Instance.playerPlane = planes[selected];
        Player.Instance.SetWingTrail(planes[selected]);
        Player.Instance.SetHP(planes[selected].CurHP, planes[selected].HP);

        Player.Instance.Passive = this.planes[selected].PlaneData.Passive;
        Player.Instance.WeaponLauncher.SetInfo(this.planes[selected].PlaneData);
        Player.Instance.Changed();
        Player.Instance.ShieldOn(0.2f);

        UpdateBtnsPosition();
        ++ChangeCount;
    }

    /// <summary>
    /// Picks the first living plane other than the current one. If none exists, idx stays -1 and
    /// no change is made.
    /// </summary>
    public void ChangeByForce()
    {
        // 남아 있는 비행기중 아무거나로
        int idx = -1;
        // Iterates over btns.Length, so planes must have at least as many entries as btns.
        for (int i = 0; i < btns.Length; ++i)
        {
            if (i == selected)
            {
                continue;
            }

            if (planes[i].CurHP <= 0)
            {
                continue;
            }

            idx = i;
            break;
        }

        if (idx >= 0)
        {
            // Change still applies its guards, so even when a live plane is found, no swap happens
            // while paused, during a wave transition or into an empty slot.
            Change(idx);
        }
    }

    public void PassiveRevival()
    {
        StartCoroutine(PassiveRevivalEnumerator());
    }

    /// <summary>
    /// Revives the current plane in place. The plane is parked for 0.2 s, then given full HP and
    /// reattached, while a 0.4 s player pause covers both steps.
    /// </summary>
    IEnumerator PassiveRevivalEnumerator()
    {
        StartCoroutine(PausePlayer(0.4f));

        if (this.planes[5].transform.parent != transform)
        {
            this.planes[5].transform.parent = transform;
            friendwingmanTime = 0;
        }

        if (selected >= 0)
        {
            GoInitialPosition(0.2f);
            this.planes[selected].launcher.Stop();
        }

        yield return new WaitForSeconds(0.2f);

        // HP is restored only after the 0.2 s park tween has had time to finish.
        planes[selected].CurHP = planes[selected].HP;
        Player.Instance.SetHP(planes[selected].HP, planes[selected].HP);

        GoPlayerPosition(0.2f);
        Player.Instance.bulletLauncher.Reset();
        Player.Instance.Changed();
        Player.Instance.ShieldOn(0.2f);

        yield return null;
    }

    // Update is called once per frame
    void Update()
    {
        // Key 1 also calls Change(0) when button 0 has no cooldown left; keys 2 to 6 only run the
        // button's click handler.
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            btns[0].OnBtnClicked();
            if (btns[0].RemainTime <= 0)
            {
                Change(0);
            }
        }
        else if (Input.GetKeyDown(KeyCode.Alpha2))
        {
            btns[1].OnBtnClicked();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha3))
        {
            btns[2].OnBtnClicked();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha4))
        {
            btns[3].OnBtnClicked();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha5))
        {
            btns[4].OnBtnClicked();
        }
        else if (Input.GetKeyDown(KeyCode.Alpha6))
        {
            btns[5].OnBtnClicked();
        }
    }

    private void UpdateBtnsPosition()
    {
        // tweening

        float totalWidth = (numBtn - 1) * (PlayerPlanes.BtnWidth * PlayerPlanes.BtnScale + PlayerPlanes.xMargin) + PlayerPlanes.BtnScaleSelected * PlayerPlanes.BtnWidth;
        // totalWidth covers five normal buttons and one selected, with xMargin after each normal
        // one: 5 × (98 × 1.1 - 2) + 98 × 1.2 = 646.6. So left starts at -323.3, and the row is
        // centred on x 0 when there are exactly six buttons and one of them is selected.
        float left = -totalWidth / 2;

        float wSelected = PlayerPlanes.BtnWidth * PlayerPlanes.BtnScaleSelected;
        float hSelected = PlayerPlanes.BtnHeight * PlayerPlanes.BtnScaleSelected;
        float wNormal = PlayerPlanes.BtnWidth * PlayerPlanes.BtnScale;
        float hNormal = PlayerPlanes.BtnHeight * PlayerPlanes.BtnScale;

        // Buttons are laid out left to right with -2 spacing, so neighbours overlap slightly.
        for (int i = 0; i < btns.Length; ++i)
        {
            if (i == selected)
            {
                // selected coordinate
                TweenScale.Begin(btns[i].gameObject, BtnTweenDuration, new Vector3(BtnScaleSelected, BtnScaleSelected, 1f));
                // y is chosen so all tops line up at hSelected + yMargin = 112: the selected
                // centre is 114 - 57 - 2 = 55, and a normal centre is 114 - 52.25 - 2 = 59.75.
                TweenPosition.Begin(btns[i].gameObject, BtnTweenDuration, new Vector3(left + wSelected / 2, hSelected - hSelected / 2 + yMargin, 0));
                left += wSelected + xMargin;
            }
            else
            {
                // not selected coordinate
                TweenScale.Begin(btns[i].gameObject, BtnTweenDuration, new Vector3(BtnScale, BtnScale, 1f));
                TweenPosition.Begin(btns[i].gameObject, BtnTweenDuration, new Vector3(left + wNormal / 2, hSelected - hNormal / 2 + yMargin, 0f));
                left += wNormal + xMargin;
            }
        }
    }

    public void UseWingman()
    {
        // friendWingmanPlayNow is only ever set to true in this class, so the friend wingman can
        // be called once per PlayerPlanes instance.
        if (friendWingmanPlayNow ||
            Player.Instance.NowPause)
        {
            return;
        }

        friendWingmanPlayNow = true;

        StartCoroutine(UseFriendWingman());
    }
    /// <summary>
    /// Seconds left for the friend wingman. Change, ChangeContinueMode and PassiveRevival set it to
    /// 0 to end the run early.
    /// </summary>
    public float friendwingmanTime = 10f;
    public GameObject FriendWingmanHUD;
    public PlaneCardBtnUI FriendWingmanIcon;
    private bool friendWingmanPlayNow = false;

    /// <summary>
    /// Attaches slot 5 to the player for 10 unpaused seconds, then returns it to its slot and marks
    /// its button dead.
    /// </summary>
    IEnumerator UseFriendWingman()
    {
        this.planes[5].transform.parent = Player.Instance.transform;
        TweenPosition.Begin(this.planes[5].gameObject, 0.2f, new Vector3(-0.35f, 0f, 0.25f));
        TweenScale.Begin(this.planes[5].gameObject, 0.2f, new Vector3(1.05f, 1.05f, 1.05f));

        friendwingmanTime = 10;

        // Waits out the 0.2 s attach tweens before showing the HUD and firing.
        yield return new WaitForSeconds(0.25f);

        FriendWingmanIcon.Init(5, this.planes[5].PlaneData);
        FriendWingmanHUD.gameObject.SetActive(true);

        this.planes[5].launcher.Play();

        while (true)
        {
            // A pause freezes the countdown rather than ending it.
            if (Player.Instance.NowPause)
            {
                yield return null;
                continue;
            }

            friendwingmanTime -= Time.deltaTime;
            // SetBlack receives the spent fraction: 0 with 10 s left, 0.5 at 5 s and 1 at 0. After
            // an early zeroing, the first value passed is slightly above 1.
            btns[5].SetBlack(1f - friendwingmanTime / 10f);

            if (friendwingmanTime <= 0f)
            {
                break;
            }
            yield return null;
        }
        // hide hud
        FriendWingmanHUD.gameObject.SetActive(false);

        this.planes[5].transform.parent = transform;
        // The wingman returns to slot 5's parked spot at 0.9 scale and its button is marked dead,
        // whether time ran out or it was recalled.
        TweenPosition.Begin(this.planes[5].gameObject, 0.2f, GetPosition(5));
        TweenScale.Begin(this.planes[5].gameObject, 0.2f, new Vector3(0.9f, 0.9f, 0.9f));
        this.planes[5].launcher.Stop();
        btns[5].SetDie();

        yield return null;
    }

    public void UseSkill()
    {
        // A bomb runs only when the player is not paused, cleared or dead and no bomb is running,
        // and only if ItemManager.UseBomb returns true. It then runs with the selected plane's
        // element and plays the attack voice.
        if (Player.Instance.NowPause)
        {
            return;
        }

        if (Player.Instance.IsClear())
        {
            return;
        }

        if (Player.Instance.IsDead())
        {
            return;
        }
        if (BombManager.Instance.IsRun())
        {
            return;
        }
        if (ItemManager.Instance.UseBomb())
        {
            BombManager.Instance.Run(SelectedPlane().elemental);
            PlayAttackSkillVoiceSound();           
        }        
    }
    public void PlayAttackSkillVoiceSound()
    {
        // The voice file comes from the girl linked to the selected plane's card plus a per-skill
        // postfix; the three voice methods differ only in that postfix.
        var name = ResourceManager.Instance.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(planes[selected].Idx)), AudioManager.AttackSkillVoicePostFix());
        AudioManager.Instance.playVoiceSound(name, 2.0f);
    }
    public void PlaySupportSkillVoiceSound()
    {
        var name = ResourceManager.Instance.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(planes[selected].Idx)), AudioManager.SupportSkillVoicePostFix());
        AudioManager.Instance.playVoiceSound(name, 2.0f);
    }
    public void PlayRecoverySkillVoiceSound()
    {
        var name = ResourceManager.Instance.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(planes[selected].Idx)), AudioManager.RecoverySkillVoicePostFix());
        AudioManager.Instance.playVoiceSound(name, 2.0f);
    }
    #region MOVEMENT
    /// <summary>
    /// Pauses the player for delay seconds, then resumes it.
    /// </summary>
    IEnumerator PausePlayer(float delay)
    {
        Player.Instance.Pause();
        yield return new WaitForSeconds(delay);
        Player.Instance.Resume();
    }

    /// <summary>
    /// Parks the selected plane: reparents it here, tweens it to its slot position, levels its roll
    /// by zeroing the z angle and shrinks it to 0.9.
    /// </summary>
    public void GoInitialPosition(float duration)
    {
        planes[selected].transform.parent = transform;
        TweenPosition.Begin(planes[selected].gameObject, duration, GetPosition(selected));
        Vector3 eularAngle = planes[selected].transform.rotation.eulerAngles;
        eularAngle.z = 0;
        TweenRotation.Begin(planes[selected].gameObject, duration, Quaternion.Euler(eularAngle));
        TweenScale.Begin(planes[selected].gameObject, duration, new Vector3(0.9f, 0.9f, 0.9f));
    }

    public void GoPlayerPosition(float duration)
    {
        planes[selected].transform.parent = Player.Instance.transform;
        // The player is moved to a fixed start point and reset before the plane slides onto it.
        Player.Instance.transform.position = new Vector3(0, 0, -0.3f);
        Player.Instance.ResetPosition();
        TweenPosition.Begin(planes[selected].gameObject, duration, GetSelectedPosition());
        TweenScale.Begin(planes[selected].gameObject, duration, new Vector3(1.05f, 1.05f, 1.05f));
    }

    /// <summary>
    /// Same as GoPlayerPosition, except the player is placed at (0.7, 0, -1).
    /// </summary>
    public void GoPlayerPositionSet(float duration)
    {
        planes[selected].transform.parent = Player.Instance.transform;
        Player.Instance.transform.position = new Vector3(0.7f, 0f, -1f);
        Player.Instance.ResetPosition();
        TweenPosition.Begin(planes[selected].gameObject, duration, GetSelectedPosition());
        TweenScale.Begin(planes[selected].gameObject, duration, new Vector3(1.05f, 1.05f, 1.05f));
    }

    /// <summary>
    /// Takes roughly 0.6 s + 0.1 s per plane + 2.5 s. After the current plane is parked, each plane
    /// in turn starts a 2.5 s slide 5 units toward -z from its slot.
    /// </summary>
    public IEnumerator RaidTimeover()
    {
        GoInitialPosition(0.4f);
        yield return new WaitForSeconds(0.6f);

        for (int i = 0; i < planes.Length; ++i)
        {
            yield return new WaitForSeconds(0.1f);
            TweenPosition.Begin(planes[i].gameObject, 2.5f, GetPosition(i) + new Vector3(0, 0, -5f));
        }

        yield return new WaitForSeconds(2.5f);
    }
    #endregion

    public IEnumerator NextWave(float duration)
    {
        // Cooldowns on every button are reset at the start of the next wave.
        for (int i = 0; i < btns.Length; ++i)
        {
            btns[i].ResetCoolTime();
        }

        for (int i = 0; i < nextWaves.Length; ++i)
        {
            if (nextWaves[i] != null)
            {
                // Each slot's NextWave coroutine starts with its time clamped to 0..duration; this
                // coroutine then waits the full duration, so callers can yield on it.
                nextWaves[i].timeClamp(0, duration);
                StartCoroutine(nextWaves[i].NextWave());
            }
        }

        yield return new WaitForSeconds(duration);
    }

    private string skillIconSpriteName(PlayerPlane plane)
    {
        // Uses the first letter of the element name, upper-cased; an element named None would give
        // skill_icon_N.
        return "skill_icon_" + plane.elemental.ToString().ToUpper()[0];
    }
    /// <summary>
    /// Every occupied slot comes back with 1 HP, and control moves to the first occupied slot.
    /// </summary>
    public void ContinueStart()
    {
        // The current slot's button is marked dead before the loop, which resets it again if that
        // slot is filled.
        btns[SelectedPlaneIdx].SetDie();

        int cardMax = GlobalVariables.CardMaxInGame;
        int first = -1;

        for (int i = 0; i < cardMax; ++i)
        {
            if(planes[i].PlaneData != null)
            {
                planes[i].CurHP = 1;

                btns[i].ResetDie();

                if (first < 0)
                {
                    first = i;
                }
            }
        }

        // ChangeContinueMode is used because Change would refuse when first equals the current
        // slot.
        ChangeContinueMode(first);
    }
    /// <summary>
    /// Returns -1 when Start found no filled slot.
    /// </summary>
    public int SelectedPlaneIdx
    {
        get { return selected; }
    }
}

/*
 * Runs the enemy wave of a mission and the in-game tutorials that pause it. Init clones the
 * pattern's formation wave under this object, and Start launches the wave-transition coroutine and
 * preloads enemies. Update then ticks the wave each frame until all bosses or all enemies are
 * dead; at that point it clears the pools, pops the network send state and sets IsEnd. The Pause
 * flag and NowNextWave both stop Update from advancing the wave, and the transition and tutorial
 * coroutines use them to freeze it. The tutorial coroutines pause the player, the background and
 * this manager while TutorialUI has queued steps, and several of them chain into the next one on
 * timed delays.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 전체 날아오는 패턴을 관리하는 매니저 클래스
/// </summary>
public class PatternManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake and cleared in OnDestroy, so it points at the most recently awakened
    /// manager until that one is destroyed.
    /// </summary>
    public static PatternManager Instance { get; private set; } // singleton

    public BossCutScene bossCutScene;

    public WaveNoti waveNoti;

    public InGameSetDeck inGameSetDeck;

    /// <summary>
    /// Set true when the wave ends or fails, after which Update returns at once; Init sets it back
    /// to false.
    /// </summary>
    public bool IsEnd { get; private set; }

    /// <summary>
    /// Starts at 2 in Awake; NextFormationWave ramps it up to 10 and back down to 2 during each
    /// wave transition.
    /// </summary>
    public float WaveSpeed { get; private set; }

    /// <summary>
    /// Returns 0 until Init (or the inspector) has supplied a formation wave.
    /// </summary>
    public float WaveTime
    {
        get
        {
            if (formationWave != null)
                return formationWave.ElapsedTime;
            return 0f;
        }
    }

    /// <summary>
    /// Init resets it to -1; NextFormationWave plays the start voice only when it equals 0 and
    /// passes currentIndex + 1 to the wave notice.
    /// </summary>
    int currentIndex = -1;
    /// <summary>
    /// The live clone made by Init; every wave query and tick in Update goes through it, so Start
    /// and Update expect it to be non-null.
    /// </summary>
    public EnemyFormationWave formationWave;

    /// <summary>
    /// Tutorial_New compares the player position with this each frame to tell which way the player
    /// moved along z.
    /// </summary>
    Vector3 playerPrevPos = new Vector3(0, 0, 0);

    public AudioClipName BossCutSceneSound;
    public AudioClipName BossBGM;

    public Camera TutorialObjCamera;
    /// <summary>
    /// Located by type in Awake; the older tutorial coroutines pause and resume it together with
    /// the player.
    /// </summary>
    BackgroundManager backgroundManager;

    private void Awake()
    {
        Instance = this;
        WaveSpeed = 2;
        nowPause = false;
        NowNextWave = false;
        StopSpawn = false;
        // FindObjectOfType returns the first active BackgroundManager, or null if the scene has
        // none.
        backgroundManager = FindObjectOfType<BackgroundManager>();
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void Init(WavePatternAsset pattern)
    {
        // Raid and Tutorial missions skip the push, but the end paths in Update and StopFail pop
        // the send state in every mode.
        if (GlobalVariables.Instance.MissionType != MissionType.Raid && GlobalVariables.Instance.MissionType != MissionType.Tutorial)
        {
            NetworkManager.PushSendState(false);
        }

        if (pattern.formationWave != null)
        {
            // Parenting the clone under this manager ties its lifetime to this object; Reset
            // destroys it explicitly through formationWave.
            Transform t = Instantiate(pattern.formationWave.transform) as Transform;
            t.parent = this.transform;

            formationWave = t.GetComponent<EnemyFormationWave>();
        }
        else
        {
            // With no formation wave, formationWave keeps its previous value, so a later Start or
            // Update uses whatever was already there.
            DebugEx.LogError("Null Formation Wave");
        }



        currentIndex = -1;

        IsEnd = false;

        // In the tutorial mission the pause button is disabled, so the player can't pause through
        // the UI while the tutorials drive pausing.
        if (TutorialUI.IsTutorialMission() == true)
        {
            GameUI.Instance.DisablePauseBtn();
        }
    }

    /// <summary>
    /// 부하 테스트용 reset
    /// </summary>
    public void Reset(WavePatternAsset pattern)
    {
        // The old clone is destroyed before Init makes a new one. Because Start has already run,
        // the new wave is initialised and preloaded here instead.
        if (formationWave != null)
        {
            Destroy(formationWave.gameObject);
        }

        Init(pattern);
        formationWave.Init();
        formationWave.PreLoadEnemies();

    }

    public void StopFail()
    {
        // Balances the push made in Init for non-Raid, non-Tutorial missions.
        NetworkManager.PopSendState();

        // IsEnd is set before the cleanup, so Update ignores any frame that follows.
        IsEnd = true;

        DespawnAllEnemyBullets();
        DespawnAllEnemySkills();

        // A null boss never matches a pooled object, so every pooled enemy with an EnemyBase is
        // removed.
        DespawnAllEnemiesExceptBoss(null);
        SpawnStop();

        formationWave.Clear();
    }

    public void Pause()
    {
        // Only Update reads this flag; the player and background keep running unless paused
        // separately, as the tutorials do.
        nowPause = true;
    }

    public void Resume()
    {
        nowPause = false;
    }
    bool nowPause;
    public bool NowPause
    {
        get
        {
            return nowPause;
        }
    }

    void Start()
    {
        // The set-deck panel stays hidden until NextFormationWave decides whether any set-deck
        // skill matched.
        inGameSetDeck.gameObject.SetActive(false);
        // StartCoroutine runs the coroutine up to its first yield at once, so NowNextWave is
        // already true before the wave is initialised below.
        StartCoroutine(NextFormationWave());

        formationWave.Init();
        formationWave.PreLoadEnemies();
    }

    /// <summary>
    /// Each counter is set to 1 as the first step of its tutorial coroutine, so Update starts each
    /// of those tutorials at most once per manager.
    /// </summary>
    int friendTutorial = 0;
    int bombTutorial = 0;
    int bossTutorial = 0;
    bool startMove = false;
    bool tutorialStartCheck = false;

    /// <summary>
    /// Accumulates only while tutorialStartCheck is true; Tutorial_New reads it to dismiss a text
    /// page after 2 or 2.5 seconds.
    /// </summary>
    float timeCheck = 0f;

    void Update()
    {
        // The timer runs before the early returns, so it keeps counting while Tutorial_New has
        // this manager paused.
        if (tutorialStartCheck)
        {
            timeCheck += Time.deltaTime;
        }
        if (GlobalVariables.Instance.IsLoaded == false)
        {
            return;
        }
        if (IsEnd == true)
        {
            return;
        }
        if (NowPause == true)
        {
            return;
        }
        float deltaTime = Time.deltaTime;

        // True during the wave transition and parts of the tutorial chain; the wave does not
        // advance in the meantime.
        if (NowNextWave == true)
        {
            return;
        }
        // PVP moves on when either all enemies or all bosses are dead. Unlike the other modes,
        // this branch neither sets IsEnd nor clears the wave.
        if (GlobalVariables.Instance.MissionType == MissionType.PVP)
        {
            if (formationWave.AllEnemyDead() || formationWave.AllBossDead())
            {
                MissionManager.Instance.PVPNextMission();
                // The background is looked up by the object name "BackgroundManager" rather than
                // through the field cached in Awake.
                BackgroundManager bm = GameObject.Find("BackgroundManager").GetComponent<BackgroundManager>();
                bm.mSpeed = 2f;
                bm.accelSpeed = 1f;
                return;
            }
            else
            {
                formationWave.UpdateWave(deltaTime);
                return;
            }
        }
        // The boss check comes first. This path also removes non-boss enemies and stops spawning,
        // which the all-enemies-dead path below does not do.
        if (formationWave.AllBossDead() == true)
        {
            AudioManager.Instance.playBGM(MissionManager.Instance.MissionBGM);
            DespawnAllEnemyBullets();
            DespawnAllEnemySkills();
            DespawnAllEnemiesExceptBoss(null);
            SpawnStop();

            formationWave.Clear();
            // Pops the send state pushed in Init, then IsEnd stops further updates.
            NetworkManager.PopSendState();
            IsEnd = true;
        }
        else if (formationWave.AllEnemyDead() == true)
        {
            AudioManager.Instance.playBGM(MissionManager.Instance.MissionBGM);
            DespawnAllEnemyBullets();
            DespawnAllEnemySkills();

            formationWave.Clear();
            NetworkManager.PopSendState();
            IsEnd = true;
        }        
        else if (TutorialUI.TutorialNow() == false)
        {
            // The bomb tutorial also waits until the wave has run for more than 7 seconds.
            if (TutorialNow(TutorialUI.Tutorial_Ingame_Bomb) == true && formationWave.ElapsedTime > 7f && bombTutorial == 0)
            {
                StartCoroutine(TutorialBomb());
            }
            else if (TutorialNow(TutorialUI.Tutorial_Ingame_Friend) == true && friendTutorial == 0)
            {
                StartCoroutine(TutorialFriend());
            }
            else if (TutorialNow(TutorialUI.Tutorial_Ingame_Boss) == true && bossTutorial == 0)
            {
                StartCoroutine(TutorialBoss());
            }
            else
            {
                formationWave.UpdateWave(deltaTime);
            }
        }
    }

    /// <summary>
    /// Freezes play for two steps that end with a click on the skill button, then fires the skill.
    /// It lets play run for 6.5 seconds of scaled time, then freezes again for two closing text
    /// pages.
    /// </summary>
    IEnumerator TutorialBomb()
    {
        // Set before the first yield, so Update can't start a second copy on the next frame.
        bombTutorial = 1;

        backgroundManager.Pause();
        Player.Instance.Pause();
        Pause();

        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_8_0), null, Vector3.zero, delegate () { }, null));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_8_1), PlayerPlanes.Instance.SkillBtn.gameObject, new Vector3(212, -100, 0), delegate () { }, null));

        while (TutorialUI.TutorialNow() == true)
        {
            yield return null;
        }

        backgroundManager.Resume();
        Player.Instance.Resume();
        Resume();

        // The skill is used from code after the player taps the highlighted button.
        PlayerPlanes.Instance.UseSkill();

        // WaitForSeconds uses scaled time, so a change in Time.timeScale stretches this gap.
        yield return new WaitForSeconds(6.5f);
        

        backgroundManager.Pause();
        Player.Instance.Pause();
        Pause();

        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_8_2), null, Vector3.zero, null, null));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_8_3), null, Vector3.zero, null, null));

        while (TutorialUI.TutorialNow() == true)
        {
            yield return null;
        }
        backgroundManager.Resume();
        Player.Instance.Resume();
        Resume();
    }

    /// <summary>
    /// Same shape as TutorialBomb, but for the wingman. It runs play until friendwingmanTime drops
    /// to 0 or below, then shows two closing pages.
    /// </summary>
    IEnumerator TutorialFriend()
    {
        friendTutorial = 1;

        backgroundManager.Pause();
        Player.Instance.Pause();
        Pause();

        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_23_0), null, Vector3.zero, delegate () { }, null));
        // The step highlights the sixth entry of PlayerPlanes.btns, so that array needs at least
        // six entries.
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.TutorialString(LanguageKey.Tutor_23_1), PlayerPlanes.Instance.btns[5].gameObject, new Vector3(228, -280, 0), delegate () { }, null));

        while (TutorialUI.TutorialNow() == true)
        {
            yield return null;
        }

        backgroundManager.Resume();
        Player.Instance.Resume();
        Resume();

        PlayerPlanes.Instance.UseWingman();

        while (PlayerPlanes.Instance.friendwingmanTime > 0)
        {
            yield return null;
        }


        backgroundManager.Pause();
        Player.Instance.Pause();
        Pause();

        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_23_2), null, Vector3.zero, delegate () { }, null));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_23_3), null, Vector3.zero, delegate () { }, null));

        while (TutorialUI.TutorialNow() == true)
        {
            yield return null;
        }
        backgroundManager.Resume();
        Player.Instance.Resume();
        Resume();
    }

    /// <summary>
    /// Freezes play for three text pages and resumes once TutorialUI has none left.
    /// </summary>
    IEnumerator TutorialBoss()
    {
        bossTutorial = 1;

        backgroundManager.Pause();
        Player.Instance.Pause();
        Pause();

        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_25_0), null, Vector3.zero, null, null));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_25_1), null, Vector3.zero, null, null));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, true, true, LanguageData.TutorialString(LanguageKey.Tutor_25_2), null, Vector3.zero, null, null));

        while (TutorialUI.TutorialNow() == true)
        {
            yield return null;
        }
        backgroundManager.Resume();
        Player.Instance.Resume();
        Resume();
    }

    /// <summary>
    /// Queues all six steps up front. Each of the four DoAction steps is advanced by Action() once
    /// the player crosses a bound: first x &gt; 0.6, then x &lt; -0.6, then z &lt; -1.1, then z
    /// &gt; -0.6, checked once per frame in that order.
    /// </summary>
    IEnumerator TutorialMove()
    {
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.DoAction, false, true, LanguageData.TutorialString(LanguageKey.Tutor_5_0)));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.DoAction, false, true, LanguageData.TutorialString(LanguageKey.Tutor_5_1)));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.DoAction, false, true, LanguageData.TutorialString(LanguageKey.Tutor_5_2)));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.DoAction, false, true, LanguageData.TutorialString(LanguageKey.Tutor_5_3)));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, true, LanguageData.TutorialString(LanguageKey.Tutor_5_4)));
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, true, LanguageData.TutorialString(LanguageKey.Tutor_5_5)));

        // Only the controller is resumed here; the player as a whole is resumed later by
        // NextFormationWave.
        Player.Instance.ResumeController();

        // The plane moves to the TutorialObj layer for the lesson, and its previous layer is
        // restored at the end.
        int beforeLayer = PlayerPlanes.Instance.SelectedPlane().planeObj.layer;
        PlayerPlanes.Instance.SelectedPlane().planeObj.layer = LayerMask.NameToLayer("TutorialObj");

        TutorialUI.Instance.ShowFinger(Vector3.zero, "Tutorial_FingerLeft");
        while (true)
        {
            if (Player.Instance.Position.x > 0.6f)
            {
                TutorialUI.Instance.Action();
                break;
            }
            yield return null;
        }

        TutorialUI.Instance.ShowFinger(Vector3.zero, "Tutorial_FingerRight");
        while (true)
        {
            if (Player.Instance.Position.x < -0.6f)
            {
                TutorialUI.Instance.Action();
                break;
            }
            yield return null;
        }

        TutorialUI.Instance.ShowFinger(Vector3.zero, "Tutorial_FingerUp");
        while (true)
        {
            if (Player.Instance.Position.z < -1.1f)
            {
                TutorialUI.Instance.Action();
                break;
            }
            yield return null;
        }

        TutorialUI.Instance.ShowFinger(Vector3.zero, "Tutorial_FingerDown");
        while (true)
        {
            if (Player.Instance.Position.z > -0.6f)
            {
                TutorialUI.Instance.Action();
                break;
            }
            yield return null;
        }

        TutorialUI.Instance.HideFinger();
        // Waits for the player to dismiss the two remaining text pages before the layer is
        // restored.
        while (TutorialUI.TutorialNow() == true)
        {
            yield return null;
        }
        PlayerPlanes.Instance.SelectedPlane().planeObj.layer = beforeLayer;
    }

    // 전체 에너미 총알 제거
    public void DespawnAllEnemyBullets()
    {
        // Walks the bullet pool by index and despawns enemy-tagged entries. Count is re-read each
        // pass, and i steps back when a despawn shrinks the pool, so the entry that shifts into
        // slot i is still checked. Example: [enemy A, B, C] at i = 0 despawns A, Count goes 3→2, i
        // becomes -1 then 0, and B is checked next.
        SpawnPool pool = PoolManager.Pools[ReadOnlyValues.BULLET_POOL_NAME];

        int count = pool.Count;

        for (int i = 0; i < pool.Count; i++)
        {
            count = pool.Count;

            Transform transform = pool[i];

            if (transform.tag == TagHelper.EnemyBulletTag)
            {
                pool.Despawn(transform);

                if (pool.Count < count)
                {
                    i--;
                }
            }
        }
    }

    public void DespawnAllEnemySkills()
    {
        // Same index walk as the bullet sweep. Any pooled object with an EnemySkillBase is stopped
        // before it is despawned.
        SpawnPool pool = PoolManager.Pools[ReadOnlyValues.SKILL_POOL_NAME];

        int count = pool.Count;

        for (int i = 0; i < pool.Count; i++)
        {
            count = pool.Count;

            Transform transform = pool[i];

            EnemySkillBase skill = transform.GetComponent<EnemySkillBase>();

            if (skill != null)
            {
                skill.Stop();
                pool.Despawn(transform);

                if (pool.Count < count)
                {
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// The loop bound is read once before any Remove call. The boss is matched by GameObject
    /// identity, and objects without an EnemyBase are left alone.
    /// </summary>
    public void DespawnAllEnemiesExceptBoss(GameObject boss)
    {
        SpawnPool pool = PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME];

        int preCount = pool.Count;

        for (int i = 0; i < preCount; i++)
        {
            Transform transform = pool[i];

            if (transform.gameObject == boss)
                continue;

            EnemyBase enemyBase = transform.GetComponent<EnemyBase>();
            if (enemyBase != null)
                enemyBase.Remove();
        }
    }

    /// <summary>
    /// 봄보 발동 시 적 생성 멈춤 - EnemyFormation에서 확인함.
    /// </summary>
    public bool StopSpawn { get; private set; }

    /// <summary>
    /// One-way switch: nothing here sets StopSpawn back to false except Awake.
    /// </summary>
    public void SpawnStop()
    {
        StopSpawn = true;
    }

    /// <summary>
    /// NextFormationWave sets it and clears it when it finishes; several tutorial stages also clear
    /// it, and Awake starts it at false.
    /// </summary>
    public bool NowNextWave { get; private set; }

    /// <summary>
    /// Switches the music to BossBGM; the end paths in Update switch back to the mission BGM.
    /// </summary>
    public void PlayBossCutScene(string name, Elemental elemental, int damage)
    {
        bossCutScene.ShowCutscene(name, elemental, damage);

        AudioManager.Instance.playBGM(BossBGM);
        PlayFindBossVoiceSound();
    }

    /// <summary>
    /// Transition into a wave: it waits for any player pause to end, then pauses the player. After
    /// that it shows the set-deck info or the wave notice, ramps WaveSpeed, optionally runs a
    /// tutorial, and finally resumes the player and clears NowNextWave.
    /// </summary>
    IEnumerator NextFormationWave()
    {
        NowNextWave = true;

        while (Player.Instance.NowPause == true)
        {
            yield return null;
        }

        // The player stays paused until the end of this coroutine, including any tutorial it waits
        // on.
        Player.Instance.Pause();

        yield return new WaitForSeconds(0.3f);

        if (currentIndex == 0)
            PlayMissionStartVoiceSound();

        // Timeline for the WaveSpeed curve, in seconds and speed units.
        float duration = 3.6f;
        float MaxWaveSpeed = 10f;
        float BasicWaveSpeed = 2f;

        float WaveSpeedAccTime = 1f;
        float WaveSpeedDecTime = 0.5f;

        StartCoroutine(PlayerPlanes.Instance.NextWave(duration));

        // If any set-deck skill matches the base cards, the first one is shown in the panel and
        // all of them are copied into PlayerPlanes; the wave notice is shown only when none match.
        int[] setDeckSkills = GameData.setDeckGameData.GetMatchedSkillIdxs(GlobalVariables.Instance.BaseCardIdxz);

        if (setDeckSkills.Length > 0)
        {
            inGameSetDeck.UpdateInfo(GameData.setDeckGameData.GetSetDeckSkill(setDeckSkills[0]));
            inGameSetDeck.gameObject.SetActive(true);
            inGameSetDeck.activate = true;

            PlayerPlanes.Instance.setDeckSkillArray = new SetDeckGameData.SetDeckSkill[setDeckSkills.Length];
            for (int setSKillIndex = 0; setSKillIndex < setDeckSkills.Length; setSKillIndex++)
            {
                PlayerPlanes.Instance.setDeckSkillArray[setSKillIndex] = GameData.setDeckGameData.GetSetDeckSkill(setDeckSkills[setSKillIndex]);
            }
        }
        else
        {
            waveNoti.ShowNoti(currentIndex + 1, 0);
            inGameSetDeck.gameObject.SetActive(false);
            inGameSetDeck.activate = false;
        }

        yield return null;

        float elapsedTime = 0f;

        GameUI.Instance.PlayWaveCloudEffect();

        // Speed rises linearly from 2 to 10 over the first second, holds at 10 until 3.1 s, falls
        // back to 10→2 over the last 0.5 s, and is set to 2 once 3.6 s have passed.
        while (true)
        {
            elapsedTime += Time.deltaTime;

            if (elapsedTime > duration)
            {
                WaveSpeed = BasicWaveSpeed;
                break;
            }
            else if (elapsedTime < WaveSpeedAccTime)
            {
                // At elapsed 0.5: 2 + 0.5 × 8 / 1 = 6.
                WaveSpeed = BasicWaveSpeed + ((elapsedTime * (MaxWaveSpeed - BasicWaveSpeed)) / WaveSpeedAccTime);
            }
            else if (elapsedTime < (duration - WaveSpeedDecTime))
            {
                WaveSpeed = MaxWaveSpeed;
            }
            else
            {
                // At elapsed 3.35: 2 + (3.6 − 3.35) × 8 / 0.5 = 6.
                WaveSpeed = BasicWaveSpeed + (((duration - elapsedTime) * (MaxWaveSpeed - BasicWaveSpeed)) / WaveSpeedDecTime);
            }

            yield return null;
        }

        GameUI.Instance.StopWaveCloudEffect();
        // When TutorialStep is 30, this repositioning is skipped and GoPlayerPositionSet is used
        // further down instead.
        if (TutorialUI.TutorialStep != 30)
        {
            PlayerPlanes.Instance.GoPlayerPosition(0.2f);
        }

        yield return new WaitForSeconds(0.2f);
        if (TutorialNow(TutorialUI.Tutorial_Ingame_Basic) == true)
        {
            // Yielding the nested coroutine suspends this one until TutorialMove finishes.
            yield return StartCoroutine(TutorialMove());
        }
        if (TutorialUI.TutorialStep == 30)
        {
            PlayerPlanes.Instance.GoPlayerPositionSet(0.2f);
            // Tutorial_New returns once it has started Tutorial_New2, so the rest of the chain
            // runs on its own after this line.
            yield return StartCoroutine(Tutorial_New());
        }
        Player.Instance.Resume();

        // Clearing this lets Update tick the wave again.
        NowNextWave = false;

        // IngameItems is null-checked; item 24 turns on the shield in every mission type except
        // Challenge.
        if (GlobalVariables.Instance.IngameItems != null && GlobalVariables.Instance.IngameItems.Contains(24) == true
            && GlobalVariables.Instance.MissionType != MissionType.Challenge)
        {
            Player.Instance.ShieldObj.SetActive(true);
        }
    }

    /// <summary>
    /// First link of a chain: Tutorial_New, Tutorial_New2, Tutorial_New3, Tutorial_New6,
    /// Tutorial_BossText, Tutorial_BossText2, Tutorial_New4, Tutorial_BossText3, Tutorial_New5.
    /// Each link starts the next after a delay, and the last one returns to the main menu.
    /// </summary>
    IEnumerator Tutorial_New()
    {
        tutorialStartCheck = true;

        Player.Instance.Pause();
        Pause();
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, true, LanguageData.UIString(LanguageKey.Tutorial_New_1), null, Vector3.zero, null, null));

        // The page is dismissed from code once timeCheck, which Update keeps counting while
        // paused, reaches 2 seconds.
        while (TutorialUI.TutorialNow())
        {
            if (timeCheck >= 2.0f)
            {
                TutorialUI.Instance.OnClickedScreen();
                timeCheck = 0f;
                tutorialStartCheck = false;
                break;
            }

            yield return null;
        }

        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.DoAction, false, true, LanguageData.UIString(LanguageKey.Tutorial_New_12), null, Vector3.zero, null, null));

        TutorialUI.Instance.ShowFinger(Vector3.zero, "Tutorial_Move");

        Player.Instance.ResumeController();

        int beforeLayer = PlayerPlanes.Instance.SelectedPlane().planeObj.layer;
        PlayerPlanes.Instance.SelectedPlane().planeObj.layer = LayerMask.NameToLayer("TutorialObj");

        // The first sample of the player position is taken and held for one frame, so the movement
        // loops compare against a real earlier position.
        if (startMove == false)
        {
            startMove = true;
            playerPrevPos = Player.Instance.Position;
            yield return null;
        }

        // The RightNPC is hidden as soon as the player moves at all. The four loops then wait for
        // z to rise, fall, rise, and finally fall by more than 0.02 in a single frame, which
        // completes the DoAction step.
        while (true)
        {
            if (Player.Instance.Position != playerPrevPos)
            {
                TutorialUI.Instance.RightNPC.SetActive(false);
            }
                
            if (Player.Instance.Position.z - playerPrevPos.z > 0.0f)
                break;

            playerPrevPos = Player.Instance.Position;
            yield return null;
        }

        while (true)
        {
            if (Player.Instance.Position.z - playerPrevPos.z < 0.0f)
                break;

            playerPrevPos = Player.Instance.Position;

            yield return null;
        }

        while (true)
        {
            if (Player.Instance.Position.z - playerPrevPos.z > 0.0f)
                break;

            playerPrevPos = Player.Instance.Position;
            yield return null;
        }

        while (true)
        {
            if (Player.Instance.Position.z - playerPrevPos.z < -0.02f)
            {
                TutorialUI.Instance.Action();
                break;
            }

            playerPrevPos = Player.Instance.Position;

            yield return null;
        }
        
        TutorialUI.Instance.HideFinger();

        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, true, LanguageData.UIString(LanguageKey.Tutorial_New_2), null, Vector3.zero, null, null));

        // Runs at most once: a fixed half-second delay, provided a tutorial is still showing.
        while (TutorialUI.TutorialNow())
        {
            yield return new WaitForSeconds(0.5f);
            break;
        }
        // timeCheck was reset to 0 above and hasn't advanced since, so the 2.5-second auto-dismiss
        // counts from here.
        tutorialStartCheck = true;
        while (TutorialUI.TutorialNow())
        {
            if(timeCheck >= 2.5f)
            {
                TutorialUI.Instance.OnClickedScreen();
                timeCheck = 0f;
                tutorialStartCheck = false;
                break;
            }
            yield return null;
        }

        // The plane's layer is restored only after both text pages are done.
        PlayerPlanes.Instance.SelectedPlane().planeObj.layer = beforeLayer;

        Player.Instance.ShieldObj.SetActive(true);
        Player.Instance.Resume();
        Resume();

        StartCoroutine(Tutorial_New2());        
        yield return null;
    }

    /// <summary>
    /// After 33 seconds of play, it gives one bomb charge on the skill button UI and enables the
    /// bomb collider. When the click step ends it fires the bomb with the selected plane's
    /// elemental, then sets the count back to 0.
    /// </summary>
    IEnumerator Tutorial_New2()
    {
        yield return new WaitForSeconds(33.0f);
        Player.Instance.Pause();
        Pause();

        ItemManager.Instance.skillBtnUI.SetNum(1);

        GameUI.Instance.BombCollider.enabled = true;
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.UIString(LanguageKey.Tutorial_New_3), GameUI.Instance.BombBtn, new Vector3(0, 110, 0), delegate ()
        {

        }, null));

        while (TutorialUI.TutorialNow())
        {
            yield return null;
        }

        BombManager.Instance.Run(PlayerPlanes.Instance.SelectedPlane().elemental);
        PlayerPlanes.Instance.PlayAttackSkillVoiceSound();
        ItemManager.Instance.skillBtnUI.SetNum(0);

        Player.Instance.Resume();
        Resume();

        NowNextWave = false;

        StartCoroutine(Tutorial_New3());
        yield return null;
    }

    /// <summary>
    /// After 13 seconds, it has the player tap the helper button, then calls in the wingman from
    /// code.
    /// </summary>
    IEnumerator Tutorial_New3()
    {
        yield return new WaitForSeconds(13.0f);
        Player.Instance.Pause();
        Pause();
        GameUI.Instance.HelperCollider.enabled = true;
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, true, true, LanguageData.UIString(LanguageKey.Tutorial_New_4), GameUI.Instance.HelperBtn, new Vector3(0, 130, 0), delegate ()
        {

        }, null));

        while (TutorialUI.TutorialNow())
        {
            yield return null;
        }

        
        Player.Instance.Resume();        
        PlayerPlanes.Instance.UseWingman();
        
        Resume();
        NowNextWave = false;

        StartCoroutine(Tutorial_New6());
        yield return null;
    }

    /// <summary>
    /// After 2 seconds, it has the player tap the skill button, then hands over to
    /// Tutorial_BossText3.
    /// </summary>
    IEnumerator Tutorial_New4()
    {
        yield return new WaitForSeconds(2.0f);
        Player.Instance.Pause();
        Pause();

        GameUI.Instance.SkillCollider.enabled = true;
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.UIString(LanguageKey.Tutorial_New_5), GameUI.Instance.SkillBtn, new Vector3(0, 130, 0), null, null));
       

        while (TutorialUI.TutorialNow())
        {
            yield return null;
        }

        
        Player.Instance.Resume();
        Resume();
        NowNextWave = false;

        StartCoroutine(Tutorial_BossText3());
        yield return null;
    }

    /// <summary>
    /// Last link: after 2 seconds and one text page, it despawns everything, sets TutorialStep to 3
    /// and loads the main menu on the main panel.
    /// </summary>
    IEnumerator Tutorial_New5()
    {
        yield return new WaitForSeconds(2.0f);
        Player.Instance.Pause();
        Pause();

        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ShowText, false, true, LanguageData.UIString(LanguageKey.Tutorial_New_13), null, Vector3.zero, null, null));

        

        while (TutorialUI.TutorialNow())
        {
            yield return null;
        }

        GlobalVariables.Instance.DespawnAll();

        GlobalVariables.Instance.MainMenuPanelName = PanelNames.PANEL_MAIN;

        TutorialUI.TutorialStep = 3;

        GameUI.Instance.LoadMainMenu();
        
        yield return null;
    }

    /// <summary>
    /// After 15 seconds, it has the player tap the second unit button, then switches to unit 1 from
    /// code.
    /// </summary>
    IEnumerator Tutorial_New6()
    {
        yield return new WaitForSeconds(15.0f);
        Player.Instance.Pause();
        Pause();

        GameUI.Instance.SecondUnitCollider.enabled = true;
        TutorialUI.Instance.AddTutorial(new TutorialData(TutorialType.ClickBtn, false, true, LanguageData.UIString(LanguageKey.Tutorial_New_14), GameUI.Instance.SecondUnitBtn, new Vector3(0, 130, 0), delegate ()
        {

        }, null));
        
        while (TutorialUI.TutorialNow())
        {
            yield return null;
        }

        Player.Instance.Resume();
        
        PlayerPlanes.Instance.Change(1);

        Resume();
        NowNextWave = false;

        StartCoroutine(Tutorial_BossText());
        yield return null;
    }

    /// <summary>
    /// After 8 seconds, it shows the first boss text frame and waits on GameUI's own tutorial flag
    /// rather than TutorialUI's.
    /// </summary>
    IEnumerator Tutorial_BossText()
    {
        yield return new WaitForSeconds(8.0f);
        GameUI.Instance.addBossTextFrame(25, LanguageData.UIString(LanguageKey.BossText_1));
        GameUI.Instance.enableBossTextFrame();
        while (GameUI.Instance.TutorialNow())
        {
            yield return null;
        }

        StartCoroutine(Tutorial_BossText2());
        yield return null;
    }

    /// <summary>
    /// After 7 seconds, it shows the second boss text. It then spawns the bomb effect and, 1.5
    /// seconds later, turns off the shield that Tutorial_New turned on.
    /// </summary>
    IEnumerator Tutorial_BossText2()
    {
        yield return new WaitForSeconds(7.0f);
        GameUI.Instance.addBossTextFrame(25, LanguageData.UIString(LanguageKey.BossText_2));
        GameUI.Instance.enableBossTextFrame();
        while (GameUI.Instance.TutorialNow())
        {
            yield return null;
        }       

        BombManager.Instance.SpawnEffect("BlueBomb2");

        yield return new WaitForSeconds(1.5f);
        Player.Instance.ShieldObj.SetActive(false);
        StartCoroutine(Tutorial_New4());
        yield return null;
    }

    /// <summary>
    /// Applies tutorial damage to the player 3.5 seconds in, then shows the third boss text a
    /// second later.
    /// </summary>
    IEnumerator Tutorial_BossText3()
    {
        yield return new WaitForSeconds(3.5f);
        Player.Instance.DamagedForTutorial();

        yield return new WaitForSeconds(1.0f);

        GameUI.Instance.addBossTextFrame(25, LanguageData.UIString(LanguageKey.BossText_3));
        GameUI.Instance.enableBossTextFrame();
        while (GameUI.Instance.TutorialNow())
        {
            yield return null;
        }
        StartCoroutine(Tutorial_New5());
        yield return null;
    }

    /// <summary>
    /// Each in-game tutorial id maps to Story stage 1 with a fixed step and mission: Basic is step
    /// 2 mission 1, Bomb is step 2 mission 2, Friend is step 6 mission 4, and Boss is step 6
    /// mission 5. Any other id returns false.
    /// </summary>
    public bool TutorialNow(int tutoIdx)
    {
        if (tutoIdx == TutorialUI.Tutorial_Ingame_Basic)
            return TutorialUI.TutorialStep == 2 &&
                GlobalVariables.Instance.MissionType == MissionType.Story &&
                GlobalVariables.Instance.StageId == 1 &&
                GlobalVariables.Instance.MissionId == 1;

        if (tutoIdx == TutorialUI.Tutorial_Ingame_Bomb)
            return TutorialUI.TutorialStep == 2 &&
                GlobalVariables.Instance.MissionType == MissionType.Story &&
                GlobalVariables.Instance.StageId == 1 &&
                GlobalVariables.Instance.MissionId == 2;

        if (tutoIdx == TutorialUI.Tutorial_Ingame_Friend)
            return TutorialUI.TutorialStep == 6 &&
                GlobalVariables.Instance.MissionType == MissionType.Story &&
                GlobalVariables.Instance.StageId == 1 &&
                GlobalVariables.Instance.MissionId == 4;

        if (tutoIdx == TutorialUI.Tutorial_Ingame_Boss)
            return TutorialUI.TutorialStep == 6 &&
                GlobalVariables.Instance.MissionType == MissionType.Story &&
                GlobalVariables.Instance.StageId == 1 &&
                GlobalVariables.Instance.MissionId == 5;
        
        return false;
    }

    void PlayMissionStartVoiceSound()
    {
        // The voice is chosen from the girl of the first card in CardIdxz, so that list needs at
        // least one entry.
        AudioClip voice = ResourceManager.Instance.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(GlobalVariables.Instance.CardIdxz[0])), AudioManager.MissionStartVoicePostFix());
        AudioManager.Instance.playVoiceSound(voice, 2f);
    }

    void PlayFindBossVoiceSound()
    {
        AudioClip voice = ResourceManager.Instance.LoadVoice(GameData.girls.voiceFileName(GameData.playingCards.GetGirlIdx(GlobalVariables.Instance.CardIdxz[0])), AudioManager.FindBossVoicePostFix());
        AudioManager.Instance.playVoiceSound(voice, 2f);
    }
}

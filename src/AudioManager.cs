/*
 * Plays all game audio from one persistent object: a single looping background-music source, plus
 * short-lived sources for effects and voices that are created as child objects. Background music
 * runs through a per-frame state machine in Update, so playBGM and stopBGM only queue a clip or
 * request a fade, and the change happens over the following frames. Effect and voice calls share
 * SoundEffectList and ClipPlayingThisFrame. Update clears the per-frame counts and destroys each
 * listed source that has stopped playing. The static postfix helpers build random two-digit
 * suffixes, and PlayEnemyHitClip cycles through a fixed clip array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;
    /// <summary>
    /// When no instance exists, this instantiates the AudioManager prefab from Resources and takes
    /// its AudioManager component; later reads return that same component.
    /// </summary>
    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject instanceObject = Instantiate(Resources.Load("Prefabs/Manager/AudioManager")) as GameObject;
                instanceObject.name = "AudioManager"; 
                instance = instanceObject.GetComponent<AudioManager>();
            }
            return instance;
        }
    }

    // Setting
    public float SoundEffectVolume { 
        get { return soundEffectVolume; } 
        // Also pushes the value to NGUITools.soundVolume. Sources already playing keep their
        // volume until UpdateSEVolumeToSource runs, and new effects read the value through this
        // property.
        set {
            soundEffectVolume = value;
            NGUITools.soundVolume = soundEffectVolume;
        }
    }

    public float BackGroundMusicVolume {
        get { return backGroundMusicVolume; }
        // Applied at once through ApplyChangeBGMVolume, so the new level is still scaled by the
        // current fade: setting 0.8 during a fade-in at volumeFade 0.5 gives the source 0.4.
        set { 
            backGroundMusicVolume = value;
            ApplyChangeBGMVolume();
        }
    }

    public float CharacterVoiceVolume {
        get { return characterVoiceVolume; }
        // Only stored; playVoiceSound reads it when it creates a source, so voices already playing
        // are unaffected.
        set { characterVoiceVolume = value; }
    }


    private float soundEffectVolume = 0.5f; // 현재 효과음의 크기를 나타냅니다. 
    private float backGroundMusicVolume = 0.4f; // 현재 배경 소리의 크기를 나타냅니다. 
    private float characterVoiceVolume = 0.5f; // 캐릭터 보이스의 크기를 나타냅니다.

    [HideInInspector] public AudioSource BGMSource = null;  // BGM이 재생될 소스를 저장합니다.

    /// <summary>
    /// Holds every effect, voice and repeating source created here; Update removes and destroys
    /// each one once isPlaying turns false.
    /// </summary>
    [HideInInspector] public List<AudioSource> SoundEffectList = new List<AudioSource>(); // 현재 재생중인 효과음들의 소스를 저장합니다. 

    enum BGMState { Stop, FadeIn, Play, FadeOut };
    
    /// <summary>
    /// Changes only inside Update: Stop starts a queued clip, FadeIn raises volumeFade to 1, Play
    /// holds, and FadeOut lowers it to 0 and returns to Stop.
    /// </summary>
    private BGMState bgmState; // 현재 재생되고 있는 BGM의 상태를 나타냅니다. 
    /// <summary>
    /// Multiplier from 0 to 1 that ApplyChangeBGMVolume applies to backGroundMusicVolume.
    /// </summary>
    private float volumeFade; // bgm 볼륨페이드 
    /// <summary>
    /// Picked up only while the state is Stop; a value set in any other state waits until a
    /// fade-out finishes.
    /// </summary>
    private AudioClip nextClip;     // 다음 곡 차례.
    private AudioClip lastClip;     // 마지막으로 시작한 곡.

    /// <summary>
    /// Rate in volumeFade units per second, so a full fade in or out takes 1 / 1.5, about 0.67
    /// seconds.
    /// </summary>
    private float volumeFadePerSec = 1.5f; // 몇초에 한번씩 BGM 볼륨을 줄일지 결정합니다. 

    /// <summary>
    /// Counts how many sources each clip has started since the last Update; playSoundEffect and
    /// playVoiceSound refuse a clip whose count is already 2.
    /// </summary>
    public Dictionary<AudioClip, int> ClipPlayingThisFrame = new Dictionary<AudioClip, int>();
    private float voiceTime = 0.0f;

    public AudioClip[] EnemyHitClips;
    int enemyHitClipIdx;

    void Awake()
    {        
        // Assigning here lets the lazy Instance getter return this object without loading the
        // prefab.
        instance = this;
        // Keeps the manager and its child audio sources alive across scene loads.
        DontDestroyOnLoad(this.gameObject);                
    }    

	// Use this for initialization
	void Start () 
    {        
        NGUITools.soundVolume = soundEffectVolume;
        // Calling GetAudioSource here creates the BGM child source at startup.
        GetAudioSource().volume = backGroundMusicVolume;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (voiceTime > 0)
        {
            voiceTime -= Time.deltaTime;
        }

        // 플레이를 끝낸 사운드이펙트 소스는 삭제 목록에 저장합니다. 
        ClipPlayingThisFrame.Clear();
        // i advances only when a source is kept, because RemoveAt shifts the next source into slot
        // i.
        int i = 0;
        while(i < SoundEffectList.Count)
        {            
            AudioSource source = SoundEffectList[i];

            if (source.isPlaying == false)
            {
                SoundEffectList.RemoveAt(i);
                // Stopped sources lose their whole child GameObject here, including repeating ones
                // stopped through StopSoundEffect.
                DestroyObject(source.gameObject);
            }
            else
            {
                i++;
            }
        }

        // BGM 는 서서히 페이드 효과를 보이도록 합니다. 
        switch (bgmState)
        {
            case BGMState.Stop:
                {
                    // A queued clip starts from silence: volumeFade is reset to 0 and applied
                    // before Play, so the first frame is not heard at full volume.
                    if (nextClip != null)
                    {
                        GetAudioSource().clip = nextClip;
                        lastClip = nextClip;
                        nextClip = null;
                        bgmState = BGMState.FadeIn;
                        volumeFade = 0.0f;
                        this.ApplyChangeBGMVolume();
                        GetAudioSource().Play();
                    }
                    else GetAudioSource().clip = null;
                    break;
                }
            case BGMState.FadeIn: {
                    // At volumeFadePerSec 1.5 and 60 frames per second, each frame adds 0.025, so
                    // the fade reaches 1 after 40 frames.
                    volumeFade += Time.deltaTime * volumeFadePerSec;
                    if (volumeFade >= 1.0f)
                    {
                        // Clamped so the source volume never exceeds backGroundMusicVolume.
                        volumeFade = 1.0f;
                        bgmState = BGMState.Play;
                    }
                    this.ApplyChangeBGMVolume();
                    
                    break;
                }
            case BGMState.Play: break; // 스테이지가 끝나기전까지 Play 상태를 유지함. 
            case BGMState.FadeOut: {

                    volumeFade -= Time.deltaTime * volumeFadePerSec;
                    if (volumeFade <= 0.0f)
                    {
                        volumeFade = 0.0f;
                        // Stopping here, at zero volume, avoids an audible cut. On the next Update
                        // the Stop case starts nextClip if one was queued.
                        GetAudioSource().Stop();
                        bgmState = BGMState.Stop;
                    }
                    this.ApplyChangeBGMVolume();
                    

                    break; }
        }
        
    }

    private void ApplyChangeBGMVolume()
    {
        // Example: backGroundMusicVolume 0.4 and volumeFade 0.5 give a source volume of 0.2.
        GetAudioSource().volume = backGroundMusicVolume * volumeFade;
    }

    public void UpdateSEVolumeToSource()
    {
        // Sets each listed source to the plain effect volume. This replaces any per-call volume
        // multiplier, and it also replaces the CharacterVoiceVolume level that voice sources
        // started with.
        for (int i = 0; i < SoundEffectList.Count; i++) {
            AudioSource source = SoundEffectList[i];
            if (source != null)
            {
                source.volume = soundEffectVolume;
            }
        }
    }

    // BGM 정지하기
    public void stopBGM()
    {
        // With nextClip cleared, the fade-out ends in Stop with nothing to start, and the Stop
        // case then unassigns the source clip.
        this.nextClip = null;
        bgmState = BGMState.FadeOut;
    }

    // BGM 재생하기
    public void playBGM()
    {
        // Requeues the last started clip; takes effect only once the state reaches Stop.
        this.nextClip = lastClip;                
    }

    // BGM 재생하기
    public void playBGM(AudioClip clip)
    {
        // A different clip first fades the current one out, then plays once the state reaches
        // Stop. The same clip is only queued while fading out or stopped, and it restarts after
        // silence. While it is fading in or playing, it keeps going untouched.
        if (GetAudioSource().clip != clip)
        {
            nextClip = clip;
            bgmState = BGMState.FadeOut;
        } else if (bgmState == BGMState.FadeOut || bgmState == BGMState.Stop) {
            nextClip = clip;
        }
    }

    // BGM 재생하기
    public void playBGM(AudioClipName clipName)
    {
        // Loads the clip named by clipName.clipName through ResourceManager, then follows the same
        // fade rules as playBGM(AudioClip).
        AudioClip clip = ResourceManager.Instance.LoadBGM(clipName.clipName);
        this.playBGM(clip);
    }
    

    // BGM을 플레이하는 주체를 오브젝트로 생성한다. 추후 3D 음향일 경우 연산하기 쉽도록.
    public AudioSource GetAudioSource()
    {
        // Created lazily, so every BGM path can call this regardless of setup order. The source is
        // a looping child of this object with linear rolloff up to 2000 units.
        if (BGMSource == null)
        {
            GameObject instanceOject = new GameObject();
            instanceOject.transform.parent = transform;

            BGMSource = instanceOject.AddComponent<AudioSource>();
            BGMSource.maxDistance = 2000;
            BGMSource.loop = true;
            BGMSource.rolloffMode = AudioRolloffMode.Linear;
            BGMSource.volume = backGroundMusicVolume;
        }
        return BGMSource;
    }

    // 음성을 플레이하는 주체를 오브젝트로 생성한다. 추후 3D 음향일 경우 연산하기 쉽도록.
    public void playVoiceSound(AudioClip clip, float volume = 1f)
    {
        // Set to 2 seconds on every call, even for a null or rejected clip; Update counts it down.
        voiceTime = 2f;
        if (clip == null)
        {
            return;
        }

        // Per-frame limit: the first call for a clip adds a count of 1, the second raises it to 2,
        // and any further call in that frame returns without playing.
        if (ClipPlayingThisFrame.ContainsKey(clip) && ClipPlayingThisFrame[clip] > 1)
        {
            return;
        }
        else if (ClipPlayingThisFrame.ContainsKey(clip))
        {
            ClipPlayingThisFrame[clip]++;
        }
        else
        {
            ClipPlayingThisFrame.Add(clip, 1);
        }

        GameObject instanceObject = new GameObject();
        instanceObject.transform.parent = transform;

        AudioSource newSource = instanceObject.AddComponent<AudioSource>();
        newSource.clip = clip;
        newSource.loop = false;
        // Example: CharacterVoiceVolume 0.5 with volume 0.6 plays at 0.3.
        newSource.volume = this.CharacterVoiceVolume * volume;
        newSource.maxDistance = 2000;
        newSource.rolloffMode = AudioRolloffMode.Linear;
        newSource.Play();

        // Listed with the effects, so Update destroys it when it finishes and
        // UpdateSEVolumeToSource reaches it.
        this.SoundEffectList.Add(newSource);
    }

    // 사운드를 플레이하는 주체를 오브젝트로 생성한다. 추후 3D 음향일 경우 연산하기 쉽도록.
    public void playSoundEffect(AudioClip clip, float volume = 1f)
    {
        // Null clips are ignored, and the per-frame check below allows at most two starts of one
        // clip between Updates.
        if (clip == null)
        {
            return;
        }

        if (ClipPlayingThisFrame.ContainsKey(clip) && ClipPlayingThisFrame[clip] > 1)
        {
            return;
        }
        else if (ClipPlayingThisFrame.ContainsKey(clip))
        {
            ClipPlayingThisFrame[clip]++;
        }
        else
        {
            ClipPlayingThisFrame.Add(clip, 1);
        }
        
        GameObject instanceObject = new GameObject();
        instanceObject.transform.parent = transform;

        AudioSource newSource = instanceObject.AddComponent<AudioSource>();
        newSource.clip = clip;
        newSource.loop = false;

        // Scaled per call: SoundEffectVolume 0.5 with volume 0.5 plays at 0.25.
        newSource.volume = this.SoundEffectVolume * volume;

        newSource.maxDistance = 2000;
        newSource.rolloffMode = AudioRolloffMode.Linear;
        newSource.Play();

        this.SoundEffectList.Add(newSource);

    }

    // 사운드를 플레이하는 주체를 오브젝트로 생성한다. 추후 3D 음향일 경우 연산하기 쉽도록.
    public void playSoundEffect(string clipName)
    {
        // A null result from ResourceManager plays nothing. Otherwise the clip goes through the
        // same per-frame limit with volume multiplier 1.
        AudioClip clip = ResourceManager.Instance.LoadSounds(clipName);
        if (clip != null)
        {
            this.playSoundEffect(clip);
        }

    }

    // 사운드를 플레이하는 주체를 오브젝트로 생성한다. 추후 3D 음향일 경우 연산하기 쉽도록.
    public void playSoundEffect(AudioClipName clipName)
    {
        this.playSoundEffect(clipName.clipName);
    }

    // 사운드를 반복재생하는 주체를 오브젝트로 생성한다. 추후 3D 음향일 경우 연산하기 쉽도록.
    public AudioSource PlaySoundEffectRepeat(AudioClip clip)
    {
        // Skips the per-frame limit and loops until a caller stops it; the returned source is the
        // handle to pass to StopSoundEffect.
        GameObject instanceOject = new GameObject();
        AudioSource newSource = instanceOject.AddComponent<AudioSource>();
        newSource.clip = clip;
        newSource.loop = true;
        newSource.volume = this.SoundEffectVolume;
        newSource.pitch = 1f;
        newSource.maxDistance = 2000;
        newSource.rolloffMode = AudioRolloffMode.Linear;

        newSource.transform.parent = this.transform;
        newSource.transform.localPosition = new Vector3(0,0,0);
        
        newSource.Play();

        this.SoundEffectList.Add(newSource);
        return newSource;
    }

    // 사운드 이펙트의 플레이를 중지시킨다. 
    public void StopSoundEffect(AudioSource source)
    {
        // Only stops playback. The next Update sees isPlaying false and removes and destroys the
        // source if it is in SoundEffectList.
        source.Stop();
    }

    public static string MissionStartVoicePostFix()
    {
        // Random.Range with integers excludes the upper bound, so pick is 1, 2 or 3, and the
        // {0:00} format pads it to _01, _02 or _03. Each later postfix method uses the next block
        // of three numbers, ending with 28 to 30.
        int pick = UnityEngine.Random.Range(1, 4);
        return String.Format("_{0:00}", pick);
    }

    public static string TouchVoicePostFix()
    {
        // Picks 4, 5 or 6, giving _04 to _06.
        int pick = UnityEngine.Random.Range(4, 7);
        return String.Format("_{0:00}", pick);
    }

    public static string HitVoicePostFix()
    {
        int pick = UnityEngine.Random.Range(7, 10);
        return String.Format("_{0:00}", pick);
    }

    public static string CrashEnemyVoicePostFix()
    {
        int pick = UnityEngine.Random.Range(10, 13);
        return String.Format("_{0:00}", pick);
    }

    public static string GameOverVoicePostFix()
    {
        int pick = UnityEngine.Random.Range(13, 16);
        return String.Format("_{0:00}", pick);
    }

    public static string AttackSkillVoicePostFix()
    {
        int pick = UnityEngine.Random.Range(16, 19);
        return String.Format("_{0:00}", pick);
    }

    public static string SupportSkillVoicePostFix()
    {
        int pick = UnityEngine.Random.Range(19, 22);
        return String.Format("_{0:00}", pick);
    }

    public static string RecoverySkillVoicePostFix()
    {
        int pick = UnityEngine.Random.Range(22, 25);
        return String.Format("_{0:00}", pick);
    }

    public static string FindBossVoicePostFix()
    {
        int pick = UnityEngine.Random.Range(25, 28);
        return String.Format("_{0:00}", pick);
    }

    public static string MissionClearVoicePostFix()
    {
        int pick = UnityEngine.Random.Range(28, 31);
        return String.Format("_{0:00}", pick);
    }

    public void PlayEnemyHitClip()
    {
        // Requires a non-empty EnemyHitClips, since the first call reads index 0.
        AudioClip clip = EnemyHitClips[enemyHitClipIdx];
        playSoundEffect(clip);
        // Round-robin: with three clips the index runs 0, 1, 2, 0. The chosen clip still obeys the
        // per-frame limit of playSoundEffect.
        enemyHitClipIdx = (enemyHitClipIdx + 1) % EnemyHitClips.Length;
    }
}

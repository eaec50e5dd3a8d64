/*
 * Scrolls a fixed set of three Background pieces and a row of clouds each frame, feeding the
 * pieces their next BackgroundData from a BackgroundAsset list. Init loads the asset and primes
 * the pieces through NextData. The NextData getter advances an index and a pass counter, and it
 * flags the final entry of the final pass. Update eases the base speed toward mSpeed and scales it
 * by the asset speed and the pattern wave speed. After the final entry, Update instead slows the
 * speed to zero.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{
    private float speed = 0;
    public Background[] backgrounds;
    public float startPosition;

    private int currentIndex;
    private int currentRepeat;
    public bool IsLast { get; private set; }
    private int backgroundCount;
    private float scrollSpeed = 0.5f;

    public Transform[] Clouds;
    private static readonly int cloudMin = -17;
    private static readonly int cloudMax = 11;

    public BackgroundData NextData
    {
        get
        {
            // Every read advances the position, and currentIndex starts at -1, so the first read
            // returns entry 0. With 4 entries and repeatCount 2, reads return entries 0 to 3
            // twice, then entry 0 again with scrollSpeed set to 0. A repeatCount of 0 or less
            // loops forever.
            if (++currentIndex >= backgroundCount)
            {
                if (assetBackground.repeatCount > 0)
                {
                    if (++currentRepeat >= assetBackground.repeatCount)
                    {                        
                        scrollSpeed = 0;
                        return listBackgroundData[0];
                    }
                }
                currentIndex = 0;
            }

            // Marks the last entry of the last pass; in the example above, the eighth read sets
            // IsLast.
            if (currentIndex + 1 >= backgroundCount && assetBackground.repeatCount > 0 && currentRepeat + 1 >= assetBackground.repeatCount)
            {
                IsLast = true;
            }

            return listBackgroundData[currentIndex];
        }
    }
    
    protected List<BackgroundData> listBackgroundData;
    public List<BackgroundData> Backgrounds { 
        get { return listBackgroundData; }
        private set { } 
    }
    public BackgroundAsset assetBackground;

    private static BackgroundManager instance;
    public static BackgroundManager Instance
    {
        get
        {
            if (instance == null)
            {
                // Looked up by object name only when no Awake has assigned the field; OnDestroy
                // clears it, so the next access searches again.
                instance = GameObject.Find("BackgroundManager").GetComponent<BackgroundManager>();
            }
            return instance;
        }
        private set {}
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

	// Use this for initialization
	void Start () {
        nowPause = false;
	}
    
    private bool nowPause;
    public void Pause()
    {
        nowPause = true;
    }

    public void Resume()
    {
        nowPause = false;
    }

    [HideInInspector] public float mSpeed = 2f;
    [HideInInspector] public float accelSpeed = 1f;
    private float mCalcSpeed = 2f;
    private float cloudSpeed = 2f;
    public void Init(BackgroundAsset asset)
    {
        assetBackground = asset;
        scrollSpeed = assetBackground.speed;
        listBackgroundData = assetBackground.listBackgroundData;

        backgroundCount = listBackgroundData.Count;
        // Set to -1 so that the first NextData read lands on entry 0.
        currentIndex = -1;
        currentRepeat = 0;
        IsLast = false;

        // Requires at least three elements in backgrounds; each is primed with the next entry in
        // sequence.
        for (int i = 0; i < 3; i++)
        {
            backgrounds[i].Init(i, NextData);
        }
    }

    void Update()
    {
        if (nowPause) return;               // 게임이 중지되있으면 배경도 스톱

        float delta = Time.deltaTime;

        if (mSpeed < mCalcSpeed)
        {
            // Easing down: with accelSpeed 1, going from 4 to 2 takes two seconds.
            mCalcSpeed = Mathf.Clamp(mCalcSpeed - accelSpeed * delta, mSpeed, float.MaxValue);
        }
        else if (mSpeed > mCalcSpeed)
        {
            // Clamping to a maximum of mSpeed stops accelerating at the target, so speed rises
            // by accelSpeed per second without passing the target.
            mCalcSpeed = Mathf.Clamp(mCalcSpeed + accelSpeed * delta, float.MinValue, mSpeed);
        }

        if (IsLast)
        {
            // Once IsLast is set, speed falls by 1 per second to 0, ignoring the eased speed.
            speed = Mathf.Clamp(speed - delta, 0, float.MaxValue);
        }
        else if (PatternManager.Instance != null)
        {
            speed = mCalcSpeed * scrollSpeed * PatternManager.Instance.WaveSpeed;
        }
        else {            
            speed = mCalcSpeed * scrollSpeed;
        }

        foreach (Background background in backgrounds)
        {
            background.Move(delta, speed);
        }
        
        float waveSpeed = PatternManager.Instance != null ? PatternManager.Instance.WaveSpeed : 1f;
        for (int i = 0; i < Clouds.Length; i++)
        {
            Clouds[i].localPosition += new Vector3(0, 0, delta * cloudSpeed * waveSpeed);
            if (Clouds[i].localPosition.z > cloudMax)
            {
                // Wraps by the full 28-unit span and keeps the overshoot, so z 11.3 becomes -16.7.
                Clouds[i].localPosition += new Vector3(0, 0, cloudMin - cloudMax);
            }
        }
    }

}

/*
 * Plays the boss entrance. ShowCutscene picks the HP-bar elemental icon from the boss's element,
 * then starts a coroutine that shows the warning object until its animation stops. After that it
 * slows the scrolling background and reveals the boss HP bar. Awake publishes the component
 * through a static Instance, so other code reaches the most recently awakened one.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 보스 컷씬
/// </summary>
public class BossCutScene : MonoBehaviour {
    static public BossCutScene Instance { get; private set; }
    public GameObject warning;
    public GameObject info;
    public UILabel AttackLabel;

    public UILabel ElementalLabel;
    public UISprite ElementalSprite;
    public UITexture GirlTexture;
    public UITexture PlaneTexture;
    public GameObject BossHPBarObj;
    public UISprite ElementalForHPBarSprite;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
    }

    public void ShowCutscene(string name, Elemental elemental, int AttackPower)
    {
        // None and any unrecognized value get the same icon, and only the unrecognized case also
        // logs an error.
        switch (elemental)
        {
            case Elemental.None:
                ElementalForHPBarSprite.spriteName = "ability06";
                break;
            case Elemental.Red:
                ElementalForHPBarSprite.spriteName = "ability01";
                break;
            case Elemental.Yellow:
                ElementalForHPBarSprite.spriteName = "ability02";
                break;
            case Elemental.Blue:
                ElementalForHPBarSprite.spriteName = "ability03";
                break;
            case Elemental.Green:
                ElementalForHPBarSprite.spriteName = "ability04";
                break;
            case Elemental.Purple:
                ElementalForHPBarSprite.spriteName = "ability05";
                break;
            default:
                ElementalForHPBarSprite.spriteName = "ability06";
                DebugEx.LogError("invalid elemental");
                break;
        }
        StartCoroutine (Play ());
    }

    IEnumerator Play()
    {
        warning.SetActive(true);
        warning.GetComponent<Animation>().Play();
        // This check runs once per frame, so the warning is hidden only after its clip has
        // finished.
        while (warning.GetComponent<Animation>().isPlaying)
            yield return null;
        warning.SetActive(false);

        //배경 가속 해재
        var backgroundManager = GameObject.Find("BackgroundManager").GetComponent<BackgroundManager>();
        // The scene needs an active object named BackgroundManager, because GameObject.Find
        // returns null when there is none and the component lookup would then throw.
        backgroundManager.mSpeed = 0.3f;
        backgroundManager.accelSpeed = 1f;

        BossHPBarObj.SetActive(true);
    }

}

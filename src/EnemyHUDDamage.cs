/*
 * Pooled floating damage number for enemies. SetDamage picks the digit sprite prefix from the
 * element, writes the number and chooses one of three animation clips from the ratio r. Show then
 * activates the object near a target and plays that clip, and Update despawns it into the "HUD"
 * pool when playback ends. SetDamage must be called before Show, because Show plays whatever
 * clipName holds, and clipName starts empty.
 */
using UnityEngine;
using System;

public class EnemyHUDDamage : MonoBehaviour {
	
	const float lifeTime = 1.0f;

	public UISpriteLabel spriteLabel;
	UnitHUD hud;
	Transform tm;
    bool isInit;
	Vector3 position;
    float currentLifeTime;
    string clipName = string.Empty;
	
    static readonly string BluePrefix = "num_blue_";
    static readonly string RedPrefix = "num_red_";
    static readonly string GreenPrefix = "num_green_";
    static readonly string YellowPrefix = "num_yellow_";
    static readonly string PurplePrefix = "num_pupple_";

    static readonly string clipNameNormal = "EnemyHUDDamage_Show";
    static readonly string clipNameBig = "EnemyHUDDamage_Show_Big";
    static readonly string clipNameSmall = "EnemyHUDDamage_Show_Small";

    static bool direction = true;


	void Start () {
		
        if (isInit == false)
            Init();
		
	}
	
    void Init()
    {
        hud = GetComponent<UnitHUD>();
        tm = transform;
        isInit = true;
    }

	void Update () {
        
        if (GetComponent<Animation>().isPlaying == false)
        {
            PoolManager.Pools["HUD"].Despawn(tm);
        }
	}

    /// <summary>
    /// An element outside the five handled ones only logs an error and keeps the previous prefix,
    /// so a reused object keeps the last element's digit sprites.
    /// </summary>
    void SetElemental(Elemental elemental)
    {
        
        if (elemental == Elemental.Red)
        {
            spriteLabel.prefix = RedPrefix;
        }
        else if (elemental == Elemental.Blue)
        {
            spriteLabel.prefix = BluePrefix;
        }
        else if (elemental == Elemental.Green)
        {
            spriteLabel.prefix = GreenPrefix;
        }
        else if (elemental == Elemental.Yellow)
        {
            spriteLabel.prefix = YellowPrefix;
        }
        else if (elemental == Elemental.Purple)
        {
            spriteLabel.prefix = PurplePrefix;
        }
        else
        {
            DebugEx.LogError("unknown Elemental");
        }
    }
    
	public void SetDamage(Elemental elemental,int damage,float r)
    {
        if (isInit == false)
            Init();
        
        SetElemental(elemental);
		spriteLabel.SetText(damage.ToString());

        transform.localScale = new Vector3(0.5f, 0.5f, 1);
        
        // Thresholds on r: above 1.05 plays the big clip, below 0.9 the small one, and anything
        // from 0.9 to 1.05 inclusive the normal one. For example, r = 1.2 gives big and r = 0.95
        // gives normal.
        if (r > 1.05f)
        {
            clipName = clipNameBig;
        }
        else if(r < 0.9f)
        {
            clipName = clipNameSmall;
        }
        else
        {
            clipName = clipNameNormal;
        }
    }

    public void Show(Transform target)
    {
        if (isInit == false)
            Init();

        gameObject.SetActive(true);
		hud.SetPosition(target, new Vector3(UnityEngine.Random.Range(-0.08f,0.08f),UnityEngine.Random.Range(-0.08f,0.08f),0));
        hud.target = null;//재사용 될 경우 없어지기 때문에

        GetComponent<Animation>().Play(clipName);
    }

    private static bool GetDirection()
    {
        direction = !direction;
        return direction;
    }
}

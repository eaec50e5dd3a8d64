/*
 * Keeps the weapon-power and cooldown multipliers for the current play session and keeps the skill
 * button showing the bomb count that UserData holds. Start calls Init, which reads the bombs first
 * and then sets each multiplier from GlobalVariables' in-game item list. Awake publishes the
 * static instance and OnDestroy clears it, so callers must not use it before Awake or after
 * destruction.
 */
using UnityEngine;

public class ItemManager : MonoBehaviour {
	public SkillBtnUI skillBtnUI;

	static ItemManager instance;
	public static ItemManager Instance { get{ return instance; } private set {}}

	public float MainWeaponPowerUp = 1f;			// 24_Tile: 33_MainWeaponUp.png, 유물효과(1.7배)
	public float SubWeaponPowerUp = 1f;				// 24_Tile: 34_SubWeaponUp.png
	public float CoolTimeReduce = 1f;				// 24_Tile: 35_CoolTimeReduce.png
	int sendedMsg = 0;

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
		Init();
	}
	
	void Init()
	{
		UpdateBombNum();

		// All three values go back to 1 before the item checks, so a multiplier changes only while
		// its item is in the list; with a null list all stay at 1.
		MainWeaponPowerUp = 1f;
		SubWeaponPowerUp = 1f;
		CoolTimeReduce = 1f;
		if (GlobalVariables.Instance.IngameItems != null) {
			// Item index 33	// 24_Tile: 33_MainWeaponUp.png, 유물효과(1.7배)
			if (GlobalVariables.Instance.IngameItems.Contains(33))
				MainWeaponPowerUp = 1.7f;
			// Item index 34	// 24_Tile: 34_SubWeaponUp.png
			if (GlobalVariables.Instance.IngameItems.Contains(34))
				SubWeaponPowerUp = 1.7f;
			// Item index 35	// 24_Tile: 35_CoolTimeReduce.png
			if (GlobalVariables.Instance.IngameItems.Contains(35))
				CoolTimeReduce = 0.9f;
		}
	}

	public bool UseBomb()
	{
		bool result = UserData.Instance.UseItemBomb();

		// The count is refreshed even when UseItemBomb returns false, so the button always matches
		// the stored count after a use attempt.
		UpdateBombNum();

		return result;
	}

	public void SendUseBomb(int idx)
	{
	}

	public void UpdateBombNum()
	{
		BombNum = UserData.Instance.GetNumItemBomb();
		// skillBtnUI must be assigned in the inspector, because Init calls this before anything
		// else.
		skillBtnUI.SetNum(BombNum);
	}

	public int BombNum
	{
		private set;
		get;
	}
}

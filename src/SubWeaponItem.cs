/*
 * Pickup that shows the current plane's sub weapon at a level derived from the plane's luck, and
 * grants that weapon level when absorbed. It remembers which plane was selected at spawn and
 * despawns itself if the selection changes.
 */
using UnityEngine;

public class SubWeaponItem : Item
{
	private SubWeapon subWeapon;
	private int level;

	public GameObject[] SubWeaponObjs;
	public GameObject[] levels;

	/// <summary>
	/// -1 until Init records the selection.
	/// </summary>
	int selectedPlaneIdx = -1;
	
	public override void Init(Vector3 position, Vector3 velOffset)
	{
		base.Init(position, velOffset);

		subWeapon = (SubWeapon)Player.Instance.playerPlane.PlaneData.SubWeapon;
		selectedPlaneIdx = PlayerPlanes.Instance.SelectedPlaneIdx;
		int luck = Player.Instance.playerPlane.PlaneData.Luck;

		SetLevel(LevelFromLuck(luck));

		// Only the object whose index equals the SubWeapon enum value is shown.
		for (int i = 0; i < SubWeaponObjs.Length; i++)
		{
			if (i == (int)subWeapon)
				SubWeaponObjs[i].SetActive(true);
			else SubWeaponObjs[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Example: luck 25 gives 3, plus one more with chance 5/9, because Random.Range(0, 9) yields 0
	/// to 8. Luck ending in 9 always adds one.
	/// </summary>
	private int LevelFromLuck(int luck)
	{
		int level = luck / 10 + 1;
		if (luck % 10 > UnityEngine.Random.Range(0, 9)) level++;
		return level;
	}
	
	//실제 드랍된 무기의 레벨을 정함
	private void SetLevel(int level)
	{
		this.level = level;
		
		for (int i = 0; i < levels.Length; i++)
		{
			// levels is indexed from level 1, so a level above levels.Length leaves none shown.
			if (i == level - 1) levels[i].SetActive(true);
			else levels[i].SetActive(false);
		}
	}
	
	protected override void Update()
	{
		base.Update();

		if (selectedPlaneIdx != PlayerPlanes.Instance.SelectedPlaneIdx)
		{
			velocity.Set(0, 0, 0);
			PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Despawn(tm);
		}
	}

	protected override void Absorb()
	{
		Player.Instance.GetSubWeapon(level);
		velocity.Set(0, 0, 0);
	}
}

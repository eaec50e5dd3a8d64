// The game's squad plane slot: the card's plane data, hit points, its bullet launcher, model
// and wingman escort.
using UnityEngine;

public class PlayerPlane : MonoBehaviour
{
	public PlayerBulletLauncher launcher;
	public GameObject planeObj;
	public GameObject wingmanObj;
	public int baseHP = 100;

	public PlayerPlaneData PlaneData { get; private set; }
	public int HP { get; private set; }
	public int CurHP { get; set; }

	public int Idx { get { return PlaneData != null ? PlaneData.Idx : -1; } }
	public Elemental elemental { get { return PlaneData != null ? PlaneData.Elemental : Elemental.None; } }
	public PlaneType PlaneType { get { return (PlaneType)PlaneData.AttackType; } }
	//! One main shot's damage at the current bullet level
	public float Damage { get { return launcher.Damage; } }

	//! An empty or locked slot (null data) has no HP, so it never counts as alive
	public void Init(PlayerPlaneData data)
	{
		PlaneData = data;
		HP = data != null ? baseHP : 0;
		CurHP = HP;
		if (data != null)
			launcher.SetBulletType(data);
		launcher.Stop();
		wingmanObj.SetActive(false);
	}

	//! Shows the wingman escort when the card has one
	public void PlayWingman()
	{
		wingmanObj.SetActive(PlaneData != null && PlaneData.Wingman != null && PlaneData.Wingman.nIdx >= 0);
	}
}

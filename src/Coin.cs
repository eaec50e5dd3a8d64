/*
 * Item subtype whose pickup adds its point value to the player's coins instead of granting an
 * item.
 */
using System;
using UnityEngine;

public class Coin : Item
{
	public int point;
	public NcSpriteAnimation spriteAnimation;

	protected override void Update()
	{
		if (PatternManager.Instance.NowPause)
			return;

		base.Update();
	}

	public override void Init(Vector3 position, Vector3 velOffset)
	{
		base.Init(position, velOffset);

		// Random.Range with int arguments excludes the upper bound, so the frame rate is 16 to 23.
		if (spriteAnimation != null)
			spriteAnimation.m_fFps = UnityEngine.Random.Range(16, 24);
	}

	/// <summary>
	/// Replaces the base pickup entirely, so Player.GetItem is not called for coins.
	/// </summary>
	protected override void Absorb()
	{
		this.velocity.Set(0, 0, 0);
		Player.Instance.AddCoin(point);
	}
}

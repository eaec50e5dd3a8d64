// The game's card upgrade material cost: each material costs the base card's upgrade money
// (PlayingCardGameData.GetUpgradeNeedMoney of its level) once per star of the base card.
public class UpgradeMaterialCostGameData
{
	public int GetCost(int star, int level)
	{
		return star * GameData.playingCards.GetUpgradeNeedMoney(level);
	}
}

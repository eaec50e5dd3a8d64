// The game's reward entry shown by reward widgets: a reward type (RewardType/ItemClass
// numbers), the item or card idx, the amount, and the item info idx (-1 when none).
public class RewardData
{
	public int type;
	public int idx;
	public int amount;
	public int itemInfoIdx;

	public RewardData(int type, int idx, int amount, int itemInfoIdx)
	{
		this.type = type;
		this.idx = idx;
		this.amount = amount;
		this.itemInfoIdx = itemInfoIdx;
	}
}

// The in-battle plane data: what one deck card flies with, taken from its PlayingCardInfoz row
// (attack type = plane type, element, bullet style and timing, skills) and its passive skill.
public class PlayerPlaneData
{
	//! 패시브 스킬로 오르는 값 (비율, 0.1 = 10%)
	public class PassiveValues
	{
		public float NormalDamage;
		public float BombDamage;
		public float AllDamage;
		public float GainExp;
		public float GainGhem;
		public bool FullMagnet;
	}

	public PlayingCardInfozData Card { get; private set; }
	public int Level { get; private set; }
	public int Luck { get; private set; }
	public _CardWingman Wingman { get; private set; }
	public UserCardData UserCard { get; private set; }
	public PassiveValues Passive { get; private set; }

	public PlayerPlaneData(PlayingCardInfozData card, int level, int luck, _CardWingman wingman, UserCardData userCard)
	{
		Card = card;
		Level = level;
		Luck = luck;
		Wingman = wingman;
		UserCard = userCard;
		// Passive is created before the passive-skill lookup, so it is never null: a card without
		// a passive row keeps every bonus at zero and FullMagnet false.
		Passive = new PassiveValues();
		PassiveSkillInfozData passive = GameData.passiveSkillInfoz.GetPassiveSkill(card.nPassiveSkillIdx1);
		if (passive == null) return;
		// At most one bonus is set, chosen by the row's nType. AllDamageAndDamagePerCrash fills
		// only AllDamage, FullMagnet ignores fValue, and any type not listed leaves every field at
		// its default.
		switch ((PassiveSkillType)passive.nType)
		{
		case PassiveSkillType.NormalDamage: Passive.NormalDamage = passive.fValue; break;
		case PassiveSkillType.BombDamage: Passive.BombDamage = passive.fValue; break;
		case PassiveSkillType.AllDamageAndDamagePerCrash: Passive.AllDamage = passive.fValue; break;
		case PassiveSkillType.GainExp: Passive.GainExp = passive.fValue; break;
		case PassiveSkillType.GainGhem: Passive.GainGhem = passive.fValue; break;
		case PassiveSkillType.FullMagnet: Passive.FullMagnet = true; break;
		}
	}

	/// <summary>
	/// These properties read the table row on every access, so they follow Card. Card must be
	/// non-null, because the constructor already dereferences it to find the passive skill.
	/// </summary>
	public int Idx { get { return Card.nIdx; } }
	public int Star { get { return Card.nStar; } }
	public int BaseLevel { get { return Card.nBaseLevel; } }
	public int SubWeapon { get { return Card.nSubWeapon; } }
	public int ActiveSkill { get { return Card.nActiveSkillIdx; } }
	/// <summary>
	/// With no UserCard, both skill levels fall back to 1 instead of reading the player's saved
	/// card.
	/// </summary>
	public int activeSkillLevel { get { return UserCard != null ? UserCard.activeSkillLevel : 1; } }
	public int evadeSkillLevel { get { return UserCard != null ? UserCard.evadeSkillLevel : 1; } }
	public int AttackType { get { return Card.nType; } }
	public Elemental Elemental { get { return (Elemental)Card.nElementalType; } }
	public int BulletStyle { get { return Card.nBulletStyle; } }
	public int BulletRepeat { get { return Card.nBulletRepeat; } }
	public float AttackSpeed { get { return Card.fAttackSpeed; } }
	public float ShortDelay { get { return Card.fShortDelay; } }
	public float LongDelay { get { return Card.fLongDelay; } }
	public float BulletDamageFactor { get { return Card.fBulletDamageFactor; } }
}

// The game's set deck skills: a skill (SetDeckInfoz row) is active when every base card it
// lists (nCardIdx0..4, -1 = none) is in the deck. Names and descriptions come from the SetDeckName and
// SetDeckType string tables, by skill idx.
using System.Collections.Generic;

public class SetDeckGameData
{
	public enum SetDeckSkillClass
	{
		Combat = 0,
		Attack = 1,
		Support = 2,
		Epic = 3,
	}

	public class SetDeckSkill
	{
		private SetDeckInfozData data;

		public SetDeckSkill(SetDeckInfozData data)
		{
			this.data = data;
		}

		public int SkillIdx { get { return data.nIdx; } }
		public int Class { get { return data.nClass; } }

		//! 세트 구성 카드 (없으면 -1)
		public int GetCardIdx(int i)
		{
			switch (i)
			{
				case 0: return data.nCardIdx0;
				case 1: return data.nCardIdx1;
				case 2: return data.nCardIdx2;
				case 3: return data.nCardIdx3;
				case 4: return data.nCardIdx4;
				default: return -1;
			}
		}

		public string GetNameString()
		{
			return LanguageData.SetDeckNameString(SkillIdx);
		}

		public string GetDescString()
		{
			return LanguageData.SetDeckTypeString(SkillIdx);
		}

		public bool IsMatched(int[] baseCardIdxz)
		{
			bool any = false;
			for (int i = 0; i < 5; i++)
			{
				int cardIdx = GetCardIdx(i);
				if (cardIdx < 0)
					continue;
				any = true;
				if (System.Array.IndexOf(baseCardIdxz, cardIdx) < 0)
					return false;
			}
			return any;
		}
	}

	private List<SetDeckSkill> skills = new List<SetDeckSkill>();
	private List<SetDeckSkill> sortedSkills = new List<SetDeckSkill>();

	public SetDeckGameData(SetDeckInfoz infoz)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
			skills.Add(new SetDeckSkill(infoz.dataArray[i]));
		sortedSkills.AddRange(skills);
	}

	public int Size { get { return skills.Count; } }
	public int NumSetDeckItem { get { return skills.Count; } }

	public SetDeckSkill GetSetDeckSkill(int skillIdx)
	{
		for (int i = 0; i < skills.Count; i++)
		{
			if (skills[i].SkillIdx == skillIdx)
				return skills[i];
		}
		return null;
	}

	//! 정렬된 목록의 n번째 (1부터)
	public SetDeckSkill GetSortedSetDeckSkill(int n)
	{
		if (n < 1 || n > sortedSkills.Count)
			return null;
		return sortedSkills[n - 1];
	}

	//! 세트 스킬 중 덱의 기본 카드가 모두 갖춰진 것들의 idx
	public int[] GetMatchedSkillIdxs(int[] baseCardIdxz)
	{
		List<int> ret = new List<int>();
		if (baseCardIdxz == null)
			return ret.ToArray();
		for (int i = 0; i < skills.Count; i++)
		{
			if (skills[i].IsMatched(baseCardIdxz))
				ret.Add(skills[i].SkillIdx);
		}
		return ret.ToArray();
	}

	//! 상위 등급(Epic) 먼저, 같은 등급은 idx 순
	public void Sorting_SetDeckSkill()
	{
		sortedSkills.Sort((a, b) => a.Class != b.Class ? b.Class - a.Class : a.SkillIdx - b.SkillIdx);
	}
}

// The game's tutorial step table: the steps are the values of the src enum Tutorial, in order.
using System;

public class TutorialGameData
{
	//! 다음 튜토리얼 단계 (마지막 단계 다음은 Tutorial_None)
	public int NextTutorial(int step)
	{
		foreach (Tutorial t in Enum.GetValues(typeof(Tutorial)))
		{
			if ((int)t > step)
				return (int)t;
		}
		return (int)Tutorial.Tutorial_None;
	}
}

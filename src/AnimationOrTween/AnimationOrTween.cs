/*
 * Declares tween play direction and enable and disable conditions; Direction and DisableCondition
 * both use -1 for reverse, 0 for neutral and 1 for forward.
 */
namespace AnimationOrTween
{
	//! 재생 방향
	public enum Direction
	{
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}

	//! 비활성화 조건
	public enum DisableCondition
	{
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}

	//! 활성화 조건
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}

using UnityEngine;

public abstract class StateMachineBehaviourEx : StateMachineBehaviour
{
	// saved state.
	// default is null.
	protected object currentState = null;
}

/// <summary>
/// StateMachineBehaviourEx with typed states.
/// </summary>
public abstract class StateMachineBehaviourEx<T> : StateMachineBehaviourEx
{
	// accessor of typed currentState.
	public T activeState
	{
		get
		{
			// Casts the stored object, so a value of another type throws.
			return (T)currentState;
		}
		set
		{
			currentState = value;
		}
	}
}

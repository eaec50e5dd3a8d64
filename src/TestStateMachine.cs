/*
 * Manual test of StateMachineBehaviourEx with four states. Start selects A, and OnGUI shows four
 * buttons that set currentState. Each state has Enter, Update and Exit methods that log the
 * state's name, with updates logged through UpdateState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestStateMachine : StateMachineBehaviourEx
{
    /// <summary>
    /// Shared by all states and not reset on a switch, so after 0.7 s in A, B logs after only 0.3 s
    /// more.
    /// </summary>
    float time;

    public enum k
    {
        A = 0,
        B = 1,
        C = 2,
        D = 3,
    }

    // Use this for initialization
	void Start () {
        currentState = k.A;
        time = 0f;
	}
	
    void OnGUI()
    {
        // Buttons are 50 pixel squares in a row from the top-left corner, one per state.
        if (GUI.Button(new Rect(0f, 0f, 50f, 50f), "A"))
        {
            currentState = k.A;
        }

        if (GUI.Button(new Rect(50f, 0f, 50f, 50f), "B"))
        {
            currentState = k.B;
        }

        if (GUI.Button(new Rect(100f, 0f, 50f, 50f), "C"))
        {
            currentState = k.C;
        }

        if (GUI.Button(new Rect(150f, 0f, 50f, 50f), "D"))
        {
            currentState = k.D;
        }
    }

    void UpdateState(k s)
    {
        // Logs at most once per second of accumulated frame time.
        time += Time.deltaTime;
        if (time > 1f)
        {
            // Subtracting keeps the remainder, e.g. 1.02 becomes 0.02, so logs stay one second
            // apart on average.
            time -= 1f;
            DebugEx.Log(s + " Update");
        }
    }

    #region StateA
    IEnumerator A_EnterState()
    {
        DebugEx.Log("A Enter");
        yield return 0;
    }

    void A_Update()
    {
        UpdateState(k.A);
    }

    IEnumerator A_ExitState()
    {
        DebugEx.Log("A Exit");
        yield return 0;
    }
    #endregion

    #region StateB
    IEnumerator B_EnterState()
    {
        DebugEx.Log("B Enter");
        yield return 0;
    }

    void B_Update()
    {
        UpdateState(k.B);
    }

    IEnumerator B_ExitState()
    {
        DebugEx.Log("B Exit");
        yield return 0;
    }
    #endregion

    #region StateC
    IEnumerator C_EnterState()
    {
        DebugEx.Log("C Enter");
        yield return 0;
    }

    void C_Update()
    {
        UpdateState(k.C);
    }

    IEnumerator C_ExitState()
    {
        DebugEx.Log("C Exit");
        yield return 0;
    }
    #endregion

    #region StateD
    IEnumerator D_EnterState()
    {
        DebugEx.Log("D Enter");
        yield return 0;
    }

    void D_Update()
    {
        UpdateState(k.D);
    }

    IEnumerator D_ExitState()
    {
        DebugEx.Log("D Exit");
        yield return 0;
    }
    #endregion
}

// Replacement for NGUI's EventDelegate: a callback kept in a list (UIButton.onClick, UITweener.onFinished...) and run by Execute;
// one set in a scene or prefab names its target component and the public method to call (mTarget, mMethodName), and the
// method's arguments if it takes some (mParameters: [{"obj": "<path>"}]).
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;
    [SerializeField] MonoBehaviour mTarget;
    [SerializeField] string mMethodName;
    [SerializeField] Parameter[] mParameters;

    // NGUI's serialized argument of the method: the object set with it.
    [System.Serializable]
    public class Parameter
    {
        public Object obj;
    }

    public EventDelegate() { }

    public EventDelegate(Callback call) { mCallback = call; }

    public void Execute()
    {
        if (mCallback != null) mCallback();
        else if (mTarget != null && !string.IsNullOrEmpty(mMethodName))
        {
            object[] args = mParameters == null ? new object[0] : System.Array.ConvertAll(mParameters, p => (object)p.obj);
            System.Array.Find(mTarget.GetType().GetMethods(), m => m.Name == mMethodName && m.GetParameters().Length == args.Length).Invoke(mTarget, args);
        }
    }

    // Runs the delegates of the list in order; a callback may change the list (Clear, Add) while it runs.
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate del in list.ToArray())
            if (del != null) del.Execute();
    }

    // Adds the callback unless the list already holds it; returns the list's entry.
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return null;
        foreach (EventDelegate del in list)
            if (del != null && Equals(del.mCallback, callback)) return del;
        EventDelegate ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null) return false;
        for (int i = 0; i < list.Count; ++i)
        {
            if (list[i] != null && Equals(list[i].mCallback, callback))
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }
}

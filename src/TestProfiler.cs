/*
 * Debug overlay that survives scene loads and turns the profiler on. On every GUI pass it shows
 * used heap, Mono heap and Mono used sizes as labels near the top-left corner.
 */
using UnityEngine;

public class TestProfiler : MonoBehaviour
{

	// Use this for initialization
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
		Profiler.enabled = true;
    }

    void OnGUI()
    {
        GUI.Label(new Rect(20, 20, 300, 20), "Test");
        uint usedHeapSize = Profiler.usedHeapSize;
        GUI.Label(new Rect(20, 40, 300, 20), "used Heap Size : " + usedHeapSize.ToString());

        uint monoHeapSize = Profiler.GetMonoHeapSize();
        GUI.Label(new Rect(20, 60, 300, 20), "mono Heap Size : " + monoHeapSize.ToString());

        uint monoUsedSize = Profiler.GetMonoUsedSize();
        GUI.Label(new Rect(20, 80, 300, 20), "mono used Size : " + monoUsedSize.ToString());
    }

}

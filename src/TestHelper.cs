using UnityEngine;

public class TestHelper : MonoBehaviour {

    static TestHelper __instance = null;

    public static TestHelper Instance
    {
        get
        {

            // The instance is rebuilt whenever no object named "TestHelper" exists, which also
            // covers the case where the cached one was destroyed.
            if (__instance == null || GameObject.Find("TestHelper") == null)
            {
                GameObject obj = GameObject.Find("TestHelper");
                if (obj == null)
                {
                    // The new object is named "TestHelper", so a later Find("TestHelper") finds
                    // it. If a named object exists while the cache is empty, this returns null.
                    obj = new GameObject("TestHelper");
                    obj.AddComponent<TestHelper>();
                    __instance = obj.GetComponent<TestHelper>();
                }
            }
            return __instance;
        }
    }

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public bool CheckUIString()
    {
        return LanguageData.CheckUIString();
    }
}

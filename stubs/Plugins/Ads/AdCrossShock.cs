// Stand-in for the AdCrossShock cross-promotion SDK: no ad network here, so the list comes back empty and clicks are answered at once.
using System.Collections.Generic;
using UnityEngine;

public class AdCrossShock : MonoBehaviour
{
    public class AdItem
    {
        public string AppKey;
        public string Name;
        public string Introduce;
        public Texture Texture;
    }

    private static AdCrossShock instance;

    public static AdCrossShock Instance
    {
        get
        {
            if (instance == null)
            {
                instance = GameObject.FindObjectOfType<AdCrossShock>();
                if (instance == null)
                    instance = new GameObject("AdCrossShock").AddComponent<AdCrossShock>();
            }
            return instance;
        }
    }

    public List<AdItem> adList = new List<AdItem>();

    /// <summary>True while a request is out; every request here is answered at once.</summary>
    public bool WaitResponse { get; private set; }

    /// <summary>No promoted games: the list is left empty.</summary>
    public void Get_GetList()
    {
        adList.Clear();
        WaitResponse = false;
    }

    /// <summary>No store to open; the click is dropped.</summary>
    public void Get_Click(string appKey)
    {
        WaitResponse = false;
    }
}

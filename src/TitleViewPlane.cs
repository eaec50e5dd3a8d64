/*
 * Flies a randomly chosen player model in a loop. After delay seconds, Start attaches the model
 * and its props as children. Update moves this object along local negative z at vel units per
 * second and restarts it at z 25 with a random x and y once it passes -3.
 */
using System.Collections;
using UnityEngine;

public class TitleViewPlane : MonoBehaviour
{
    public float delay = 1.0f;
    public float vel = 5f;
    public GameObject[] objs;

    IEnumerator Start()
    {
        yield return new WaitForSeconds(delay);

        // With int arguments Random.Range excludes the upper bound, so indices run from 0 to 399.
        int idx = Random.Range(0, 400);

        Object asset = ResourceManager.Instance.LoadPlayerModelDirect(idx);
        GameObject obj = Instantiate(asset) as GameObject;
        obj.transform.parent = transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
        // Only the model root gets this object's layer; its children keep their own.
        obj.layer = gameObject.layer;

        for (int i = 0; i < objs.Length; ++i)
        {
            objs[i].SetActive(true);
        }

        //프롭 붙이기
        System.Collections.Generic.List<Transform> Props = new System.Collections.Generic.List<Transform>();
        for (int i = 0; i < obj.transform.childCount; ++i)
        {
            Transform child = obj.transform.GetChild(i);
            // Only direct children whose names contain both PROP and ready become prop mount
            // points.
            if (child.name.Contains("PROP") && child.name.Contains("ready"))
            {
                Props.Add(child);
            }
        }

        // A single mount gets scale 1.5, and two or more share the smaller 0.8.
        float scale = 1.5f;
        if (Props.Count > 1)
        {
            scale = 0.8f;
        }

        for (int i = 0; i < Props.Count; ++i)
        {
            GameObject dummy = new GameObject();
            dummy.name = "Prop";
            dummy.transform.parent = Props[i];
            dummy.transform.localPosition = Vector3.zero;
            dummy.transform.localRotation = Quaternion.Euler(new Vector3(100, 0, 0));
            dummy.transform.localScale = new Vector3(scale, scale, scale);

            // If shared assets are not loaded yet, attaching the prop waits for the load-completed
            // handler, which captures this dummy.
            if (GlobalVariables.Instance.IsLoaded)
            {
                Transform propTm = GlobalVariables.Instance.Prop();
                Transform prop = Instantiate(propTm) as Transform;
                prop.transform.parent = dummy.transform;
                prop.transform.localPosition = Vector3.zero;
                prop.gameObject.layer = gameObject.layer;
            }
            else
            {
                GlobalVariables.Instance.AddLoadCompletedHandler(() =>
                {
                    Transform propTm = GlobalVariables.Instance.Prop();
                    Transform prop = Instantiate(propTm) as Transform;
                    prop.transform.parent = dummy.transform;
                    prop.transform.localPosition = Vector3.zero;
                    prop.gameObject.layer = gameObject.layer;
                });
            }           
        }
        Init();
    }

    void Init()
    {
        float posZ = 25;
        float posX = Random.Range(-1.5f, 1.5f);
        float posY = Random.Range(-0.3f, 0.0f);

        Vector3 pos = new Vector3(posX, posY, posZ);
        transform.localPosition = pos;
    }

    /// <summary>
    /// This runs from the first frame, so during Start's delay the object moves from its scene
    /// position before Init places it. With vel 5, a pass from 25 to -3 takes 28/5 = 5.6 s.
    /// </summary>
    void Update()
    {
        Vector3 pos = transform.localPosition;
        pos.z -= vel * Time.deltaTime;

        transform.localPosition = pos;

        if(pos.z < -3)
        {
            Init();
        }
    }
}

using UnityEngine;

/// <summary>
/// HUD 텍스트 등을 이 게임 오브젝트에 추가하려면 이 스크립트를 붙인 다음 Unit HUD 프리팹을 붙이세요.
/// </summary>

[AddComponentMenu("NGUI/Examples/Add Unit HUD")]
public class AddUnitHUD : MonoBehaviour
{
    public GameObject prefab;

    /// <summary>
    /// One-shot: spawns the prefab under the UI camera for its layer, links it to this transform,
    /// and then removes itself. It removes itself even when the prefab is null or no camera is
    /// found.
    /// </summary>
    void Start()
    {
        if (prefab != null)
        {
            // Find a camera for this layer
            UICamera cam = UICamera.FindCameraForLayer(prefab.layer);

            if (cam != null)
            {
                GameObject parent = cam.gameObject;

                // Prefer the anchor on the camera's object if there is one
                UIAnchor anchor = parent.GetComponent<UIAnchor>();

                if (anchor != null)
                {
                    parent = anchor.gameObject;
                }

                // Instantiate the prefab
                GameObject go = Instantiate(prefab) as GameObject;
                Transform gt = go.transform;
                gt.parent = parent.transform;
                // Reset after parenting so the HUD starts at the parent's origin with unit scale.
                gt.localPosition = Vector3.zero;
                gt.localRotation = Quaternion.identity;
                gt.localScale = Vector3.one;

                // Find the UnitHUD component on this prefab and link it to this object
                UnitHUD hud = go.GetComponent<UnitHUD>();

                if (hud != null)
                {
                    hud.target = transform;
                }
            }
            else Debug.LogWarning("No camera found for layer " + LayerMask.LayerToName(prefab.layer), gameObject);
        }

        // Remove this script as it's no longer needed
        Destroy(this);
    }
}

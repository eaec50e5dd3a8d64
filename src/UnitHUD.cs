using UnityEngine;

/// <summary>
/// 가장 간단한 Unit HUD. 이 스크립트를 HUD 텍스트 오브젝트에 넣어주세요.
/// </summary>

[AddComponentMenu("NGUI/Examples/Unit HUD")]
public class UnitHUD : MonoBehaviour
{
    public Transform target;								// 이 객체가 따르는 게임 세계의 오브젝트
    public Vector3 offset = new Vector3(0f, 0f, 0f);		// 대상 위에 HUD를 띄우는 위치
    private Transform mTrans;
    private Camera mGameCam;								// 이 객체가 대상에 반응하기 위한 게임 카메라(반드시 타기팅한 대상과 같은 레이어여야 합니다)
    private Camera mUICam;									// 이 객체를 표시하는 데 쓰는 UI 카메라
    private Vector3 mPos;
    private bool mVisible = true;		//대상이 시야 한계 밖에 있을 경우 이 라벨을 숨깁니다.
    private UIWidget[] widgets;

    public bool isPool = false;

    void Start()
    {
        // Pooled HUDs without a target stay alive so they can be given one through SetPosition;
        // all others destroy themselves.
        if (target == null)
        {
            if (isPool != true)
                GameObject.Destroy(gameObject);

            return;
        }

        // 이렇게 해서 애니메이션이 적용된 위치의 문제를 피합니다.
        mTrans = transform;

        if (target != null)
        {
            // 이 대상이 있는 카메라 찾기
            mGameCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
        }

        // 이 객체가 있는 UI 카메라 찾기
        mUICam = NGUITools.FindCameraForLayer(gameObject.layer);
    }

    void LateUpdate()
    {
        if (target == null || mGameCam == null)
        {
            if (isPool != true)
                GameObject.Destroy(this.gameObject);

            return;
        }

        // 옵션인 오프셋을 추가해 객체의 정점에 라벨의 위치 설정
        mPos = mGameCam.WorldToViewportPoint(target.position + offset);

        // Visible only in front of the camera and strictly inside the viewport; x exactly 0 or 1
        // counts as off-screen.
        bool val = mPos.z > 0f && mPos.x > 0f && mPos.x < 1f && mPos.y > 0f && mPos.y < 1f;

        // Widgets are toggled only when visibility changes, not every frame.
        if (mVisible != val)
        {
            mVisible = val;

            UIWidget[] widgets = this.gameObject.GetComponentsInChildren<UIWidget>();

            foreach (UIWidget widget in widgets)
            {
                widget.enabled = mVisible;
            }
        }

        if (mVisible)
        {
            SetPosition(target, offset);
        }
    }

    /// <summary>
    /// Finds and caches the cameras and widgets lazily, so a pooled HUD works even if Start never
    /// found them. It also stores target and offset for LateUpdate.
    /// </summary>
    public void SetPosition(Transform target, Vector3 offset)
    {
        if (mUICam == null)
        {
            // 이 객체가 있는 카메라 찾기
            mUICam = NGUITools.FindCameraForLayer(gameObject.layer);
        }

        if (mGameCam == null)
        {
            mGameCam = NGUITools.FindCameraForLayer(target.gameObject.layer);
        }

        // 이렇게 해서 애니메이션이 적용된 위치의 문제를 피합니다.
        if (mTrans == null)
        {
            mTrans = transform;
        }

        if (widgets == null)
        {
            widgets = this.gameObject.GetComponentsInChildren<UIWidget>();
        }

        this.target = target;
        this.offset = offset;

        // 옵션인 오프셋을 추가해 객체의 정점에 라벨의 위치 설정
        mPos = mGameCam.WorldToViewportPoint(target.position + offset);

        // 뷰포트(0~1 사이로 정규화된 카메라 뷰포트 좌표)에서 월드 좌표로 변환
        mPos = mUICam.ViewportToWorldPoint(mPos);

        // NGUI UI는 z가 0이어야 합니다.
        mPos.z = 0f;

        mTrans.position = mPos;

        // Reapplies the current visibility to the widgets cached on the first call.
        foreach (UIWidget widget in widgets)
        {
            widget.enabled = mVisible;
        }
    }
}

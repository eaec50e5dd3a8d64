using UnityEngine;

/// <summary>
/// Fullscreen Mode(16:9) Setting Common Class
/// </summary>
public class UIFullScreen : MonoBehaviour
{
    public bool isActive = false;   // 초기 활성화 여부

    private float resolutionRate;    // 해상도 비율(Height / Vidth)

    private Transform mTrans;

    void Start()
    {
        mTrans = transform;
        resolutionRate = (float)Screen.height / (float)Screen.width;

        if (mTrans != null)
        {
            // 해상도 비율이 각각 2/3, 9/16 일때 UIPanel을 화면에 가득차게 한다.
            float deviceRate = (resolutionRate > 1.5f) ? (float)(Screen.width * 3) / (float)(Screen.height * 2) : 1f;

            // Screens taller than 2:3 scale up: 1080×1920 gives deviceRate 3240/3840 = 0.84375, so
            // the scale grows by about 1.185.
            mTrans.localScale = mTrans.localScale / deviceRate;
        }

        gameObject.SetActive(isActive);
    }
}

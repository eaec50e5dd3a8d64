/*
 * Singleton root that holds the shared UI components, which other classes reach through their own
 * Instance properties. The instance is found by object name, or created from a Resources prefab on
 * first access. The tutorial UI is created lazily from an asset bundle and can be destroyed and
 * recreated.
 */
using UnityEngine;

/*
 * NetworkSplashUI와 CommonUI의 차이점은 
 * NetworkSplashUI는 최초 Splash 화면에서 표시되는 Popup류들은 다루고 있습니다.
 * CommonUI는 그런 최초화면 부터 들어가서 사용하는 공통 UI들을 다루고 있습니다.
 */
public class CommonUI : MonoBehaviour
{
    public LoadingScreen LoadingScreen;
    public CommonPopup CommonPopup;
    public LoadingSpinner LoadingSpinner;
    /// <summary>
    /// The first access instantiates the Tutorial prefab from MainMenuPrefabs and parents it here
    /// at unit scale; ExistTutorial checks for it without creating it.
    /// </summary>
    public TutorialUI TutorialUI
    {
        get
        {
            if (tutorialUI == null)
            {
                GameObject tutorialUIObj = Instantiate(ResourceManager.Instance.LoadAsset("MainMenuPrefabs", "Tutorial", typeof(GameObject))) as GameObject;
                tutorialUIObj.transform.parent = this.transform;
                tutorialUIObj.transform.localScale = Vector3.one;
                tutorialUI = tutorialUIObj.GetComponent<TutorialUI>();
            }
            return tutorialUI;
        }
    }

    public bool ExistTutorial()
    {
        return tutorialUI != null;
    }

    public void DestroyTutorial()
    {
        if (tutorialUI != null)
        {
            Destroy(tutorialUI.gameObject);
            tutorialUI = null;
        }
    }
    // UI Root 자동조절
    public void Start()
    {
        // Fixes the clip height at 960 and scales the width by the screen's aspect ratio using
        // integer math; for example, 1920x1080 gives 1920*960/1080 = 1706.
        GetComponent<UIPanel>().baseClipRegion = new Vector4(0, 0, Screen.width * 960 / Screen.height, 960);
    }

    static CommonUI instance;
    public static CommonUI Instance
    {
        get
        {
            CheckExist();
            return instance;
        }
    }
    static readonly string objectName = "CommonUI";
    static readonly string path = "Prefabs/GUI/CommonUI";

    public static void CheckExist()
    {
        if (instance == null)
        {
            GameObject commonUIObj = GameObject.Find(objectName);
            if (commonUIObj == null)
            {
                GameObject instanceObj = Instantiate(Resources.Load(path)) as GameObject;
                // Renaming the clone to "CommonUI" lets the GameObject.Find branch locate it later
                // if the static reference is lost.
                instanceObj.name = objectName;
                instance = instanceObj.GetComponent<CommonUI>();
            }
            else
            {
                instance = commonUIObj.GetComponent<CommonUI>();
            }
        }
    }
    private TutorialUI tutorialUI;
    public AchievementNoti AchievementNoti;
}

/*
 * Start stores this component in the static Instance so other code can reach it. Play finds the
 * object tagged UIParent, loads the UIFourPic prefab from the UI bundle, adds it as a child and
 * starts one of three FourPIcDemo modes chosen by the newbie state. The new object is renamed
 * after that state. Play returns true only when a UIParent was found; otherwise nothing is
 * created.
 */
using UnityEngine;

public class FourPicContoller : MonoBehaviour {
    public static FourPicContoller Instance;
    GameObject allAlert;
    // Use this for initialization
    void Start()
    {
        Instance = this;
    }

    public bool Play(SystemStruct.NewbieState state)
    {
        GameObject UIParent = GameObject.FindGameObjectWithTag("UIParent");

        bool isNull = false;
        if (UIParent)
        {
            isNull = true;
            Debug.Log(UIParent.name);
            Debug.Log(NetworkResources.GetInstance());
            Debug.Log(NetworkResources.GetInstance().UIBundle);
            Debug.Log(NetworkResources.GetInstance().UIBundle.LoadAsset("UIFourPic", typeof(GameObject)));
            var obj = NGUITools.AddChild(UIParent, NetworkResources.GetInstance().UIBundle.LoadAsset("UIFourPic", typeof(GameObject)) as GameObject);
            // A state other than the three Play4Pic values leaves the new object with its prefab
            // name and starts no mode.
            switch (state)
            {
                case SystemStruct.NewbieState.Play4Pic1:
                    
                    obj.GetComponent<FourPIcDemo>().Setp1();
                    obj.name = "Play4Pic1";
                    break;
                case SystemStruct.NewbieState.Play4Pic2:
                    
                    obj.GetComponent<FourPIcDemo>().SelectJiNiang();
                    obj.name = "Play4Pic2";
                    break;
                case SystemStruct.NewbieState.Play4Pic3:
                    
                    obj.GetComponent<FourPIcDemo>().ShowFourPicThree();
                    obj.name = "Play4Pic3";
                    break;
            }
        }
        return isNull;

    }

    void TestFinish(GameObject go)
    {
        NGUITools.Destroy(allAlert);
        NewbieController.Instance.Callback();
    }
}

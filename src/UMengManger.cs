using UnityEngine;

/// <summary>
/// Analytics. There is no analytics SDK in this build, so Init only logs.
/// </summary>
public class UMengManger : MonoBehaviour
{
    public static UMengManger Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject umeng = new GameObject();
                umeng.AddComponent<UMengManger>();
                DontDestroyOnLoad(umeng);
                _instance = umeng.GetComponent<UMengManger>();
            }
            return _instance;
        }
    }
    private static UMengManger _instance;

    public void Init()
    {
        Debug.Log("InitUMeng");
    }
}

using UnityEngine;

/// <summary>
/// Analytics. There is no analytics SDK in this build, so Init only logs.
/// </summary>
public class UMengManger : MonoBehaviour
{
    public static UMengManger inter
    {
        get
        {
            if (_inter == null)
            {
                GameObject umeng = new GameObject();
                umeng.AddComponent<UMengManger>();
                DontDestroyOnLoad(umeng);
                _inter = umeng.GetComponent<UMengManger>();
            }
            return _inter;
        }
    }
    private static UMengManger _inter;

    public void Init()
    {
        Debug.Log("InitUMeng");
    }
}

/*
 * On each Escape key press, asks an Android Java class on the activity's UI thread whether the
 * back press was handled, and if not, calls its exit screen.
 */
using UnityEngine;

public class CheckQuit : MonoBehaviour 
{
    void Start()
    { 
    }
	
	void Update ()
	{
		CheckEscape();
	}
	
	//监听回退按键
	void CheckEscape()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
           AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            
            AndroidJavaClass cp = new AndroidJavaClass("com.jcyggame.crosspromotion.ZYCrossPromotion");
            // The lambda runs later on the Android UI thread rather than inside Unity's Update.
            jo.Call("runOnUiThread", new AndroidJavaRunnable(() =>
            {
                bool clickContinueGame = cp.CallStatic<bool>("onBackPressed");
                if (clickContinueGame)
                {
                    return;
                }
                else
                {
                    cp.CallStatic("showExitCP");
                }
            }));                    
        }
    }
}

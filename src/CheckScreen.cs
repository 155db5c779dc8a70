/*
 * Shrinks this object to 0.85 scale on screens narrower than 3:2, such as 1024x768 (1.33).
 */
using UnityEngine;

public class CheckScreen : MonoBehaviour 
{
	void Awake()
	{
        CheckPadScreen();
    }
	
	//检查分辨率是否是pad
	void CheckPadScreen()
	{
		if((float)Screen.width / Screen.height < 1.5f)
		{
			transform.localScale = new Vector3(0.85f,0.85f,0.85f);
		}
	}
}

/*
 * Spins the object named AvatarName around Y by the negated horizontal drag, looking it up only
 * once.
 */
using UnityEngine;

public class AvatarRect : MonoBehaviour 
{
	public string AvatarName;
	
	private Transform avatarTrans;
	void OnDrag(Vector2 delta)
	{
		if(avatarTrans == null)
			avatarTrans = GameObject.Find(AvatarName).transform;
		avatarTrans.Rotate(new Vector3(0, -delta.x, 0));
	}
}

/*
 * Caches assets loaded from Resources in a static dictionary keyed by path and clones them into
 * the scene. Each Instantiate overload that takes a path checks m_DicAssetList first. If the path
 * is missing, it loads and caches the asset through ResourceLoad. It then clones with
 * Object.Instantiate and places the copy in its own way. The cache keeps its references until
 * ReleaseAsset(string) or ReleaseAllAsset drops them and asks Unity to unload what is no longer
 * used.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetManager : MonoBehaviour 
{  
	/// <summary>
	/// A path that Resources.Load cannot find is stored with a null value, so later lookups of that
	/// path also return null.
	/// </summary>
	private static Dictionary<string,UnityEngine.Object> m_DicAssetList = new Dictionary<string,UnityEngine.Object>();
	
	//加载资源并添加到字典
	public  static  UnityEngine.Object  ResourceLoad(string ResourcePath)
	{
			UnityEngine.Object obj = Resources.Load(ResourcePath);
			// Dictionary.Add throws ArgumentException for a path that is already cached, so direct
			// calls, such as a second LoadUiAsset, must not repeat a path. The lookup methods
			// avoid this by checking ContainsKey first.
			m_DicAssetList.Add(ResourcePath,obj);
		return obj;
	}
	
	//通过路径，返回资源
	public static UnityEngine.Object InstantiateObject(string ResourcePath)
	{
		if(m_DicAssetList.ContainsKey(ResourcePath))
		{
			return  m_DicAssetList[ResourcePath];
		}
		else
		{
			return ResourceLoad(ResourcePath);
		}
	}
	
	//通过路径，返回GameObject
	public static GameObject Instantiate(string ResourcePath)
	{
		if(m_DicAssetList.ContainsKey(ResourcePath))
		{
			return Instantiate(m_DicAssetList[ResourcePath]) as GameObject;
		}
		else
		{
			GameObject o = ResourceLoad(ResourcePath) as GameObject;
			return Instantiate(o);
		}
	}
	
	//通过GameObject，并放到对应物体下
	public static GameObject Instantiate(GameObject obj,Transform trans)
	{
		GameObject Cobj =  Object.Instantiate(obj) as GameObject;
		Cobj.transform.parent = trans;
		// Setting parent keeps the world scale, which changes localScale under a scaled parent.
		// Resetting localScale to one makes the clone take on the parent's scale.
		Cobj.transform.localScale = Vector3.one;
		return Cobj;
	}
	
	//通过GameObject克隆，并返回该克隆GameObject
	public static GameObject Instantiate(GameObject obj)
	{
		return Object.Instantiate(obj) as GameObject;
	}
	
	//通过路径加载，制定父物体的GameObject
	public static GameObject Instantiate(string ResourcePath,Transform trans)
	{
		if(m_DicAssetList.ContainsKey(ResourcePath))
		{
			GameObject obj = Instantiate(m_DicAssetList[ResourcePath]) as GameObject;
			// Copies position and rotation from trans but does not parent the clone to it.
			obj.transform.position = trans.position;
			obj.transform.rotation = trans.rotation;
			return obj;
		}
		else
		{
			GameObject o = ResourceLoad(ResourcePath)as GameObject;
			GameObject obj = Instantiate(o);
			obj.transform.position = trans.position;
			obj.transform.rotation = trans.rotation;
			return obj;
		}
	}
	
	//克隆GameObject，并制定位置
	public static GameObject Instantiate(string ResourcePath,Vector3 position)
	{
		if(m_DicAssetList.ContainsKey(ResourcePath))
		{
			GameObject obj = Instantiate(m_DicAssetList[ResourcePath]) as GameObject;
			obj.transform.position = position;
			return obj;
		}
		else
		{
			GameObject o = ResourceLoad(ResourcePath) as GameObject;
			GameObject obj = Instantiate(o);
			obj.transform.position = position;
			return obj;
		}
	}
	
	//克隆物体时，制定该物体的位置和父物体
	public static GameObject Instantiate(string ResourcePath,Vector3 position,GameObject parent)
	{
		if(m_DicAssetList.ContainsKey(ResourcePath))
		{
			GameObject obj = Instantiate(m_DicAssetList[ResourcePath]) as GameObject;
			// Parent is set before position, so position stays a world position.
			obj.transform.parent = parent.transform;
			obj.transform.position = position;
			return obj;
		}
		else
		{
			GameObject o = ResourceLoad(ResourcePath)as GameObject;
			GameObject obj = Instantiate(o);
			obj.transform.parent = parent.transform;
			obj.transform.position = position;
			return obj;
		}
	}
	
	//克隆物体时，制定该物体的父物体
	public static GameObject Instantiate(string ResourcePath,GameObject parent)
	{
		if(m_DicAssetList.ContainsKey(ResourcePath))
		{
			GameObject obj = Instantiate(m_DicAssetList[ResourcePath]) as GameObject;
			obj.transform.parent = parent.transform;
			// Places the clone at the parent's origin with unit local scale, while rotation is
			// reset in world space rather than relative to the parent.
			obj.transform.localPosition = Vector3.zero;
			obj.transform.rotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			return obj;
		}
		else
		{
			GameObject o = ResourceLoad(ResourcePath)as GameObject;
			GameObject obj = Instantiate(o);
			obj.transform.parent = parent.transform;
			obj.transform.localPosition = Vector3.zero;
			obj.transform.rotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
			return obj;
		}
	}

	
	//加载UI资源
	public static void LoadUiAsset()
	{
		ResourceLoad("Prefab/UI/UIFailWindow");
		ResourceLoad("Prefab/UI/UIPauseWindow");
		ResourceLoad("Prefab/UI/UIWinGameWindow");
	}
	
	//摧毁资源
	public static void ReleaseAsset(string ResourcePath)
	{
		
		if(m_DicAssetList.ContainsKey(ResourcePath))
		{
			m_DicAssetList.Remove(ResourcePath);
		}
		// UnloadUnusedAssets only frees the asset if nothing else still references it.
		Resources.UnloadUnusedAssets();
	}
	
	//摧毁资源
	public static void ReleaseAsset(Object obj)
	{
		// m_DicAssetList is not changed here.
		Resources.UnloadAsset(obj);
	}
	
	//摧毁列表中的资源
	public static void ReleaseAllAsset()
	{
		m_DicAssetList.Clear();
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
	}
	

}

/*
 * Returns a GameObject's direct children in transform order; a null object yields an empty array,
 * and grandchildren are not included.
 */
using UnityEngine;

public class GameObjectUtil
{
	public static GameObject[] GetChildren(GameObject gameObject)
	{
	    if (gameObject == null)
			return new GameObject[0];
		
	    GameObject[] children = new GameObject[gameObject.transform.childCount];
		
	    for (int i=0; i < children.Length; i++)
		{
			children[i] = gameObject.transform.GetChild(i).gameObject;
		}
		
	    return children;
	}
}

using UnityEngine;

/// <summary>
/// A path for Easing.easePath: the nodes (its children when none are given) and the time to travel them.
/// </summary>
public class PathScript : MonoBehaviour
{
	public Transform[] nodes;
	public float duration = 3f;
	
	public Transform[] GetNodes()
	{
		if(nodes == null || nodes.Length == 0)
		{
			nodes = new Transform[transform.childCount];
			for(int i = 0; i < nodes.Length; i++)
			{
				nodes[i] = transform.GetChild(i);
			}
		}
		return nodes;
	}
}

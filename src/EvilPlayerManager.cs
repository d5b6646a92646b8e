/*
 * An empty component with only an explicit parameterless constructor, adding no behaviour.
 */
using UnityEngine;

public class EvilPlayerManager : MonoBehaviour {
	
	
	
	public EvilPlayerManager()
	{
	}
}

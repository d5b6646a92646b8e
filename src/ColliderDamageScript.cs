/*
 * Component whose collision handler is empty, so attaching it has no effect on collisions.
 */
using UnityEngine;

public class ColliderDamageScript : MonoBehaviour {

	public void OnCollisionEnter(Collision collision)
	{
	}
}

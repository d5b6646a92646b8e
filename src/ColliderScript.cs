/*
 * Routes Unity trigger callbacks to the ICollidable of this object. For the other collider it
 * finds a ColliderScript and calls this collidable's enemy or friend handler, depending on whether
 * the two collision tags differ. Stay callbacks are throttled by time. Exit callbacks reach only
 * enemies.
 */
using UnityEngine;
using SyderRetro;

public class ColliderScript : MonoBehaviour {

	public bool forceCollisionTag = false;
	public string collisionTagToForce;
	public ICollidable collidable;
	/// <summary>
	/// Frame time summed over all OnTriggerStay calls of this component. It is shared between every
	/// collider currently overlapping.
	/// </summary>
	protected float time = 0;
	
	/// <summary>
	/// Walks up the parent chain from the given transform. Returns the first ColliderScript found,
	/// or null after passing the root.
	/// </summary>
	protected ColliderScript UpRecursiveColliderScriptSearch( Transform transform ){
		ColliderScript colliderScript = transform.GetComponent<ColliderScript>();
		if(colliderScript != null){
			return colliderScript;
		}
		if(transform.parent != null){
			return UpRecursiveColliderScriptSearch(transform.parent);
		}
		return null;
	}

	public void OnTriggerEnter( Collider collider)
	{
		ColliderScript cs = collider.gameObject.GetComponent<ColliderScript>();
		if(cs == null){
			//Not collided with gameobject, the collider is a subchild of a collidergameobject
			cs = UpRecursiveColliderScriptSearch(collider.transform);
		}
		if(cs != null){
			ICollidable otherCollidable = cs.collidable;
			if( otherCollidable != null && collidable != null){
				if(collidable.collisionTag != otherCollidable.collisionTag){
					collidable.OnCollisionEnter(otherCollidable);
				} else {
					collidable.OnCollisionEnterFriend(otherCollidable);
				}
			}
		} else {
			// When no ColliderScript exists on the other collider or its parents, a ship receives
			// the raw collider and a bullet tries to destroy itself.
			if(collidable is GenericViewShip){
				(collidable as GenericViewShip).OnCollisionEnterGenericCollider(collider);
			}
			if(collidable is Bullet){
				(collidable as Bullet).TryDestroyBulletOnColliderHit();
			}
		}
	}
	
	public void OnTriggerStay( Collider collider)
	{
		// Stay handling passes through at most once per 0.25 seconds of summed frame time. At 60
		// fps with one overlap, roughly every 15th call gets through and then resets the counter.
		time += Time.deltaTime;
		if(time < 0.25f){
			return;
		}
		time = 0;
		// Unlike enter, only the other collider's own object is checked, not its parents.
		ColliderScript cs = collider.gameObject.GetComponent<ColliderScript>();
		if(cs != null){
			ICollidable otherCollidable = cs.collidable;
			if( otherCollidable != null && collidable != null){
				if(collidable.collisionTag != otherCollidable.collisionTag){
					collidable.OnCollisionStay(otherCollidable);
				} else {
					collidable.OnCollisionStayFriend(otherCollidable);
				}
			}
		}
	}
	
	public void OnTriggerExit( Collider collider)
	{
		// Exit searches the object and its parents but notifies only when the tags differ. There
		// is no friend exit call.
		ColliderScript cs = UpRecursiveColliderScriptSearch(collider.transform);
		if(cs != null){
			ICollidable otherCollidable = cs.collidable;
			if( otherCollidable != null && collidable != null){
				if(collidable.collisionTag != otherCollidable.collisionTag){
					collidable.OnCollisionExit(otherCollidable);
				}
			}
		}
	}
}

namespace SyderRetro
{
	/// <summary>
	/// What a ColliderScript reports collisions to.
	/// </summary>
	public interface ICollidable
	{
		string collisionTag { get; set; }
		
		void OnCollisionEnter(ICollidable other);
		void OnCollisionStay(ICollidable other);
		void OnCollisionExit(ICollidable other);
		void OnCollisionEnterFriend(ICollidable other);
		void OnCollisionStayFriend(ICollidable other);
	}
}

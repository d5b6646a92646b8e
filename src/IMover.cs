using UnityEngine;

/// <summary>
/// What moves a ship.
/// </summary>
public interface IMover
{
	Vector2 SpeedVector { get; }
	
	void ExtraForce(Vector3 force);
}

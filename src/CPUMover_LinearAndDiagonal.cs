using UnityEngine;

/// <summary>
/// The linear mover, also drifting in depth at DiagonalSpeed.
/// </summary>
public class CPUMover_LinearAndDiagonal : CPUMover_Linear
{
	protected override void Move()
	{
		base.Move();
		float diagonal = formation.attributes.GetFloat("DiagonalSpeed", 0);
		transform.position += new Vector3(0, 0, diagonal * Time.deltaTime);
	}
}

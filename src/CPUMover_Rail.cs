using UnityEngine;
using SyderRetro;

/// <summary>
/// Follows a rail from node to node at the ship's speed. A stick node ends the rail and gives the ship back to
/// its own mover, a flip node turns it around, an exit node ends the rail for good, a repeat node goes back to
/// the first node.
/// </summary>
public class CPUMover_Rail : CPUMover
{
	protected RailView _rail;
	protected RailViewNode _node;
	protected RailViewNode _first;
	protected int _step = 1;
	
	public void Initialize(FormationScript formationScript, RailView rail, RailViewNode node)
	{
		formation = formationScript;
		_rail = rail;
		_node = node;
		_first = node;
	}
	
	public override void Update()
	{
		if(SyderRetroGame.current.paused || _node == null)
		{
			return;
		}
		Vector3 target = _node.transform.position;
		Vector3 step = Vector3.ClampMagnitude(target - transform.position, formation.shipView.logic.speed * Time.deltaTime);
		_speedVector = step / Time.deltaTime;
		transform.position += step;
		if((target - transform.position).sqrMagnitude > 0.01f)
		{
			return;
		}
		if(_node.isFlip)
		{
			_step = -_step;
			formation.horizontalDirection = -formation.horizontalDirection;
		}
		if(_node.isStick || _node.isExit)
		{
			Leave();
			return;
		}
		RailViewNode next = _step > 0 ? _node.next : _node.previous;
		_node = next == null && _node.isRepeat ? _first : next;
		if(_node == null)
		{
			Leave();
		}
	}
	
	/// <summary>
	/// Gives the ship back to the mover the rail took it from.
	/// </summary>
	protected void Leave()
	{
		_node = null;
		foreach(CPUMover other in GetComponents<CPUMover>())
		{
			if(other != this)
			{
				other.enabled = true;
			}
		}
		Destroy(this);
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The minimap's dots, drawn as particles seen by myCam: each registered ship instance gets a slot whose
/// position moveMe keeps.
/// </summary>
public class particle_minimap : MonoBehaviour
{
	public Camera myCam;
	
	protected Dictionary<int, int> _slotsByInstance = new Dictionary<int, int>();
	protected Dictionary<int, Vector3> _positions = new Dictionary<int, Vector3>();
	protected int _nextSlot = 0;
	
	public int registerMe(int instance)
	{
		int slot;
		if(!_slotsByInstance.TryGetValue(instance, out slot))
		{
			slot = _nextSlot++;
			_slotsByInstance[instance] = slot;
		}
		return slot;
	}
	
	public void moveMe(int slot, Vector3 position)
	{
		_positions[slot] = position;
	}
	
	public void deregisterME(int instance)
	{
		int slot;
		if(_slotsByInstance.TryGetValue(instance, out slot))
		{
			_slotsByInstance.Remove(instance);
			_positions.Remove(slot);
		}
	}
}

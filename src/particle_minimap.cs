using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The minimap's dots, drawn as particles seen by myCam: each registered ship instance gets a slot, a dot that
/// moveMe puts where the ship is, the game area laid over the minimap frame inside its border.
/// </summary>
public class particle_minimap : MonoBehaviour
{
	public Camera myCam;
	
	protected Dictionary<int, int> _slotsByInstance = new Dictionary<int, int>();
	protected Dictionary<int, Transform> _dots = new Dictionary<int, Transform>();
	protected int _nextSlot = 0;
	
	public int registerMe(int instance)
	{
		int slot;
		if(!_slotsByInstance.TryGetValue(instance, out slot))
		{
			slot = _nextSlot++;
			_slotsByInstance[instance] = slot;
			GameObject dot = new GameObject("minimapdot" + slot);
			dot.layer = TalriNo.GUI_LAYER;
			dot.AddComponent<MeshRenderer>();
			dot.transform.parent = transform;
			_dots[slot] = dot.transform;
		}
		return slot;
	}
	
	/// <summary>
	/// Lays the game area over the minimap frame: one unit of the level is one unit here.
	/// </summary>
	void Start()
	{
		Rect area = SyderRetro.LevelView.current.gameArea;
		float border = 32;
		transform.localScale = new Vector3((SyderRetro.HUDMiniMap.w - border * 2) / area.width, (SyderRetro.HUDMiniMap.h - border * 2) / area.height, 1);
		transform.position = TalriNo.instance().transform.position + new Vector3(SyderRetro.HUDMiniMap.frame.x + border - area.x * transform.localScale.x, -(SyderRetro.HUDMiniMap.frame.y + SyderRetro.HUDMiniMap.h / 2f), -0.02f);
	}
	
	public void moveMe(int slot, Vector3 position)
	{
		Transform dot;
		if(_dots.TryGetValue(slot, out dot))
		{
			dot.localPosition = new Vector3(position.x, position.z, 0);
		}
	}
	
	public void deregisterME(int instance)
	{
		int slot;
		if(_slotsByInstance.TryGetValue(instance, out slot))
		{
			_slotsByInstance.Remove(instance);
			Destroy(_dots[slot].gameObject);
			_dots.Remove(slot);
		}
	}
}

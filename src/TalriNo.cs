using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The root of the screen GUI: it keeps the components by their short name and group, the skins, and an
/// orthographic camera on which one unit is one screen pixel. Each frame it sends a mouse click to the top
/// component under the pointer, and typing to the focused text field unless a modal window is up.
/// </summary>
public class TalriNo : MonoBehaviour
{
	/// <summary>
	/// The layer the GUI is drawn on, seen by the GUI camera only.
	/// </summary>
	public const int GUI_LAYER = 31;
	
	private static TalriNo _instance;
	
	public Camera guiCamera;
	
	protected Dictionary<string, TalriNoComponent> _components = new Dictionary<string, TalriNoComponent>();
	protected Dictionary<string, TalriNoSkin> _skins;
	protected int _registrations = 0;
	protected TalriNoText _focused;
	
	public static TalriNo instance()
	{
		if(_instance == null)
		{
			GameObject root = new GameObject("TalriNo");
			root.transform.position = new Vector3(0, 20000, 0);
			_instance = root.AddComponent<TalriNo>();
			GameObject cameraObject = new GameObject("TalriNoCamera");
			cameraObject.transform.parent = root.transform;
			_instance.guiCamera = cameraObject.AddComponent<Camera>();
			_instance.guiCamera.orthographic = true;
			_instance.guiCamera.cullingMask = 1 << GUI_LAYER;
			_instance.guiCamera.depth = 100;
			_instance.FitCamera();
		}
		return _instance;
	}
	
	/// <summary>
	/// Screen (0,0), the top left corner, is the root's position; y grows downwards on screen.
	/// </summary>
	protected void FitCamera()
	{
		guiCamera.orthographicSize = Screen.height / 2f;
		guiCamera.transform.localPosition = new Vector3(Screen.width / 2f, -Screen.height / 2f, -1000);
	}
	
	public TalriNoSkin getSkin(string skinName)
	{
		if(_skins == null)
		{
			_skins = new Dictionary<string, TalriNoSkin>();
			TalriNoSkinList list = new XMLLoader().Load<TalriNoSkinList>("TalriNo/Skins");
			if(list != null && list.skins != null)
			{
				foreach(TalriNoSkin skin in list.skins)
				{
					_skins[skin.name] = skin;
				}
			}
		}
		TalriNoSkin found;
		if(!_skins.TryGetValue(skinName, out found))
		{
			found = new TalriNoSkin();
			found.name = skinName;
			_skins[skinName] = found;
		}
		return found;
	}
	
	/// <summary>
	/// Keeps the component under its short name; a later one of the same name replaces it.
	/// </summary>
	public int register(TalriNoComponent component)
	{
		_components[component.name] = component;
		return ++_registrations;
	}
	
	public void unregister(TalriNoComponent component)
	{
		TalriNoComponent kept;
		if(_components.TryGetValue(component.name, out kept) && kept == component)
		{
			_components.Remove(component.name);
		}
	}
	
	public TalriNoComponent getComponent(string shortName)
	{
		TalriNoComponent component;
		return _components.TryGetValue(shortName, out component) && component != null ? component : null;
	}
	
	public T getComponent<T>(string shortName) where T : TalriNoComponent
	{
		return getComponent(shortName) as T;
	}
	
	/// <summary>
	/// Destroys every component of the group; an unknown group does nothing.
	/// </summary>
	public void destroyGui(string group)
	{
		foreach(TalriNoComponent component in new List<TalriNoComponent>(_components.Values))
		{
			if(component != null && component.group == group)
			{
				_components.Remove(component.name);
				Destroy(component.gameObject);
			}
		}
	}
	
	public void destroyGuiComponent(string group, string shortName)
	{
		TalriNoComponent component = getComponent(shortName);
		if(component != null && component.group == group)
		{
			_components.Remove(shortName);
			Destroy(component.gameObject);
		}
	}
	
	public void focus(TalriNoText field)
	{
		_focused = field;
	}
	
	/// <summary>
	/// The component that takes a click at a screen point (y from the top): the one of highest zorder, the
	/// latest made among equals, that gathers clicks, is shown, and whose master's rectangle holds the point.
	/// </summary>
	public TalriNoComponent hitTest(Vector2 point)
	{
		TalriNoComponent best = null;
		foreach(TalriNoComponent component in _components.Values)
		{
			if(component == null || !component.gatherClicks || !component.gameObject.activeInHierarchy)
			{
				continue;
			}
			TalriNoComponent area = component.masterComponent != null ? component.masterComponent : component;
			if(!area.shown || !area.screenRect.Contains(point))
			{
				continue;
			}
			if(best == null || component.zorder > best.zorder || (component.zorder == best.zorder && component.registration > best.registration))
			{
				best = component;
			}
		}
		return best;
	}
	
	public void Update()
	{
		FitCamera();
		if(Input.GetMouseButtonUp(0))
		{
			Vector3 mouse = Input.mousePosition;
			TalriNoComponent hit = hitTest(new Vector2(mouse.x, Screen.height - mouse.y));
			if(hit != null)
			{
				if(hit is TalriNoText)
				{
					focus((TalriNoText)hit);
				}
				hit.fire("onMouseUp", mouse);
			}
		}
		if(_focused != null && _focused.hasfocus && !modalOpen)
		{
			_focused.type(Input.inputString);
		}
	}
	
	/// <summary>
	/// Whether a modal window is up, one closed this frame included: while one is, keys go to it alone.
	/// </summary>
	protected bool modalOpen
	{
		get
		{
			foreach(TalriNoWindow window in GetComponentsInChildren<TalriNoWindow>())
			{
				if(window.modal)
				{
					return true;
				}
			}
			return false;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A piece of the screen GUI. x, y, w and h are screen pixels: x and y offset the component from the corner,
/// edge or middle of its parent (or of the screen) that its alignments choose. A component named "Group.short"
/// answers to the name "short" and is destroyed with its group.
/// </summary>
public class TalriNoComponent : MonoBehaviour
{
	public enum Align
	{
		Top,
		Bottom,
		Left,
		Right,
		Middle
	}
	
	public delegate void TalriNoEvent(Vector3 coords, TalriNoComponent cmp);
	
	protected int _x, _y, _w, _h;
	protected Align _verticalAlign = Align.Top;
	protected Align _horizontalAlign = Align.Left;
	protected TalriNoSkin _skin;
	protected Dictionary<string, TalriNoEvent> _delegates = new Dictionary<string, TalriNoEvent>();
	protected TalriNoComponent _parentComponent;
	protected Rect _clipArea;
	protected bool _clips = false;
	protected bool _clipped = false;
	
	public int zorder = 0;
	public Transform attachTransform;
	public TalriNo talrino;
	public TalriNoComponent masterComponent;
	public bool gatherClicks = true;
	public string tagString;
	public string group = string.Empty;
	public int registration;
	
	public int x { get { return _x; } set { _x = value; Changed(); } }
	public int y { get { return _y; } set { _y = value; Changed(); } }
	public int w { get { return _w; } set { _w = value; Changed(); } }
	public int h { get { return _h; } set { _h = value; Changed(); } }
	public Align verticalAlign { get { return _verticalAlign; } set { _verticalAlign = value; Changed(); } }
	public Align horizontalAlign { get { return _horizontalAlign; } set { _horizontalAlign = value; Changed(); } }
	
	public TalriNoSkin skin
	{
		get
		{
			if(_skin == null)
			{
				_skin = TalriNo.instance().getSkin("Default");
			}
			return _skin;
		}
	}
	
	/// <summary>
	/// "Group.short": the group is what comes before the first '.'.
	/// </summary>
	public void setName(string fullName)
	{
		int dot = fullName.IndexOf('.');
		group = dot < 0 ? string.Empty : fullName.Substring(0, dot);
		name = dot < 0 ? fullName : fullName.Substring(dot + 1);
	}
	
	/// <summary>
	/// Registers the component and puts it under the parent's attach transform, or the GUI root; it draws
	/// above its parent.
	/// </summary>
	public void register(TalriNoComponent parent)
	{
		talrino = TalriNo.instance();
		_parentComponent = parent;
		transform.parent = parent != null ? parent.attachTransform : talrino.transform;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
		gameObject.layer = TalriNo.GUI_LAYER;
		zorder = parent != null ? parent.zorder + 1 : 0;
		registration = talrino.register(this);
		refresh();
	}
	
	/// <summary>
	/// A new component of type T on an object of its own, registered under the parent and laid out; a drawn
	/// one gets a renderer.
	/// </summary>
	protected static T build<T>(string name, TalriNoComponent parentComponent, int x, int y, int w, int h, Align verticalAlign, Align horizontalAlign, bool drawn) where T : TalriNoComponent
	{
		GameObject parent = new GameObject();
		T c = parent.AddComponent<T>();
		if(drawn)
		{
			parent.AddComponent<MeshFilter>();
			parent.AddComponent<MeshRenderer>();
		}
		c.setName(name);
		c.attachTransform = c.transform;
		c.register(parentComponent);
		c.InitGui(x, y, w, h, verticalAlign, horizontalAlign);
		return c;
	}
	
	public void InitGui(int x, int y, int w, int h, Align verticalAlign, Align horizontalAlign)
	{
		_x = x;
		_y = y;
		_w = w;
		_h = h;
		_verticalAlign = verticalAlign;
		_horizontalAlign = horizontalAlign;
		Changed();
	}
	
	public void setSkin(string skinName)
	{
		_skin = TalriNo.instance().getSkin(skinName);
		onSkinChange(skinName);
	}
	
	public virtual void onSkinChange(string skinName)
	{
	}
	
	public virtual void onComponentChange()
	{
	}
	
	public virtual void onUpdate()
	{
	}
	
	public virtual void setColor(Color color)
	{
		if(renderer != null)
		{
			renderer.material.color = color;
		}
	}
	
	public void registerDelegate(string eventName, TalriNoEvent handler)
	{
		TalriNoEvent handlers;
		_delegates.TryGetValue(eventName, out handlers);
		_delegates[eventName] = handlers + handler;
	}
	
	public void fire(string eventName, Vector3 coords)
	{
		TalriNoEvent handlers;
		if(_delegates.TryGetValue(eventName, out handlers) && handlers != null)
		{
			handlers(coords, this);
		}
	}
	
	/// <summary>
	/// Children outside this rectangle (in this component's pixels) are hidden.
	/// </summary>
	public void setClipArea(int x, int y, int w, int h)
	{
		_clipArea = new Rect(x, y, w, h);
		_clips = true;
	}
	
	protected int parentWidth
	{
		get
		{
			return _parentComponent != null ? _parentComponent.w : Screen.width;
		}
	}
	
	protected int parentHeight
	{
		get
		{
			return _parentComponent != null ? _parentComponent.h : Screen.height;
		}
	}
	
	/// <summary>
	/// The size the alignments place: w by h.
	/// </summary>
	protected virtual Vector2 box
	{
		get
		{
			return new Vector2(_w, _h);
		}
	}
	
	/// <summary>
	/// Where in its box the transform sits, from the top left corner; children are placed from the corner.
	/// </summary>
	protected virtual Vector2 pivot
	{
		get
		{
			return Vector2.zero;
		}
	}
	
	/// <summary>
	/// The top left corner inside the parent, from the alignments.
	/// </summary>
	public Vector2 localCorner
	{
		get
		{
			Vector2 size = box;
			float left = _horizontalAlign == Align.Right ? parentWidth - size.x - _x : _horizontalAlign == Align.Middle ? (parentWidth - size.x) / 2f + _x : _x;
			float top = _verticalAlign == Align.Bottom ? parentHeight - size.y - _y : _verticalAlign == Align.Middle ? (parentHeight - size.y) / 2f + _y : _y;
			return new Vector2(left, top);
		}
	}
	
	/// <summary>
	/// The component's rectangle on screen, y from the top.
	/// </summary>
	public Rect screenRect
	{
		get
		{
			Vector2 corner = localCorner;
			if(_parentComponent != null)
			{
				Rect parentRect = _parentComponent.screenRect;
				corner += new Vector2(parentRect.x, parentRect.y);
			}
			Vector2 size = box;
			return new Rect(corner.x, corner.y, size.x, size.y);
		}
	}
	
	/// <summary>
	/// Shown when active, its renderer (if any) is on, and no clipping parent hides it.
	/// </summary>
	public bool shown
	{
		get
		{
			return gameObject.activeInHierarchy && (renderer == null || renderer.enabled) && !_clipped;
		}
	}
	
	protected bool InsideClipAreas()
	{
		Rect me = screenRect;
		for(TalriNoComponent p = _parentComponent; p != null; p = p._parentComponent)
		{
			if(p._clips)
			{
				Rect parentRect = p.screenRect;
				Rect clip = new Rect(parentRect.x + p._clipArea.x, parentRect.y + p._clipArea.y, p._clipArea.width, p._clipArea.height);
				if(!clip.Contains(new Vector2(me.x, me.y)))
				{
					return false;
				}
			}
		}
		return true;
	}
	
	/// <summary>
	/// Places the transform at its pivot: one unit a pixel, y up, from the parent's corner.
	/// </summary>
	public void refresh()
	{
		Vector2 corner = localCorner + pivot - (_parentComponent != null ? _parentComponent.pivot : Vector2.zero);
		transform.localPosition = new Vector3(corner.x, -corner.y, -0.01f);
		bool clipped = !InsideClipAreas();
		if(clipped != _clipped && renderer != null)
		{
			renderer.enabled = !clipped;
		}
		_clipped = clipped;
	}
	
	protected void Changed()
	{
		// A component already destroyed keeps the numbers its owner still sets and lays out nothing.
		if(this == null)
		{
			return;
		}
		// The quad the component draws: w by h pixels down and right of its corner.
		MeshFilter quad = GetComponent<MeshFilter>();
		if(quad != null)
		{
			quad.mesh.bounds = new Bounds(new Vector3(_w / 2f, -_h / 2f, 0), new Vector3(_w, _h, 0));
		}
		refresh();
		onComponentChange();
	}
	
	public void Update()
	{
		refresh();
		onUpdate();
	}
	
	protected void OnDestroy()
	{
		if(talrino != null)
		{
			talrino.unregister(this);
		}
	}
}

using System;
using System.Collections.Generic;
using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// A screen rectangle (y from the top) that takes touches, or the mouse: Down when a touch starts in it,
	/// Pressed while it is held, Up and OnUp when it is let go. Every live area is polled once a frame.
	/// </summary>
	public class GUI2DTouchArea
	{
		/// <summary>
		/// Polls the live areas once a frame.
		/// </summary>
		public class Poller : MonoBehaviour
		{
			void Update()
			{
				foreach(GUI2DTouchArea area in _areas.ToArray())
				{
					area.Update();
				}
			}
		}
		
		protected static List<GUI2DTouchArea> _areas = new List<GUI2DTouchArea>();
		protected static Poller _poller;
		
		public event Action OnUp;
		
		protected Rect _screenRect;
		protected bool _down = false;
		
		public GUI2DTouchArea(Rect screenRect)
		{
			_screenRect = screenRect;
			_areas.Add(this);
			if(_poller == null)
			{
				_poller = new GameObject("GUI2DTouchAreas").AddComponent<Poller>();
			}
		}
		
		public Rect screenRect
		{
			get
			{
				return _screenRect;
			}
		}
		
		/// <summary>
		/// The pointer, in screen pixels with y from the bottom.
		/// </summary>
		protected static Vector2 pointer
		{
			get
			{
				return Input.touchCount > 0 ? Input.GetTouch(0).position : (Vector2)Input.mousePosition;
			}
		}
		
		protected bool Holds(Vector2 position)
		{
			return _screenRect.Contains(new Vector2(position.x, Screen.height - position.y));
		}
		
		public virtual void Update()
		{
			bool held = Input.touchCount > 0 || Input.GetMouseButton(0);
			Vector2 position = pointer;
			if(held && !_down && Holds(position))
			{
				_down = true;
				Down(position);
			}
			else if(held && _down)
			{
				Pressed(position);
			}
			else if(!held && _down)
			{
				_down = false;
				Up(position);
			}
		}
		
		public virtual void Down(Vector2 position)
		{
		}
		
		public virtual void Pressed(Vector2 position)
		{
		}
		
		public virtual void Up(Vector2 position)
		{
			if(OnUp != null)
			{
				OnUp();
			}
		}
		
		public virtual void Destroy()
		{
			_areas.Remove(this);
		}
	}
	
	/// <summary>
	/// Tells a swipe (OnSwipe, with its direction: 1 right, -1 left) from a tap (OnTap).
	/// </summary>
	public class GUI2DSwipeTouchArea : GUI2DTouchArea
	{
		public const float SWIPE_PIXELS = 40;
		
		public event Action<float> OnSwipe;
		public event Action<float> OnTap;
		
		protected Vector2 _start;
		
		public GUI2DSwipeTouchArea(Rect screenRect) : base(screenRect)
		{
		}
		
		public override void Down(Vector2 position)
		{
			base.Down(position);
			_start = position;
		}
		
		public override void Up(Vector2 position)
		{
			base.Up(position);
			float dx = position.x - _start.x;
			if(Mathf.Abs(dx) >= SWIPE_PIXELS)
			{
				if(OnSwipe != null)
				{
					OnSwipe(Mathf.Sign(dx));
				}
			}
			else if(OnTap != null)
			{
				OnTap(0);
			}
		}
	}
	
	/// <summary>
	/// A button that switches something each time it is let go.
	/// </summary>
	public class GUI2DSwitchTouchArea : GUI2DTouchArea
	{
		public GUI2DSwitchTouchArea(Rect screenRect) : base(screenRect)
		{
		}
	}
	
	/// <summary>
	/// A picture drawn on screen: position and size in pixels (y from the top), centre, angle and alpha.
	/// </summary>
	public class Sprite
	{
		public Texture2D MainTexture;
		public float CenterX, CenterY, X, Y, Width, Angle;
		public float Alpha = 1;
		public bool Visible = true;
		
		public void Destroy()
		{
			Visible = false;
			MainTexture = null;
		}
	}
}

using System.Collections.Generic;
using UnityEngine;

namespace telvaTro.Accessibiliy
{
	/// <summary>
	/// Keyboard use of the GUI: the selectable buttons of the current screen, one of them focused. Up and Down
	/// move the focus, OK clicks the focused button, Left and Right run its row handlers or, without them, move
	/// the focus too.
	/// </summary>
	public class AccessibilityManager
	{
		/// <summary>
		/// This frame's presses of the keys the GUI listens to.
		/// </summary>
		public class Keyboard
		{
			/// <summary>
			/// Return or Fire; on a mobile build, which has no keys, a touch too (on a desktop the mouse clicks buttons).
			/// </summary>
			public bool OnOk()
			{
				return OnOkKey() || (Platforms.platform == Platform.iPhone && Input.GetMouseButtonDown(0));
			}
			
			public bool OnOkKey()
			{
				return Input.GetKeyDown(KeyCode.Return) || Input.GetButtonDown("Fire");
			}
			
			public bool OnLeft()
			{
				return Input.GetKeyDown(KeyCode.LeftArrow);
			}
			
			public bool OnRight()
			{
				return Input.GetKeyDown(KeyCode.RightArrow);
			}
			
			public bool OnUp()
			{
				return Input.GetKeyDown(KeyCode.UpArrow);
			}
			
			public bool OnDown()
			{
				return Input.GetKeyDown(KeyCode.DownArrow);
			}
		}
		
		private class Selectable
		{
			public TalriNoButton button;
			public TalriNoComponent.TalriNoEvent onLeft;
			public TalriNoComponent.TalriNoEvent onRight;
		}
		
		private static AccessibilityManager _self;
		private static Keyboard _keyboard = new Keyboard();
		
		private List<Selectable> _selectables = new List<Selectable>();
		private Selectable _focused;
		
		public static AccessibilityManager Self
		{
			get
			{
				if(_self == null)
				{
					_self = new AccessibilityManager();
				}
				return _self;
			}
		}
		
		public static Keyboard currentKeyb
		{
			get
			{
				return _keyboard;
			}
		}
		
		/// <summary>
		/// Forgets the selectable buttons, before a new screen or modal makes its own.
		/// </summary>
		public void Clear()
		{
			_selectables.Clear();
			_focused = null;
		}
		
		public void Add(TalriNoButton button, bool firstSelected, TalriNoComponent.TalriNoEvent onLeft, TalriNoComponent.TalriNoEvent onRight)
		{
			Selectable selectable = new Selectable();
			selectable.button = button;
			selectable.onLeft = onLeft;
			selectable.onRight = onRight;
			_selectables.Add(selectable);
			if(firstSelected || _focused == null)
			{
				_focused = selectable;
			}
		}
		
		private void Move(int step)
		{
			int index = (_selectables.IndexOf(_focused) + step + _selectables.Count) % _selectables.Count;
			_focused = _selectables[index];
		}
		
		/// <summary>
		/// Runs once a frame, paused or not.
		/// </summary>
		public void Update()
		{
			_selectables.RemoveAll(s => s.button == null);
			if(_selectables.Count == 0)
			{
				_focused = null;
				return;
			}
			if(_focused == null || !_selectables.Contains(_focused))
			{
				_focused = _selectables[0];
			}
			Selectable current = _focused;
			if(_keyboard.OnUp())
			{
				Move(-1);
			}
			else if(_keyboard.OnDown())
			{
				Move(1);
			}
			else if(_keyboard.OnLeft())
			{
				if(current.onLeft != null)
				{
					current.onLeft(Input.mousePosition, current.button);
				}
				else
				{
					Move(-1);
				}
			}
			else if(_keyboard.OnRight())
			{
				if(current.onRight != null)
				{
					current.onRight(Input.mousePosition, current.button);
				}
				else
				{
					Move(1);
				}
			}
			else if(_keyboard.OnOkKey())
			{
				current.button.fire("onMouseUp", Input.mousePosition);
			}
		}
	}
}

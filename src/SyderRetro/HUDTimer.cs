/*
 * Shows "label: m:ss" taken from one of three sources: the level's timeline, a state's running
 * time or a countdown. Setting source sorts the object by its type name into one typed field.
 * Update polls whichever field is set and passes the whole seconds to SetText, which skips
 * unchanged values. HUDTimerCountDown counts its time down to zero and stops there.
 */
using System;
using UnityEngine;

using telvaTro.GUI3D;
using telvaTro.Geometry3D;
using telvaTro.Shaders;
using telvaTro.Processes;

namespace SyderRetro
{
	public class HUDTimer : GUI3DGadget
	{
		protected static HUDTimer _current;
		
		public HUDTimer()
		{
			InitGUILayerIfNotExists();
			
			// A TalriNo label at (60, 142) using the "TimerText" skin.
			timeText = TalriNoLabel.create("LGui.TimerText",string.Empty,60,142);
			timeText.setSkin("TimerText");
		}
		
		public static HUDTimer current
		{
			get
			{	
				if( _current == null )
				{
					_current = new HUDTimer();
				}
				
				return _current;
			}
		}
		
		
		public object source
		{
			get { return _source; }
			set {	
					_source = value; 
					
					UpdateSource();
				}
		}
		
		public void UpdateSource()
		{
			if( _source == null)	
			{
				_sourceASLevelLogic = null;
				_sourceAsState = null;
				_sourceAsCountDown = null;
				SetText(0);
				return;	
			}
			
			// The type name is tested against three substrings in turn, and a later match
			// overrides an earlier one. For LevelLogic the shared LevelLogic.current is used, not
			// the given object. A type whose name contains "State" but is not
			// StateScriptableObjectState throws InvalidCastException at the cast.
			if( _source.GetType().Name.Contains("LevelLogic"))
			{
				_sourceASLevelLogic = LevelLogic.current;
				_sourceAsState = null;
				_sourceAsCountDown = null;
			}

			if( _source.GetType().Name.Contains("State"))
			{
				_sourceASLevelLogic = null;
				_sourceAsState = (StateScriptableObjectState)_source;
				_sourceAsCountDown = null;
			}
			
			if( _source.GetType().Name.Contains("CountDown"))
			{
				_sourceASLevelLogic = null;
				_sourceAsState = null;
				_sourceAsCountDown = (HUDTimerCountDown)_source;
			}
		}
		
		#region Life and death
		public void Update()
		{
			if( _source == null)
				return;
			
			if( _sourceAsState != null)
			{
				SetText((int)_sourceAsState.stateTime);
			}
			
			if( _sourceASLevelLogic != null)
			{
				SetText((int)_sourceASLevelLogic.timeLine.time);
			}
			
			if( _sourceAsCountDown != null)
			{
				SetText((int)_sourceAsCountDown.time);
			}
		}
		
		/// <summary>
		/// Starts at int.MaxValue so the first SetText always writes.
		/// </summary>
		protected int _lastInt = int.MaxValue;
		private void SetText(int val)
		{
			if( _lastInt == val)
				return;
			
			_lastInt = val;
			string output = label + ": ";
			// For example, 75 seconds shows "Timer: 1:15". TimeSpan.Minutes drops whole hours, so
			// 3725 seconds shows "2:05".
			TimeSpan timeSpan = new TimeSpan(0,0, 0,val, 0);
			output +=  string.Empty + timeSpan.Minutes +":" +( timeSpan.Seconds < 10? "0"+timeSpan.Seconds: timeSpan.Seconds.ToString());
			timeText.setText(output);
		}
		
		public override void Destroy ()
		{
			_current = null;
			base.Destroy ();
		}
		#endregion 
		
		#region Internal data
		protected TalriNoLabel timeText;
		protected object _source;
		protected LevelLogic _sourceASLevelLogic;
		protected StateScriptableObjectState _sourceAsState;
		protected HUDTimerCountDown _sourceAsCountDown;
		#endregion

		public string label = "Timer";
	}
	
	// ------------------------------------------
	// COUNTDOWN
	// ------------------------------------------
	public class HUDTimerCountDown : Process
	{
		protected float _time;
		
		/// <summary>
		/// Hands itself to ApplicationManager.Run on construction. InGameHUD.Destroy later passes
		/// it to ApplicationManager.Stop.
		/// </summary>
		public HUDTimerCountDown(int time_)
		{
			_time = time_;
			ApplicationManager.Run(this);
		}
		
		public float time
		{
			get{ return _time; }
		}
		
		public override void Update ()
		{
			base.Update ();
			
			// Subtracts elapsed frame time and clamps at 0, so time never goes negative.
			_time -= Time.deltaTime;
			if( _time <0)
			{
				_time = 0;
			}
		}
	}
}

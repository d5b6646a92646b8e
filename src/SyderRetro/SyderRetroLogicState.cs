using System;
using UnityEngine;
using telvaTro.States;

namespace SyderRetro
{
	/// <summary>
	/// A state of the game logic. Changes are made at once; the view builds its matching state afterwards.
	/// </summary>
	public class SyderRetroLogicState : State
	{
		protected SyderRetroLogic _parentGamelogic;
		protected SyderRetroLogicState _previousState;
		
		protected Type _delayedStateType;
		protected float _delayedStateTime;
		
		public SyderRetroLogicState(SyderRetroLogic parentGameLogic)
		{
			_parentGamelogic = parentGameLogic;
		}
		
		public SyderRetroLogic parentGamelogic
		{
			get
			{
				return _parentGamelogic;
			}
		}
		
		/// <summary>
		/// Whether this is still the logic's current state.
		/// </summary>
		protected bool isCurrent
		{
			get
			{
				return _parentGamelogic.StateManager.Current == this;
			}
		}
		
		public virtual SyderRetroLogicState GetPreviousState()
		{
			return _previousState;
		}
		
		public override void Initialize()
		{
			base.Initialize();
			Trace.Log("::Initialize " + GetType().Name);
		}
		
		/// <summary>
		/// Runs a change asked for with ChangeDelay once its time has passed.
		/// </summary>
		public override void Update()
		{
			base.Update();
			if(_delayedStateType != null)
			{
				_delayedStateTime -= Time.deltaTime;
				if(_delayedStateTime <= 0)
				{
					Type type = _delayedStateType;
					_delayedStateType = null;
					Change(type);
				}
			}
		}
		
		/// <summary>
		/// Makes next the current logic state; it remembers this one as its previous state.
		/// </summary>
		public void Change(SyderRetroLogicState next)
		{
			next._previousState = this;
			_parentGamelogic.StateManager.Change(next);
			_parentGamelogic.DispatchChangeState();
		}
		
		/// <summary>
		/// Changes to a new state of that type, made with this state's logic.
		/// </summary>
		public void Change(Type stateType)
		{
			Change((SyderRetroLogicState)Activator.CreateInstance(stateType, new object[] { _parentGamelogic }));
		}
		
		public void ChangeDelay(Type stateType, float seconds)
		{
			_delayedStateType = stateType;
			_delayedStateTime = seconds;
		}
		
		/// <summary>
		/// Goes back to a new state of the previous state's type; nothing once this state is not current.
		/// </summary>
		public virtual void Back()
		{
			if(!isCurrent || GetPreviousState() == null)
			{
				return;
			}
			Change(GetPreviousState().GetType());
		}
	}
}

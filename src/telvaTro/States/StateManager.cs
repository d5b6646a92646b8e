namespace telvaTro.States
{
	/// <summary>
	/// Holds one current state; a change is made at once.
	/// </summary>
	public class StateManager
	{
		private State _current;
		
		public State Current
		{
			get
			{
				return _current;
			}
		}
		
		/// <summary>
		/// Destroys the current state (unless it was destroyed already), makes next current and initializes it.
		/// </summary>
		public void Change(State next)
		{
			State previous = _current;
			_current = next;
			DestroyState(previous);
			if(next != null)
			{
				next.stateManager = this;
				next.destroyed = false;
				next.Initialize();
			}
		}
		
		public void Update()
		{
			if(_current != null)
			{
				_current.Update();
			}
		}
		
		/// <summary>
		/// Destroys the current state; it stays current, the machine's last state, for what still reads it (a
		/// stopped ship's view while it fades out).
		/// </summary>
		public void Destroy()
		{
			DestroyState(_current);
		}
		
		private static void DestroyState(State state)
		{
			if(state != null && !state.destroyed)
			{
				state.Destroy();
				state.destroyed = true;
			}
		}
	}
}

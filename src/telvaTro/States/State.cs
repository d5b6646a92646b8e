namespace telvaTro.States
{
	/// <summary>
	/// One state of a StateManager.
	/// </summary>
	public class State
	{
		protected StateManager _stateManager;
		
		private bool _destroyed = false;
		
		internal StateManager stateManager
		{
			set
			{
				_stateManager = value;
			}
		}
		
		internal bool destroyed
		{
			get
			{
				return _destroyed;
			}
			set
			{
				_destroyed = value;
			}
		}
		
		public virtual void Initialize()
		{
		}
		
		public virtual void Update()
		{
		}
		
		/// <summary>
		/// Marks the state destroyed, so that its manager does not destroy it a second time.
		/// </summary>
		public virtual void Destroy()
		{
			_destroyed = true;
		}
	}
}

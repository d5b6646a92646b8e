namespace telvaTro.States
{
	/// <summary>
	/// Something driven by a state machine.
	/// </summary>
	public class Stateable
	{
		protected StateManager _stateManager = new StateManager();
		
		public StateManager StateManager
		{
			get
			{
				return _stateManager;
			}
		}
		
		public virtual void Initialize()
		{
		}
	}
}

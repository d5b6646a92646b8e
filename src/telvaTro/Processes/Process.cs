namespace telvaTro.Processes
{
	/// <summary>
	/// A process with empty steps; subclasses override the ones they need.
	/// </summary>
	public class Process : IProcess
	{
		protected bool _ignorePause = false;
		
		public bool ignorePause
		{
			get
			{
				return _ignorePause;
			}
		}
		
		public virtual void Initialize()
		{
		}
		
		public virtual void Update()
		{
		}
		
		public virtual void Destroy()
		{
		}
	}
}

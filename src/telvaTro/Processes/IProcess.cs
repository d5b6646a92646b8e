namespace telvaTro.Processes
{
	/// <summary>
	/// Something the ApplicationManager ticks once a frame.
	/// </summary>
	public interface IProcess
	{
		void Initialize();
		void Update();
		void Destroy();
		bool ignorePause { get; }
	}
}

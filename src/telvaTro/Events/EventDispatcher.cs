namespace telvaTro.Events
{
	/// <summary>
	/// Base of the game's event handlers; it adds nothing by itself.
	/// </summary>
	public class EventDispatcher
	{
		public EventDispatcher()
		{
		}
	}
}

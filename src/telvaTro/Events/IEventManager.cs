namespace telvaTro.Events
{
	/// <summary>
	/// Events written by code for the scripts: a source object (or a source name) and an event name.
	/// </summary>
	public interface IEventManager
	{
		void WriteEvent(object source, string eventName);
		
		/// <summary>
		/// Drops the pending events of the same source whose name starts with removePrefix, then writes.
		/// </summary>
		void WriteEventRemovingOther(object source, string eventName, string removePrefix);
	}
}

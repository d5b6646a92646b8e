using System.Collections.Generic;

namespace telvaTro.Events
{
	/// <summary>
	/// Keeps the events until the manager is cleared; each reader keeps which ones it has read.
	/// </summary>
	public class EventManager : IEventManager
	{
		private class PendingEvent
		{
			public object source;
			public string name;
		}
		
		private List<PendingEvent> _events = new List<PendingEvent>();
		
		/// <summary>
		/// Sources match by reference, or by value for named (string) sources. A null source matches any.
		/// </summary>
		private static bool SameSource(object a, object b)
		{
			if(a == null)
			{
				return true;
			}
			return ReferenceEquals(a, b) || (a is string && a.Equals(b));
		}
		
		public void WriteEvent(object source, string eventName)
		{
			_events.Add(new PendingEvent { source = source, name = eventName });
		}
		
		public void WriteEventRemovingOther(object source, string eventName, string removePrefix)
		{
			_events.RemoveAll(e => SameSource(source, e.source) && e.name.StartsWith(removePrefix));
			WriteEvent(source, eventName);
		}
		
		/// <summary>
		/// The first event of that name and source that is not among those already read; null when none is.
		/// </summary>
		public object FindEvent(object source, string eventName, ICollection<object> alreadyRead)
		{
			return _events.Find(e => e.name == eventName && SameSource(source, e.source) && !alreadyRead.Contains(e));
		}
		
		/// <summary>
		/// Forgets every pending event.
		/// </summary>
		public void Clear()
		{
			_events.Clear();
		}
	}
}

using System.Collections.Generic;

namespace telvaTro.Events
{
	/// <summary>
	/// Keeps each event until a script reads it or the manager is cleared.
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
		
		public bool HasEvent(object source, string eventName)
		{
			return _events.Exists(e => e.name == eventName && SameSource(source, e.source));
		}
		
		/// <summary>
		/// Takes the first pending event of that name and source; false when there is none.
		/// </summary>
		public bool ReadEvent(object source, string eventName)
		{
			int index = _events.FindIndex(e => e.name == eventName && SameSource(source, e.source));
			if(index < 0)
			{
				return false;
			}
			_events.RemoveAt(index);
			return true;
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

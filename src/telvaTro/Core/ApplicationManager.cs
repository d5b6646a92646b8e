using System;
using System.Collections.Generic;
using telvaTro.Processes;
using telvaTro.Events;

namespace telvaTro
{
	/// <summary>
	/// Holds the ApplicationManager, so that it is reached as telvaTro.Core.ApplicationManager and, through the
	/// global using static below, unqualified everywhere.
	/// </summary>
	public static class Core
	{
		/// <summary>
		/// Runs the registered processes once a frame and keeps the services by name and by type.
		/// </summary>
		public class ApplicationManager
		{
			/// <summary>
			/// While set, processes whose ignorePause is false are not updated.
			/// </summary>
			public static bool PAUSE_PROCESSES = false;
			
			private static ServiceRegistry _services = new ServiceRegistry();
			private static ProcessList _processes = new ProcessList();
			
			public static ServiceRegistry Services
			{
				get
				{
					return _services;
				}
			}
			
			public static ProcessList Processes
			{
				get
				{
					return _processes;
				}
			}
			
			/// <summary>
			/// Empties the registry and the process list, and registers the event manager as IEventManager.
			/// </summary>
			public static void Initialize()
			{
				PAUSE_PROCESSES = false;
				_services = new ServiceRegistry();
				_processes = new ProcessList();
				_services.Add<IEventManager>(new EventManager());
			}
			
			/// <summary>
			/// Registers a process for ticking. It is not initialized here: callers run it from their own
			/// Initialize.
			/// </summary>
			public static void Run(IProcess process)
			{
				_processes.Add(process);
			}
			
			/// <summary>
			/// Unregisters a process and destroys it, once. Null and processes not running are ignored.
			/// </summary>
			public static void Stop(IProcess process)
			{
				if(process != null && _processes.Remove(process))
				{
					process.Destroy();
				}
			}
			
			/// <summary>
			/// Ticks the processes, then the easings and the GUI keyboard, which run while paused too.
			/// </summary>
			public static void Update()
			{
				_processes.Update(PAUSE_PROCESSES);
				EasingManager.Update();
				telvaTro.Accessibiliy.AccessibilityManager.Self.Update();
			}
		}
		
		public class ServiceRegistry
		{
			private Dictionary<object, object> _byKey = new Dictionary<object, object>();
			
			public void Add(string name, object service)
			{
				_byKey[name] = service;
			}
			
			public void Add<T>(T service)
			{
				_byKey[typeof(T)] = service;
			}
			
			public object Get(string name)
			{
				object service;
				return name != null && _byKey.TryGetValue(name, out service) ? service : null;
			}
			
			/// <summary>
			/// The service kept under this type, else the first one that is of this type.
			/// </summary>
			public object Get(Type type)
			{
				if(type == null)
				{
					return null;
				}
				object service;
				if(_byKey.TryGetValue(type, out service))
				{
					return service;
				}
				foreach(object s in _byKey.Values)
				{
					if(type.IsInstanceOfType(s))
					{
						return s;
					}
				}
				return null;
			}
			
			public T Get<T>()
			{
				object service = Get(typeof(T));
				return service is T ? (T)service : default(T);
			}
			
			public void Remove(string name)
			{
				_byKey.Remove(name);
			}
			
			/// <summary>
			/// Removes the service under every key it is kept by.
			/// </summary>
			public void Remove(object service)
			{
				if(service is string)
				{
					Remove((string)service);
					return;
				}
				List<object> keys = new List<object>();
				foreach(KeyValuePair<object, object> pair in _byKey)
				{
					if(ReferenceEquals(pair.Value, service))
					{
						keys.Add(pair.Key);
					}
				}
				foreach(object key in keys)
				{
					_byKey.Remove(key);
				}
			}
		}
		
		public class ProcessList
		{
			private List<IProcess> _processes = new List<IProcess>();
			
			public void Add(IProcess process)
			{
				if(process != null && !_processes.Contains(process))
				{
					_processes.Add(process);
				}
			}
			
			public bool Remove(IProcess process)
			{
				return _processes.Remove(process);
			}
			
			/// <summary>
			/// Ticks a snapshot of the list; a process stopped earlier in the same tick is skipped.
			/// </summary>
			public void Update(bool paused)
			{
				foreach(IProcess process in _processes.ToArray())
				{
					if(!_processes.Contains(process))
					{
						continue;
					}
					if(paused && !process.ignorePause)
					{
						continue;
					}
					process.Update();
				}
			}
		}
	}
}

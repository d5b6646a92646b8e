using System;
using System.Collections.Generic;

namespace telvaTro.Pools
{
	/// <summary>
	/// Keeps instances of T made ahead of time; GetOne activates a free one, ReleaseOne gives it back.
	/// </summary>
	public class Pool<T>
	{
		private List<T> _free = new List<T>();
		private List<T> _used = new List<T>();
		
		public Pool(int preallocate)
		{
			for(int i = 0; i < preallocate; i++)
			{
				_free.Add(Create());
			}
		}
		
		private T Create()
		{
			T item = (T)Activator.CreateInstance(typeof(T));
			// Made once, then left free, as a released one is.
			if(item is IPoolable)
			{
				((IPoolable)item).Initialize();
				((IPoolable)item).Release();
			}
			return item;
		}
		
		/// <summary>
		/// A free instance, activated; a new one when none is free.
		/// </summary>
		public T GetOne()
		{
			T item;
			if(_free.Count > 0)
			{
				item = _free[_free.Count - 1];
				_free.RemoveAt(_free.Count - 1);
			}
			else
			{
				item = Create();
			}
			_used.Add(item);
			if(item is IPoolable)
			{
				((IPoolable)item).Activate();
			}
			return item;
		}
		
		/// <summary>
		/// Releases an instance in use; one already free is left alone.
		/// </summary>
		public void ReleaseOne(T item)
		{
			if(!_used.Remove(item))
			{
				return;
			}
			if(item is IPoolable)
			{
				((IPoolable)item).Release();
			}
			_free.Add(item);
		}
		
		public void ReleaseAll()
		{
			foreach(T item in _used.ToArray())
			{
				ReleaseOne(item);
			}
		}
	}
}

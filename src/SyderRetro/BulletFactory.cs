/*
 * Lazily created single factory that keeps one pool per bullet type. Each Pool<T> is built by
 * reflection with 300 slots the first time its type is requested, or with a configured size in
 * PreloadPools. Bullets handed out through the Type overload are also tracked in _activeBullets so
 * ReleaseAllBulletsOfAllTypes can return them, and ReleaseBullet<T> drops a bullet from that list
 * as it returns it.
 */
using System;
using System.Collections.Generic;
using telvaTro.Pools;

namespace SyderRetro
{
	public class BulletFactory
	{
		private static BulletFactory _instance;
		public List<IBullet> _activeBullets = new List<IBullet>();
		
		private Dictionary<Type, object> _pools = new Dictionary<Type,object>();
		
		public static BulletFactory Self
		{
			get 
			{ 
				if(_instance == null)
				{
					_instance = new BulletFactory();
				}
				return _instance;
			}
		}
		
		public BulletFactory ()
		{
		}
		
		/// <summary>
		/// The generic overload takes from the pool without adding to _activeBullets.
		/// </summary>
		public T GetBullet<T>() where T : IBullet
		{
			Type type = typeof(T);
			InitializeIfNeeded(type);
			
			Pool<T> pool = (Pool<T>)_pools[type];
			
			return pool.GetOne();
		}
		
		public IBullet GetBullet(Type type)
		{
			InitializeIfNeeded(type);
			
			object pool = _pools[type];
			
			// GetOne is called by reflection because the pool type is known only at run time. The
			// result is null if the item is not an IBullet.
			IBullet bullet = (pool.GetType().GetMethod("GetOne").Invoke(pool, null) as IBullet);
			
			_activeBullets.Add(bullet);
			
			return bullet;
		}
		
		public void ReleaseBullet<T>(IBullet bulletToRelease) where T : IBullet
		{
			Type type = typeof(T);
			InitializeIfNeeded(type);
			
			Pool<T> pool = (Pool<T>)_pools[type];
			
			pool.ReleaseOne((T)bulletToRelease);
			_activeBullets.Remove(bulletToRelease);
		}
		
		public void ReleaseAllBulletsOfAllTypes()
		{
			foreach(Type bulletType in _pools.Keys)
			{	
				
				object pool = _pools[bulletType];
				
				pool.GetType().GetMethod("ReleaseAll").Invoke(pool, null);
			}
	
			// The array copy lets the loop remove items from _activeBullets while iterating. Each
			// bullet goes back to the pool for its run-time type.
			IBullet[] activeBullets = _activeBullets.ToArray();
			
			foreach(IBullet bullet in activeBullets)
			{
				if(bullet == null)
					continue;
			
				Type type = bullet.GetType();
				_pools[type].GetType().GetMethod("ReleaseOne").Invoke(_pools[type], new object[]{bullet});
				_activeBullets.Remove(bullet);
			}
		}
		
		
		private void InitializeIfNeeded(Type type)
		{
			if(!_pools.ContainsKey(type))
			{
				_pools[type] = Activator.CreateInstance(typeof(Pool<>).MakeGenericType(new Type[]{type}), 300);
			}
		}
		
		public void PreloadPools(){
			
			if(SyderRetroDef.Self.Config.DefsToPreload.BulletPools != null)
			{
				foreach(PoolDef pool in SyderRetroDef.Self.Config.DefsToPreload.BulletPools)
				{
					
					Type type = ReflectionUtils.GetTypeUsingAssembly("SyderRetro.Bullet_"+pool.className, this);
					
					if(type == null) continue;
				
					// int.Parse throws on a count that is not a whole number. An existing pool for
					// the same type is replaced, not resized.
					int count =  int.Parse(pool.NumberOfInstance);
					_pools[type] = Activator.CreateInstance(typeof(Pool<>).MakeGenericType(new Type[]{type}), count);
				}
			}
		}
	}
}

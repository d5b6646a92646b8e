/*
 * Logic for a spawned power-up, built from its def. It becomes a running process only when
 * Initialize is called. Update does nothing, and Destroy raises OnDestroy for any listeners.
 */
using UnityEngine;
using telvaTro.Processes;
using telvaTro.Utils;

namespace SyderRetro
{
	public class PowerUpLogic : IProcess 
	{
		public delegate void PowerUpEvent( );
		
		public event PowerUpEvent OnDestroy;
		protected PowerUpDef	_def;

		#region CREATION
		
		/// <summary>
		/// Does not call Initialize; the caller must, as LevelLogic.SpawnPowerUp does.
		/// </summary>
		public static PowerUpLogic CreateFromDef( PowerUpDef def_ )
		{
			PowerUpLogic powerUpLogic = new PowerUpLogic(  );
			powerUpLogic._def = def_;
			return powerUpLogic;
		}

		
		#endregion ( CREATION )
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}
	
		public PowerUpDef def
		{
			get
			{
				return _def;
			}
		}



		#region INIT DESTROY
		
		public virtual void Initialize( )
		{
			ApplicationManager.Run( this );
		}
		
		public virtual void Update( )
		{
			
		}
		
		public virtual void Destroy( )
		{
			
			if ( OnDestroy!=null )
			{
				OnDestroy( );
			}
		}
		
		#endregion ( INIT DESTROY )
	}
}

/*
 * Marks a ship as pinging for a fixed time. Adding it to a ship sets the ship's pinging flag,
 * Update sets the flag again if it was cleared, and once the duration is exceeded the process
 * stops itself. Destroy removes it from the ship, which clears the flag.
 */
using telvaTro.Processes;

namespace SyderRetro
{
	public class Ping_Base : ShipLogicComponent, IProcess 
	{
		protected float _duration;
		protected float _lifeTime;
	
		public Ping_Base( float duration )
		{
			_duration 	= duration;
			Initialize();
		}
		
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}


		#region INIT DESTROY
		
		public void Initialize( )
		{
			ApplicationManager.Run( this );
		}
		
		public void Update( )
		{
			if ( parentShip == null ) return;
			// Sets the flag again if something cleared it while this ping is still running.
			if ( parentShip.pinging == false)
			{
				parentShip.pinging = true;
			}
									
			_lifeTime += UnityEngine.Time.deltaTime;
			
			if ( _lifeTime > _duration )
			{
				ApplicationManager.Stop( this );
			}
		}
		
		public void Destroy( )
		{
			RemoveFromShip( parentShip );
		}

		public override void AddToShip( GenericLogicShip ship )
		{
			base.AddToShip( ship );
			ship.pinging = true;
		}
		
		public override void RemoveFromShip( GenericLogicShip ship )
		{
			base.RemoveFromShip( ship );
			// The flag is cleared even if another ping is still attached to the same ship.
			ship.pinging = false;
		}


		#endregion ( INIT DESTROY )
		
		
		
		public override string ToString()
		{
			return "Ping\n";
		}
		
	}
}

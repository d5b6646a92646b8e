/*
 * A ship component that hands out power-ups in steps. Each ramp ID has its own counter. Every
 * AddRamp call grants the power-ups listed for the ramp level equal to the current count, then
 * advances the count. Power-ups are added through the parent ship's view. Reset clears all
 * counters, so the next call for every ramp starts again at the first level.
 */
using System.Collections.Generic;
using telvaTro.Processes;

namespace SyderRetro
{
	public class PowerUpRamp_Base : ShipLogicComponent, IProcess 
	{
		/// <summary>
		/// The level number used the first time a ramp ID is seen.
		/// </summary>
		protected int _startCount = 1;

		/// <summary>
		/// The last level number for each ramp ID that had power-ups defined, reused when a later
		/// count has none.
		/// </summary>
		protected Dictionary < string, int > _lastNotEmptyLevelID = new Dictionary<string, int>();
		/// <summary>
		/// The next level number for each ramp ID.
		/// </summary>
		protected Dictionary < string, int > _rampCounter = new Dictionary<string, int>();
		
		
		public PowerUpRamp_Base()
		{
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
		}
		
		public void Destroy( )
		{
			RemoveFromShip( parentShip );
		}

		public override void AddToShip( GenericLogicShip ship )
		{
			base.AddToShip( ship );
		}
		
		public override void RemoveFromShip( GenericLogicShip ship )
		{
			base.RemoveFromShip( ship );
		}		
		#endregion ( INIT DESTROY )

		
		/// <summary>
		/// Example: a ramp with levels 1 and 2 grants level 1, then level 2, then level 2 again on
		/// the third call. If the first count has no level, nothing is granted, but the counter
		/// still advances.
		/// </summary>
		public void AddRamp( PowerUpRampDef rampDef )
		{
			string powerupRampId = rampDef.RampID;
			if (!_rampCounter.ContainsKey( powerupRampId ))
			{
				_rampCounter[ powerupRampId ] = _startCount ;
			}

			int count = _rampCounter[ powerupRampId ];
			// Counts with no level defined reuse the ramp's last non-empty level. Each ramp ID keeps
			// its own.
			if ( rampDef.levelsByID.ContainsKey(count) ) 
			{
				AddPowerUpLevels( rampDef.levelsByID[ count ] );
				_lastNotEmptyLevelID[ powerupRampId ] = count;
			}
			else if ( _lastNotEmptyLevelID.ContainsKey( powerupRampId ) )
			{
				AddPowerUpLevels( rampDef.levelsByID[ _lastNotEmptyLevelID[ powerupRampId ] ] );
			}
			_rampCounter[ powerupRampId ] ++ ;
		}

		
		public void AddPowerUpLevels( List<PowerUpLevelDef> levelsHavingOfcurrentLevelCount )
		{
			foreach ( PowerUpLevelDef powerUpLevelDef in levelsHavingOfcurrentLevelCount )
			{			
				PowerUpDef powerUpDef = SyderRetroDef.Self.GetPowerUpDef( powerUpLevelDef.PowerUpDefName );
				
				// Power-ups whose def is not found, or calls made while the ship has no view, are
				// skipped.
				if ( powerUpDef != null && parentShip.view != null )
				{
					parentShip.view.AddPowerUp( powerUpDef );
				}
			}
		}

		public void Reset()
		{
			_rampCounter = new Dictionary < string, int >();
			_lastNotEmptyLevelID = new Dictionary < string, int >();
		}

		#region TO STRING
		public override string ToString()
		{
			string str = "PoweupRamp\n";
			foreach ( string key in _rampCounter.Keys )
			{
				str += "  [" + key + "]=" + _rampCounter[key] + "\n";
			}

			
			return str;
		}
		#endregion
		
	}
}

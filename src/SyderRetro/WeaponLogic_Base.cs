/*
 * A weapon attached to a ship, built from the weapon def named at construction. Its life works
 * like a shield's: 0 or an unparsable duration means infinite, otherwise it counts down and stops
 * the process. Ammo starts at the def's ammo limit. Adding a weapon replaces any weapon on the
 * ship with the same tag. A bomb takes one from the ship's BombNumber when added and increments
 * PlayerBombsFired when destroyed.
 */
using telvaTro.Processes;

namespace SyderRetro
{
	public class WeaponLogic_Base : ShipLogicComponent, IProcess 
	{
		protected WeaponDef _def;
		protected	bool	_lifeInfinite;
		protected	float	_lifeDuration;
		protected	float	_life;
		protected	float	_ammo;
		/// <summary>
		/// The ship's bomb count right after this bomb took one; for example, 3 bombs leave 2 here.
		/// </summary>
		protected	float	_bombQtyOnDestroy;
		public    	bool	active = true;
		public AttributesGroupLogic attributes;
		
		public WeaponLogic_Base( string weaponType_ )
		{
			_def = SyderRetroDef.Self.GetWeaponDef( weaponType_ );	
			
			Initialize(  );
		}
		
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}

		
		public WeaponDef def
		{
			get
			{
				return _def;
			}
		}	
		
		public bool isInfinite
		{
			get
			{
				return _lifeInfinite;
			}
		}
		
		public float duration
		{
			get
			{
				return _lifeDuration;
			}
		}

		
		#region INIT DESTROY
		
		public void Initialize( )
		{
			ApplicationManager.Run( this );
			
			float durationF = 0;
			// TryParse leaves durationF at 0 on failure, which makes the weapon infinite.
			float.TryParse( _def.duration, out durationF );			

			if ( durationF == 0 )
			{
				_lifeInfinite = true;
			}
			else
			{
				_lifeDuration = _life = durationF;
			}

			_ammo = def.ammoLimit;
			attributes = AttributesGroupLogic.CreateFromDef( _def.attributes );
		}
		
		public void Update( )
		{
			if ( !_lifeInfinite )
			{
				_life -= UnityEngine.Time.deltaTime;
				if ( _life <= 0 )
				{
					ApplicationManager.Stop( this );
				}
			}
		}
		
		public void Destroy( )
		{
			RemoveFromShip( parentShip );

			// The bomb-fired counter rises whenever a bomb weapon is destroyed, whether from ammo
			// use or from its timer.
			if ( IsBomb() )
			{
				parentShip.attributes.GetAttribute( "PlayerBombsFired" ).floatValue ++;
			}
		}

		#endregion ( INIT DESTROY )
		
		public override void AddToShip( GenericLogicShip ship )
		{
			string tag = def.Tag;
			// The existing weapon is looked up before this one is registered, so the lookup cannot
			// return the new weapon.
			WeaponLogic_Base removingProcess = ship.HasWeaponWithTag( tag );
			
			base.AddToShip( ship );
			
			if ( removingProcess != null )
			{
				removingProcess.RemoveFromShip( ship );
			}

			if ( IsBomb() )
			{
				_bombQtyOnDestroy = parentShip.attributes.GetAttribute( "BombNumber" ).floatValue - 1;
				parentShip.attributes.GetAttribute( "BombNumber" ).floatValue -= 1;
			}
		}

		public void SubtractAmmo( float number )
		{
			_ammo -= number;

			// An ammoLimit of 0 or less means unlimited ammo, so the weapon is never destroyed for
			// running out.
			if ( def.ammoLimit > 0  && _ammo <= 0 )
			{
				Destroy();
			}
		}

		public bool IsBomb()
		{
			// Only the exact lowercase text "true" marks a bomb.
			return def.isBomb == "true";
		}

		public override string ToString()
		{
			return "Weapon [" + def.name + "] Time:" + _life + " | #Shooters:" + (_def.shooters == null ? 0 : _def.shooters.Length) + "]" ;
		}
	}
}

/*
 * A shield attached to a ship, built from the shield def named at construction. A duration of 0,
 * or one that cannot be parsed, makes the shield last indefinitely. Otherwise it counts down and
 * stops its process at zero. Adding it to a ship also creates one attribute modifier for each
 * entry in the def's "Owner" group. GetNormalizedValue reports the remaining fraction of its life.
 */
using telvaTro.Processes;


namespace SyderRetro
{
	public class ShieldLogic_Base : ShipLogicComponent, IProcess 
	{
		protected ShieldDef	_def;
		
		protected	bool	_lifeInfinite;
		protected	float	_lifeDuration;
		protected	float	_life;
		
		public ShieldLogic_Base( string shieldType_ )
		{
			_def = SyderRetroDef.Self.GetShieldDef( shieldType_ );		
			
			Initialize(  );
		}
		
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}


		public ShieldDef def
		{
			get
			{
				return _def;
			}
		}

		#region INIT DESTROY
		
		public void Initialize( )
		{
			ApplicationManager.Run( this );
			
			float durationF = 0;
			// TryParse leaves durationF at 0 on failure, which the next test treats as infinite.
			float.TryParse( _def.duration, out durationF );			
			if ( durationF == 0 )
			{
				_lifeInfinite = true;
			}
			else
			{
				_lifeDuration = _life = durationF;
			}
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
		}
		
		#endregion ( INIT DESTROY )

		public override void AddToShip( GenericLogicShip ship )
		{
			base.AddToShip( ship );

			AttributeModifierGroupDef attributeModifierGroupDef = def.GetAttributeModifiersGroupByID( "Owner" );
			if ( attributeModifierGroupDef == null )
			{
				return;
			}

			foreach ( AttributeModifierDef amd in attributeModifierGroupDef.attributeModifierList )
			{
				// Each modifier runs as its own process from here on, with its own duration and
				// ending.
				new AttributeModifier_Base( amd ).AddToShip( ship );
			}
		}

		public override string ToString()
		{
			return "Shield [" + def.name + "] Time:" + _life + "]" ;
		}


		/// <summary>
		/// Example: a 10-second shield with 2.5 seconds left returns 0.25. An infinite shield
		/// always returns 1.
		/// </summary>
		public float GetNormalizedValue()
		{
			if ( _lifeInfinite ) 
			{
				return 1f;
			}
			else if ( _lifeDuration != 0 )
			{
				return _life / _lifeDuration;
			}
			return 0;
		}
	}
}

/*
 * Base for the parts attached to a ship. AddToShip registers the component with the ship and
 * records it as parentShip. RemoveFromShip unregisters it and logs a failure instead of throwing.
 * parentShip keeps its value after removal.
 */
using System;

namespace SyderRetro
{
	public class ShipLogicComponent : ISyderRetroLogic , IShipLogicComponent
	{
		public GenericLogicShip parentShip;

		
		public ShipLogicComponent()
		{
		}
		
		
		public virtual void AddToShip( GenericLogicShip ship )
		{
			ship.AddComponent( this ); 
			parentShip = ship;
		}
		
		
		public virtual void RemoveFromShip( GenericLogicShip ship )
		{
			try
			{
				ship.RemoveComponent( this );
			}
			catch ( Exception e )
			{ 
				Trace.LogError( "can't remove " + this + " from " + ship + ": " + e );
			}
		}		
	}
}

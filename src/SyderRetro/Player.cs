/*
 * A player process with global attributes, the current ship and a small state machine.
 * Construction registers the process and enters the Empty state. Setting ship switches to HasShip
 * for a ship and back to Empty for null. Update only advances the state manager, and the states
 * keep a reference back to their player.
 */
using UnityEngine;
using telvaTro.Processes;
using telvaTro.States;

namespace SyderRetro
{
	public class Player : Stateable, ISyderRetroLogic, IProcess
	{

		protected PlayerLogicShip	_ship;
		public AttributesGroupLogic globalAttributes;

		public Player( )	
		{
			globalAttributes = new AttributesGroupLogic( );
			Initialize( );
		}
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}

		public PlayerLogicShip ship
		{
			get
			{
				return _ship;
			}
			set
			{
				_ship = value;
				// A ship switches to the HasShip state, and null back to Empty.
				if ( value == null )
				{
					InitializePlayer( );
				}
				else
				{
					SetUpShip( );
				}
			}

		}

		/// <summary>
		/// Read from the match statistics' "Points" entry rather than from the ship.
		/// </summary>
		public float currentGlobalScore
		{
			get
			{
				return SyderRetroStats.Self.GetMatchStat( "Points" ).floatValue;
			}
		}
		
		#region INIT DESTROY
		
		/// <summary>
		/// Starts in the Empty state even if a ship is assigned later, since the state changes only
		/// through the ship setter.
		/// </summary>
		public override void Initialize( )
		{
			base.Initialize();
			ApplicationManager.Run( this );
			InitializePlayer( );
		}
		
		public void Update( )
		{
			StateManager.Update( );
		}
		
		public void Destroy( )
		{
		}
		
		#endregion ( INIT DESTROY )
		
		protected void InitializePlayer( )
		{
			StateManager.Change( new PlayerLogicState_Empty( this ) );
		}
		
		protected void SetUpShip( )
		{
			StateManager.Change( new PlayerLogicState_HasShip( this ) );
		}
	}
	
	/// <summary>
	/// Base for the player's states, giving each one a reference to its player.
	/// </summary>
	public class PlayerLogicState : State, ISyderRetroLogic
	{
		protected Player _parentPlayer;	
		
		public PlayerLogicState( Player parentPlayer )
		{
			_parentPlayer = parentPlayer;
		}

	}

	//PlayerLogicState_Empty
	public class PlayerLogicState_Empty : PlayerLogicState
	{
		public PlayerLogicState_Empty( Player parentPlayer ) : base( parentPlayer )
		{
		}		
	}
	
	//PlayerLogicState_HasShip
	public class PlayerLogicState_HasShip : PlayerLogicState
	{
		public PlayerLogicState_HasShip( Player parentPlayer ) : base( parentPlayer )
		{
		}

		public override void Update( )
		{
			base.Update( );
		}
	}
}

/*
 * A timed process that changes one attribute of the ship it is attached to, driven by an
 * AttributeModifierDef. The constructor registers it with ApplicationManager. Each Update does
 * nothing until a parent ship exists. After that, CreateShortCut copies the def into fields once,
 * Modify runs whenever the frequency timer fills, and End runs once the duration is reached, after
 * which the process stops itself. Modify first passes the configured value through filter methods
 * looked up by name via reflection, then applies sub, add or set, clamps the result and
 * accumulates the change so End can roll it back.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using telvaTro.Processes;
using telvaTro.Processes.General;

namespace SyderRetro
{
	public class AttributeModifier_Base : ShipLogicComponent, IProcess 
	{
		protected AttributeModifierDef _def;
		protected	bool			_isOneShot;
		protected	float			_duration;
		protected string 			_operation = string.Empty;
		protected	AttributeLogic _attributeToModify;
		protected	float			_val;
		protected	string			_endString;
		protected	float			_lifeTime;
		protected	float			_frequency;
		/// <summary>
		/// Counts Update frames, not Modify calls; a one-shot modifier relies on it being 0 only
		/// before the first frame's Modify.
		/// </summary>
		protected	float			_count;
		/// <summary>
		/// Running total of the clamped changes made by Modify, which End subtracts on rollback.
		/// </summary>
		protected	float			_valueDelta;
		protected	bool			_attached;
		protected	float 			currentModifierVal;

		/// <summary>
		/// Parameterless public methods of this object, invoked in order by Modify to adjust
		/// currentModifierVal before the operation.
		/// </summary>
		protected List< MethodInfo > _filtersMethods = new List< MethodInfo >();

		public AttributeModifier_Base( AttributeModifierDef def_ )
		{
			_def 		= def_;
			Initialize();
		}
		
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}



		public AttributeModifierDef def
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
		}
		
		public void Update( )
		{
			if ( parentShip == null )
			{
				return;
			}

			CreateShortCut();

			// CreateShortCut starts _frequency at def.frequency, so the first Update after
			// attaching already passes this test and Modify runs immediately. With frequency 0.5,
			// later Modify calls come roughly every half second.
			_frequency += UnityEngine.Time.deltaTime;
			if ( _frequency >= def.frequency )
			{
				Modify( );
				_frequency = 0;
			}
			_count += 1;

			_lifeTime += UnityEngine.Time.deltaTime;
			// For example, a duration string of "3" ends the modifier on the first Update where at
			// least 3 seconds have accumulated since it attached.
			if ( _lifeTime >= _duration )
			{
				End( );
				ApplicationManager.Stop( this );
			}
		}		
		
		public void Destroy( )
		{ 
			if ( parentShip != null )
			{
				RemoveFromShip( parentShip );
			}
		}
		
		#endregion ( INIT DESTROY )
		public override void AddToShip( GenericLogicShip ship )
		{
			// A modifier whose exclusiveTag matches one already on the ship is not added, and its
			// process stops.
			if ( !string.IsNullOrEmpty(def.exclusiveTag) )
			{
				List< IShipLogicComponent> components = ship.GetComponentsOfType( typeof( AttributeModifier_Base) );
				foreach ( AttributeModifier_Base amb in components )
				{
					if ( amb.def.exclusiveTag == def.exclusiveTag )
					{
						ApplicationManager.Stop( this );
						return;
					}
				}
			}
			base.AddToShip( ship );
		}

		protected void CreateShortCut( )
		{
			if ( !_attached )
			{
				// The comparison is case-sensitive, so only the exact text "OneShot" makes the
				// modifier one-shot.
				_isOneShot 	= _def.effectString == "OneShot";
				_duration 	= telvaTro.XMLScript.ScriptUtils.float_Parse( _def.durationString );

				_attributeToModify = parentShip.attributes.GetAttribute( _def.attributeToChange );

				_operation 	= _def.operationString.ToLower();
				_val 		= telvaTro.XMLScript.ScriptUtils.float_Parse( _def.valueString );

				_endString 	= _def.endString.ToLower();

				_frequency 	= _def.frequency;

				// Filter names that match no public method are skipped silently. DifficultyFilter
				// is added for Health only when some filter string is present.
				if ( _def.filtersString != null )
				{

					string[] filters = _def.filtersString.Split( ',' );
					foreach ( string f_ in filters )
					{ 
						MethodInfo method = GetType().GetMethod( f_ );
						if ( method != null)
						{
							_filtersMethods.Add( method );
						}
					}


					if ( def.attributeToChange == "Health" )
					{
						_filtersMethods.Add( GetType().GetMethod( "DifficultyFilter" ) );
					}
				}
			}
			_attached  		= true;		
			// If the attribute was missing when the fields were first set, the lookup is retried
			// on every Update until it is found.
			if ( _attributeToModify == null )
			{
				_attributeToModify = parentShip.attributes.GetAttribute( _def.attributeToChange );
			}

		}
		
		protected void Modify( )
		{
			// A one-shot modifier applies only on the first frame; later Modify calls return once
			// _count has been incremented.
			if ( _isOneShot && _count > 0 ) return;

			if ( _attributeToModify == null ) 
			{
				return;
			}

			float valueBefore = _attributeToModify.floatValue;
			float valueAfter =  valueBefore;
			// currentModifierVal is reset to the def value on every call, so filter adjustments do
			// not compound across ticks.
			currentModifierVal = _val;

			#region EXECUTE FILTERS

			foreach ( MethodInfo methodInfo in _filtersMethods )
			{
				methodInfo.Invoke( this, null );
			}
			#endregion
			
			// An unrecognised operation leaves valueAfter equal to valueBefore; the clamp below
			// still applies.
			switch ( _operation )
			{
			case "sub":
				valueAfter = Sub( valueBefore );
				break;
			case "add":
				valueAfter = Add( valueBefore );
				break;
			case "set":
				valueAfter = Set( valueBefore );
				break;
			}
			
			// The delta is recorded after clamping, so a rollback undoes what was actually applied.
			valueAfter = UnityEngine.Mathf.Clamp( valueAfter, _attributeToModify.def.minFloatValue, _attributeToModify.def.maxFloatValue );
			_valueDelta += ( valueAfter - valueBefore );
			
			_attributeToModify.floatValue = valueAfter;			
		
		}
		
		protected void End( )
		{
			if ( _attributeToModify == null )
			{
				return;
			}
			
			if ( _endString == "rollback" )
			{
				// Example: value 50, max 60, two "add 10" ticks. The first tick records +10. The
				// second is clamped at 60 and records 0. Rollback therefore returns the value to
				// 50.
				_attributeToModify.floatValue -= _valueDelta;
				_attributeToModify.floatValue  = UnityEngine.Mathf.Clamp( _attributeToModify.floatValue, _attributeToModify.def.minFloatValue, _attributeToModify.def.maxFloatValue );
			}
		}
		
		public float Sub( float currentAttributeValue )
		{
			return currentAttributeValue - currentModifierVal;
		}
		
		public float Add( float currentAttributeValue )
		{
			return currentAttributeValue + currentModifierVal;
		}

		public float Set( float currentAttributeValue )
		{
			return currentModifierVal;
		}

		protected AttributeLogic _damageAttributeLogic;
		/// <summary>
		/// Reduces currentModifierVal by the ship's DamageReduction, read as a percentage capped at
		/// 100. For example, a value of 20 with a reduction of 25 gives 15.
		/// </summary>
		public void DamageReductionFilter( )
		{
			if ( _damageAttributeLogic == null )
			{
				_damageAttributeLogic = parentShip.attributes.GetAttribute( "DamageReduction" );
			}

			if ( _damageAttributeLogic != null )
			{
				float damageReduction = _damageAttributeLogic.floatValue;
				if ( damageReduction > 100 ) { damageReduction = 100; }

				float damageReductionAmount = ( currentModifierVal / 100f ) * damageReduction;
				if ( damageReduction != 0 )
				{
					currentModifierVal -= damageReductionAmount;
				}
			}
		}

		/// <summary>
		/// Scales the value by the current difficulty's damage multiplier, but only when the parent
		/// ship is the player's.
		/// </summary>
		public void DifficultyFilter( )
		{
			if ( parentShip is PlayerLogicShip )
			{
				currentModifierVal *= SyderRetroOptions.currentDifficulty.DamageMultiplier;
			}
		}

		public override string ToString()
		{
			return "AttributeModifier [" + def.attributeToChange + "]";
		}
		

	}
}

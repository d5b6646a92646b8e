using System;
using System.Collections.Generic;
using telvaTro.Processes;

namespace SyderRetro
{
	/// <summary>
	/// A ship's logic: its def's state machine, its attributes and the components it carries (weapons, shields,
	/// modifiers, pings, its power-up ramp). It dies once its Health is gone.
	/// </summary>
	public class GenericLogicShip : StateScriptableObjectLogic, IGenericLogicShip, IProcess, ISyderRetroLogic, IAttributable
	{
		public delegate void ShipComponentEvent(IShipLogicComponent component);
		public delegate void ShipEvent();
		public delegate void ShipPointsEvent(IGenericLogicShip logicShip, float deltaPoint, float mulPoint);
		
		public event ShipComponentEvent OnComponentAdd;
		public event ShipComponentEvent OnComponentRemove;
		public event ShipEvent OnDestroy;
		public event ShipPointsEvent OnPointsUp;
		
		public AttributesGroupLogic attributes;
		public PowerUpRamp_Base powerUpRamp;
		public GenericViewShip view;
		public int index;
		
		public bool ghostMode = false;
		public bool pinging = false;
		public bool isTarget = false;
		public string targetName = string.Empty;
		
		public float hyperSpeedMax = 50;
		public float hyperSpeedStartTime = 1.5f;
		public float hyperSpeedAcceleration = 10;
		public float hyperSpeedDeceleration = 2;
		
		protected List<ShipLogicComponent> _components = new List<ShipLogicComponent>();
		protected bool _destroyed = false;
		
		/// <summary>
		/// The ship of that def file, of the def's LogicClass when it names one, else of type T.
		/// </summary>
		public static T CreateFromFile<T>(string shipDefFile) where T : GenericLogicShip
		{
			GenericShipDef shipDef = SyderRetroDef.Self.GetShipDef(shipDefFile);
			Type type = typeof(T);
			if(!string.IsNullOrEmpty(shipDef.LogicClass))
			{
				Type named = ReflectionUtils.GetTypeUsingAssembly("SyderRetro." + shipDef.LogicClass, new SyderRetroLocator());
				if(named != null && typeof(T).IsAssignableFrom(named))
				{
					type = named;
				}
			}
			T ship = (T)Activator.CreateInstance(type);
			ship.Def = shipDef;
			ship.SetUpAttributes();
			ship.powerUpRamp = new PowerUpRamp_Base();
			ship.powerUpRamp.AddToShip(ship);
			ship.SetupDefComponents();
			ship.Initialize();
			ApplicationManager.Run(ship);
			return ship;
		}
		
		protected virtual void SetUpAttributes()
		{
			attributes = AttributesGroupLogic.CreateFromDef(shipDef.attributes);
		}
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}
		
		public GenericShipDef shipDef
		{
			get
			{
				return (GenericShipDef)Def;
			}
		}
		
		public float health
		{
			get
			{
				return attributes.GetAttribute("Health").floatValue;
			}
			set
			{
				attributes.GetAttribute("Health").floatValue = value;
			}
		}
		
		public float speed
		{
			get
			{
				return attributes.GetFloat("Speed", 0);
			}
		}
		
		public void AddComponent(IShipLogicComponent component)
		{
			_components.Add((ShipLogicComponent)component);
			if(OnComponentAdd != null)
			{
				OnComponentAdd(component);
			}
		}
		
		/// <summary>
		/// A component already removed is left alone.
		/// </summary>
		public void RemoveComponent(IShipLogicComponent component)
		{
			if(_components.Remove((ShipLogicComponent)component) && OnComponentRemove != null)
			{
				OnComponentRemove(component);
			}
		}
		
		public IEnumerable<ShipLogicComponent> GetComponents()
		{
			return _components.ToArray();
		}
		
		public List<IShipLogicComponent> GetComponentsOfType(Type type)
		{
			List<IShipLogicComponent> found = new List<IShipLogicComponent>();
			foreach(ShipLogicComponent component in _components)
			{
				if(type.IsInstanceOfType(component))
				{
					found.Add(component);
				}
			}
			return found;
		}
		
		public WeaponLogic_Base HasWeaponWithTag(string tag)
		{
			if(string.IsNullOrEmpty(tag))
			{
				return null;
			}
			foreach(ShipLogicComponent component in _components)
			{
				WeaponLogic_Base weapon = component as WeaponLogic_Base;
				if(weapon != null && weapon.def.Tag == tag)
				{
					return weapon;
				}
			}
			return null;
		}
		
		/// <summary>
		/// The weapon made from that def file.
		/// </summary>
		public WeaponLogic_Base GetWeaponByName(string weaponDefFile)
		{
			WeaponDef def = SyderRetroDef.Self.GetWeaponDef(weaponDefFile);
			foreach(ShipLogicComponent component in _components)
			{
				WeaponLogic_Base weapon = component as WeaponLogic_Base;
				if(weapon != null && (weapon.def == def || string.Equals(weapon.def.name, weaponDefFile, StringComparison.OrdinalIgnoreCase)))
				{
					return weapon;
				}
			}
			return null;
		}
		
		/// <summary>
		/// Takes off the weapons and shields and puts on the def's weapons.
		/// </summary>
		public void SetupDefComponents()
		{
			foreach(ShipLogicComponent component in GetComponents())
			{
				if(component is WeaponLogic_Base || component is ShieldLogic_Base)
				{
					component.RemoveFromShip(this);
					ApplicationManager.Stop(component as IProcess);
				}
			}
			if(shipDef.weaponRefs != null)
			{
				foreach(WeaponDefRef weaponRef in shipDef.weaponRefs)
				{
					new WeaponLogic_Base(weaponRef.weaponDefFileName).AddToShip(this);
				}
			}
		}
		
		/// <summary>
		/// Gives the ship its view, which learns of the components the ship has already. A ship that died (the
		/// player's, when its level starts again) is back in play, from its first state.
		/// </summary>
		public void SetUpView(GenericViewShip shipView)
		{
			view = shipView;
			if(_destroyed)
			{
				_destroyed = false;
				ChangeState(FirstState);
				ApplicationManager.Run(this);
			}
			if(OnComponentAdd != null)
			{
				foreach(ShipLogicComponent component in GetComponents())
				{
					OnComponentAdd(component);
				}
			}
		}
		
		public void Ping(string seconds)
		{
			new Ping_Base(telvaTro.XMLScript.ScriptUtils.float_Parse(seconds)).AddToShip(this);
		}
		
		/// <summary>
		/// Marks the ship as a target ("true"/"false") under the given names, '|'-separated.
		/// </summary>
		public void Target(string isTargetString, string names)
		{
			isTarget = bool.Parse(isTargetString);
			targetName = names;
		}
		
		protected void RaisePointsUp(float deltaPoint, float mulPoint)
		{
			if(OnPointsUp != null)
			{
				OnPointsUp(this, deltaPoint, mulPoint);
			}
		}
		
		/// <summary>
		/// Tells the view once, then stops the ship.
		/// </summary>
		public void DestroyShip()
		{
			if(_destroyed)
			{
				return;
			}
			_destroyed = true;
			if(OnDestroy != null)
			{
				OnDestroy();
			}
			ApplicationManager.Stop(this);
		}
		
		protected virtual void OnDeath()
		{
			DestroyShip();
		}
		
		/// <summary>
		/// Puts the ship back as its def makes it.
		/// </summary>
		public void Release()
		{
			attributes.RevertAllAttributesToDef();
			ghostMode = false;
			_destroyed = false;
			view = null;
		}
		
		public string DebugString()
		{
			return Def.ID + " " + attributes;
		}
		
		public override string ToString()
		{
			return Def.ID;
		}
		
		public override void Update()
		{
			base.Update();
			if(!_destroyed && health <= 0 && attributes.HasAttribute("Health"))
			{
				OnDeath();
			}
		}
		
		/// <summary>
		/// Stops the processes of its components.
		/// </summary>
		public override void Destroy()
		{
			foreach(ShipLogicComponent component in GetComponents())
			{
				if(component != powerUpRamp)
				{
					ApplicationManager.Stop(component as IProcess);
				}
			}
			base.Destroy();
		}
	}
}

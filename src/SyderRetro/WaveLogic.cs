/*
 * Runs a wave of enemy ships described by a WaveDef. Initialize creates one enemy ship logic per
 * slot, reads an optional duration and registers the wave with ApplicationManager to be updated.
 * Each Update marks the wave for destruction once it has no ships left or its duration has run
 * out; the following Update asks the current level to destroy it. Ships leave the list when their
 * views report destruction. The script-facing methods take string arguments: formation changes go
 * to the view, while pings, targets and events go to the ships.
 */
using System;
using System.Collections.Generic;
using telvaTro.Processes;
using telvaTro.Events;

namespace SyderRetro
{
	public class WaveLogic : StateScriptableObjectLogic, IProcess
	{
		/// <summary>
		/// A slot holding this ship name stays empty and creates no ship.
		/// </summary>
		public static string SPECIAL_EMPTY = "Empty";
		
		public WaveView view;
		
		protected float _duration;
		
		protected bool _toDestroy;
		protected float _lifeTime;
		
		public string myTemplateParams;
		
		/// <summary>
		/// Parsed from myTemplateParams on first read of TemplateParams.
		/// </summary>
		private Dictionary<string,string> _templateParamsByID;
		
		protected List<GenericLogicShip> _shipsLogics = new List<GenericLogicShip>();
		
		/// <summary>
		/// Stays true unless the def gives a duration, so waves without one end only when their
		/// ships are gone.
		/// </summary>
		protected bool _ignoreDuration = true;
		
		public Dictionary<string,string> formationAttributesOverride = new Dictionary<string, string>();
		
		public static WaveLogic CreateFromXML(string xmlFilePath)
		{
			WaveDef waveDef = SyderRetroDef.Self.GetWaveDef(xmlFilePath);
			return CreateFromDef(waveDef);
		}
		
		public static WaveLogic CreateFromDef(WaveDef waveDef)
		{
			WaveLogic waveLogic = new WaveLogic();
			waveLogic.Def = waveDef;
			waveLogic.Initialize();
			return waveLogic;
		}
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}
		
		public WaveDef waveDef
		{
			get
			{
				return (WaveDef)Def;
			}
		}
		
		public List<GenericLogicShip> shipLogics
		{
			get
			{
				return _shipsLogics;
			}
		}
		
		public override void Initialize ()
		{
			if(!string.IsNullOrEmpty(waveDef.duration))
			{
				_ignoreDuration = false;
				_duration = telvaTro.XMLScript.ScriptUtils.float_Parse(waveDef.duration);
			}
			
			ShipRefDef shipRef = waveDef.info.shipRef;
			
			int qty = GetNumberOfShips();
			
			string[] shipsArray = shipRef.ships;
			
			// There must be at least one ship name. When qty exceeds the names, the last name
			// repeats: ["A","B"] with qty 4 gives A, B, B, B.
			string currentShip = shipsArray[0];
			
			for(int i=0;i<qty;i++)
			{
				currentShip = i < shipsArray.Length? shipsArray[i]: currentShip;
				
				// Ignore empty ships/actors
				if(currentShip == SPECIAL_EMPTY){continue;}
				
				GenericLogicShip logicShip = GenericLogicShip.CreateFromFile<EnemyLogicShip>(currentShip);
				logicShip.Parent = this;
				// index is the slot number, so after Empty slots or removals it can differ from
				// the ship's position in _shipsLogics.
				logicShip.index = i;
				_shipsLogics.Add(logicShip);
			}
			
			// The ships are created before the base initialisation and before the wave starts
			// running.
			base.Initialize ();
			
			ApplicationManager.Run(this);
		}
		
		public override void Update ()
		{
			base.Update ();
			
			// The wave is removed one Update after it was flagged, so it lives for one more frame.
			if(_toDestroy)
			{
				LevelLogic.current.DestroyWave(this);
				return;
			}
			
			if(_shipsLogics.Count == 0)
			{
				_toDestroy = true;
			}
			
			if(!_ignoreDuration)
			{
				UpdateLifeTime();
			}
		}
		
		public override void Destroy ()
		{
			foreach(GenericLogicShip logicShip in _shipsLogics)
			{
				ApplicationManager.Stop(logicShip);
			}
			ApplicationManager.Stop(view);
			view = null;
			
			base.Destroy ();
		}
		
		public int GetNumberOfShips()
		{
			return (int)waveDef.info.shipRef.qty.GetCurrentValue();
		}
		
		public bool AreAllShipDestroyed()
		{
			return _shipsLogics.Count == 0;
		}
		
		public void SetFormation(string formationName)
		{
			if(view == null)
			{
				return;
			}
			view.SetFormation(formationName);
		}
		
		public void SetFormationWithSpeed(string formationName, string formationBlendTimeStrings)
		{
			if(view == null)
			{
				return;
			}
			view.SetFormationWithSpeed(formationName, formationBlendTimeStrings);
		}
		
		public bool IsOnScreen()
		{
			if(view == null)
			{
				return false;
			}
			return view.IsOnScreen();
		}
		
		public bool IsOutFromScreen()
		{
			if(view == null)
			{
				return true;
			}
			return !view.IsOnScreen();
		}
		
		protected void UpdateLifeTime()
		{
			// With durationCheckOnlyIfAlreadyViewed set, the timer only counts once the player has
			// seen the wave; a view must be attached here.
			if(waveDef.durationCheckOnlyIfAlreadyViewed && !view.viewedFromPlayer)
			{
				return;
			}
			
			_lifeTime += UnityEngine.Time.deltaTime;
			
			// The comparison is strict: a duration of 5 ends the wave on the first frame that
			// passes 5 seconds.
			if(_lifeTime > _duration)
			{
				_toDestroy = true;
			}
		}
		
		public void FireWaveEvent(string eventName)
		{
			IEventManager em = ApplicationManager.Services.Get<IEventManager>();
			foreach(GenericLogicShip shipLogic in _shipsLogics)
			{
				em.WriteEvent(shipLogic,eventName);
			}
		}

		public void OnShipViewDestroyed (GenericViewShip viewShip)
		{
			// Removing the ship here is what eventually lets an empty wave flag itself for
			// destruction.
			_shipsLogics.Remove(viewShip.logic);
		}
		
		public void Ping(string time)
		{
			foreach(GenericLogicShip shipLogic in shipLogics)
			{
				shipLogic.Ping(time);
			}
		}
		
		public void PingShip(string index, string time)
		{
			// The index is a position in _shipsLogics, not the slot number stored on each ship;
			// positions at or past the count are ignored.
			int i = int.Parse(index);
			if (i >= shipLogics.Count)
			{
				return;
			}
			
			GenericLogicShip shipLogic = _shipsLogics[i];
			if (shipLogic != null)
			{
				shipLogic.Ping(time);
			}
		}
		
		public void Target(string boolString, string targetName)
		{
			foreach(GenericLogicShip shipLogic in shipLogics)
			{
				shipLogic.Target(boolString, targetName);
			}
		}
		
		public void TargetShip(string index, string boolString, string targetName)
		{
			// Same position rule as PingShip.
			int i = int.Parse(index);
			if (i >= shipLogics.Count)
			{
				return;
			}
			
			GenericLogicShip shipLogic = _shipsLogics[i];
			if (shipLogic != null)
			{
				shipLogic.Target(boolString, targetName);
			}	
		}
		
		public Dictionary<string,string> TemplateParams
		{
			get{
				// Parsed on first access. Call ResetTemplateParamsByID after changing
				// myTemplateParams so the next access parses it again.
				if (_templateParamsByID == null)
				{
					_templateParamsByID = CommonUtils.GetKeyValueFromCSV(myTemplateParams);
				}
				return _templateParamsByID;
			}
		}
		
		public void ResetTemplateParamsByID(){
			_templateParamsByID = null;
		}
	}
}

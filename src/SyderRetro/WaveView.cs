/*
 * Scene side of one wave. From a WaveLogic it builds a view for each ship, kept inactive until a
 * formation is applied, and hands itself to ApplicationManager.Run. Update samples the ships every
 * tenth call to track visibility and the last ship position. SetFormationWithSpeed swaps the
 * FormationScript component on every ship, chosen by template name, and either places ships for
 * the first formation or blends them to new targets. Destroy spawns an optional power-up at the
 * last sampled position and fades out the remaining ships.
 */
using System.Collections.Generic;
using UnityEngine;
using telvaTro.Processes;
using System;

namespace SyderRetro {
	public class WaveView : IProcess
	{
		protected WaveLogic _logic = null;
		protected bool IsOnLeftEdgeFlag = false;
		protected bool IsOnRightEdgeFlag = false;
		protected bool IsOnScreenFlag = false;
		public int updateCount = 0;
		protected Vector3 _lastShipPosition = Vector3.zero;
		public int numberOfShipReachedFormation = 0;
		public bool viewedFromPlayer = false;
		
		public string startAtChunkID = string.Empty;
		public string powerUpToSpawnOnDestroy = string.Empty;
		public Vector3 mainTarget = Vector3.zero;
		public Vector3 mainStart = Vector3.zero;
		public Rect customFlipRect = new Rect(0,0,0,0);
			
		protected List<GenericViewShip> _shipsViews = new List<GenericViewShip>();
		protected bool firstFormation = true;
		
		public WaveView() {}
		
		/// <summary>
		/// Logic and view are linked both ways before Initialize, which reads logic.
		/// </summary>
		public static WaveView CreateFromLogic(WaveLogic waveLogic)
		{
			WaveView view = new WaveView();
			view.logic = waveLogic;
			waveLogic.view = view;
			view.Initialize();
			return view;
		}
		
		public bool ignorePause {
			get { return false; }
		}
		
		public WaveLogic logic {
			get { return _logic; }
			set { _logic = value; }
		}
		
		public List<GenericViewShip> shipViews
		{
			
			get { return _shipsViews; }
		}
		
		public void Initialize()
		{
			
			
			int numberOfShips = logic.GetNumberOfShips();
			
			for (int i = 0; i < numberOfShips; i++) {
				
				// The ship count may exceed the logic list. Extra indices and null entries are
				// skipped, and any ship that is not friendly is cast as an enemy.
				if(i >= logic.shipLogics.Count) continue;
				if(logic.shipLogics[i] == null) continue;
				
				GenericViewShip shipView;
				
				GenericLogicShip logicShip = logic.shipLogics[i];
				
				if (logicShip is FriendlyLogicShip) {
					shipView = FriendlyViewShip.CreateFromLogic((FriendlyLogicShip)logicShip);
				} else {
					shipView = EnemyViewShip.CreateFromLogic((EnemyLogicShip)logicShip);
				}
				
				shipView.shipGameObject.SetActiveRecursively(false);
				
				_shipsViews.Add(shipView);
				
				// The handler removes the ship from _shipsViews and informs the logic, so
				// destroyed ships drop out of later formation passes.
				shipView.OnDestroy += new GenericViewShip.ShipViewEvent(OnShipViewDestroyed);
			}
			
			// A random start of 0 to 4 staggers which calls do the every-tenth check.
			updateCount = UnityEngine.Random.Range(0,5);
			
			screenRect = SyderRetroGame.current.view.screenRect;
		
			ApplicationManager.Run(this);
		}
		
		private Rect screenRect;
		
		public void Update()
		{
			
			
			updateCount++;
			
			// With a start of 3, checks run at counts 10, 20 and so on. The on-screen flag can
			// turn true only from the check at 110, while viewedFromPlayer latches on the first
			// check that sees a ship.
			if(updateCount % 10 == 0){
				
				IsOnScreenFlag = false;
				
				for(int i = 0, count = _shipsViews.Count; i < count; i++){
					
					ship = _shipsViews[i];
					if(ship.shipGameObject == null) continue;
					
					// Ends as the position of the last listed ship that still has a scene object.
					_lastShipPosition = ship.myTransform.position;
					
					// Every ship is cast to EnemyViewShip to read its screen position.
					if(screenRect.Contains( ((EnemyViewShip)ship).pos2D )){
		
						viewedFromPlayer = true;
						
						IsOnScreenFlag = updateCount > 100;
					}
				}
			}
		}
		
		private GenericViewShip ship;
		
		
		public void Destroy(){
			if (logic != null)
			{
				logic.view = null;
			}
			
			if(powerUpToSpawnOnDestroy != string.Empty){
				PowerUpView powerUp = LevelLogic.current.SpawnPowerUp(powerUpToSpawnOnDestroy);
				
				if(powerUp != null && powerUp._powerUpGO != null){
					
					powerUp._powerUpGO.transform.position = _lastShipPosition;					
					// Zeroes the power-up's height to keep it on the ground plane.
					powerUp._powerUpGO.transform.position = new Vector3(powerUp._powerUpGO.transform.position.x,0,powerUp._powerUpGO.transform.position.z);
				}
				
			}
			
			foreach (GenericViewShip shipView in _shipsViews) {
				shipView.FadeOut();
			}
		}
		
		public void SetFormation (string formationName)
		{
			SetFormationWithSpeed(formationName, "2");
		}
		
		public void SetFormationWithSpeed (string formationName, string formationBlendTimeStrings)
		{
			// float.Parse throws on a non-numeric blend time.
			float formationBlendTime = float.Parse(formationBlendTimeStrings);
			
			IsOnLeftEdgeFlag = false;
			IsOnRightEdgeFlag = false;
			
			FormationDef formation = logic.waveDef.info.GetFormatioByName(formationName);
			
			if(formation == null){
				Trace.LogError(formationName + " not found in wave "+ logic.waveDef.ID +" xml");
				return;
			}
			
			logic.myTemplateParams = formation.TemplateParamsString;
			
			// Template parameters are reset by ID only for later formations, not the first.
			if(!firstFormation)
				logic.ResetTemplateParamsByID();
			
			Type type = ReflectionUtils.GetTypeUsingAssembly("FormationScript_"+formation.TemplateName, this);
			
			RemoveCurrentFormation();
			
			int count = 0;
			
			Vector3 memoryCurrentPos = Vector3.zero;
			
			
			foreach (GenericViewShip shipView in _shipsViews) {
				
				shipView.shipGameObject.SetActiveRecursively(true);
				
				// The resolved type must derive from FormationScript. Its fields are filled before
				// SetUpFormation runs.
				FormationScript script = shipView.shipGameObject.AddComponent( type ) as FormationScript;
				
				script.def = formation;
				script.wave = this;
				script.SetUpAttributes();
				script.shipView = shipView;
				script.index = shipView.logic.index;
				script.maxIndex = _shipsViews.Count;
				
				script.movement = formation.MovementName;
				
				script.SetUpFormation();
				
		
				if (firstFormation) {
										
					if(startAtChunkID != string.Empty){
						script.chunkOffset = LevelView.current.GetChunkPositionByID(startAtChunkID);
					}
					
				} else {
					
					// On later formations every ship keeps the first ship's x and takes its z from
					// its own vertical offset. With the first ship at (4, 0, 9) and
					// verticalOffset.z of 2, the target is (4, 0, -2), reached over the blend
					// time.
					if(count == 0){
						memoryCurrentPos = shipView.myTransform.position;
					}
					
					memoryCurrentPos = new Vector3(memoryCurrentPos.x, 0 , -script.verticalOffset.z);
					
					script.SetTargetPosition(memoryCurrentPos, formationBlendTime);
				}
				
				count++;
			}
			
			// Restarts the count of ships that reached the formation for the new one.
			numberOfShipReachedFormation = 0;
			
			firstFormation = false;
		}
				
		public void RemoveCurrentFormation ()
		{
			foreach (GenericViewShip ship in _shipsViews) {
				
				FormationScript script = ship.shipGameObject.GetComponent<FormationScript>();
				
				if (script != null) {
					
					// The script's position lookup is saved on the ship before the script is
					// destroyed.
					ship.lastFormationLookUp = script.GetPositionLookUp();
					
					// Unity destroys the component after the current frame's update, not at once.
					UnityEngine.Object.Destroy (script);
				}
			}
		}
		
		public bool IsOnScreen() { return IsOnScreenFlag; }
		
		public void OnShipViewDestroyed (GenericViewShip viewShip)
		{
			_shipsViews.Remove (viewShip);
			logic.OnShipViewDestroyed (viewShip);
		}
	}
}

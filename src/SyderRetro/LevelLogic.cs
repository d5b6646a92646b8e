/*
 * Runs one level as a state-driven process and provides the methods level scripts call. Creation
 * stores the def, may switch the first state, and calls Initialize. Initialize publishes the level
 * in the static current, builds the timeline and an attribute group, starts achievement tracking
 * and registers the process. Each Update advances the states and then the timeline clock. Spawned
 * waves and power-ups are kept in lists so that Destroy can stop them. LevelLogicTimeLine holds
 * the level clock and answers one-shot delays and numbered repeating timers against it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using telvaTro.Processes;
using telvaTro.States;
using telvaTro.Geom;
namespace SyderRetro
{
	public class LevelLogic : StateScriptableObjectLogic, IProcess
	{
		public delegate void LogicLevelEvent();
		/// <summary>
		/// When set, and the level def names a RestartState, newly created levels start in that
		/// state instead of their default first state.
		/// </summary>
		public static bool StartNextLevelFromRestartState = false;


		/// <summary>
		/// Holds the most recently initialized level. ScriptApplicationManagerLocator returns it
		/// for "CURRENT_LEVEL".
		/// </summary>
		public static LevelLogic current = null;
		protected LevelLogicTimeLine _timeLine;
		protected List<WaveLogic> _waves = new List<WaveLogic>();	
		protected List<PowerUpLogic> _powerUps = new List<PowerUpLogic>();	


		#region Constructor-Destructor......
		public LevelLogic() { }
		public event LogicLevelEvent OnDestroy;
		
		public static LevelLogic CreateFromXML( string xmlFilePath )
		{
			LevelDef levelDef = SyderRetroDef.Self.GetLevelDef( xmlFilePath );
			return CreateFromDef( levelDef );
		}

		public static LevelLogic CreateFromDef( LevelDef levelDef )
		{ 
			LevelLogic levelLogic = new LevelLogic( );
			levelLogic.Def = levelDef;

			// FirstState is assigned before Initialize runs, so the choice is already in place
			// when base.Initialize is called.
			if ( StartNextLevelFromRestartState && !string.IsNullOrEmpty( levelDef.RestartState ) )
			{
				levelLogic.FirstState = levelDef.RestartState;
			}
			levelLogic.Initialize();

			return levelLogic;	
		}
		#endregion ......Constructor-Destructor


		public bool ignorePause
		{
			get
			{
				return false;
			}
		}
		public LevelLogicTimeLine timeLine
		{
			get
			{
				return _timeLine;
			}
		}

		public LevelDef levelDef
		{
			get
			{
				return (LevelDef)Def;
			}
		}

		public List<WaveLogic> waves
		{
			get
			{
				return _waves;
			}
		}
		public AttributesGroupLogic attributes;



		public override void Initialize()
		{
			// current is assigned before anything else, and the timeline exists before the process
			// is registered, because Update dereferences _timeLine.
			current = this;
			_timeLine = new LevelLogicTimeLine( this );
			attributes = AttributesGroupLogic.CreateFromDef( null );
			AchievementsManager.Self.StartLevel();
			base.Initialize();
			ApplicationManager.Run( this );
		}

		public override void Update()
		{
			base.Update();
			_timeLine.Update();
		}

		/// <summary>
		/// Stops every wave and power-up this level spawned, ends achievement tracking and notifies
		/// OnDestroy listeners, then destroys the state logic. The lists themselves are not
		/// cleared.
		/// </summary>
		public override void Destroy( )
		{
			_timeLine.Destroy();

			foreach (WaveLogic waveLogic in _waves)
			{
				ApplicationManager.Stop(waveLogic);
			}
			foreach (PowerUpLogic powerUpLogic in _powerUps)
			{
				ApplicationManager.Stop(powerUpLogic);
			}

			AchievementsManager.Self.StopLevel();
			if ( OnDestroy != null)
				OnDestroy();
			base.Destroy();


		}


		



		public  void SpawnWave( string waveFileName )
		{
			SpawnWaveAtChunk( waveFileName, string.Empty );
		}

		public void SpawnWaveWithPowerUp( string waveFileName, string powerUpToSpawnOnDestroy )
		{
			SpawnWaveAtChunkWithPowerUp( waveFileName, string.Empty, powerUpToSpawnOnDestroy );
		}


		public void SpawnWaveAtRelativeChunk( string waveFilename, string deltaString)
		{
			SpawnWaveAtRelativeChunkWithPowerUp( waveFilename, deltaString, string.Empty );
		}

		public void SpawnWaveAtRelativeChunkWithPowerUp( string waveFilename, string deltaString, string powerUpToSpawnOnDestroy )
		{
			// The relative offset becomes an absolute chunk index, which is passed on as its
			// decimal string.
			int chunk = GetRealativeChunk( deltaString );

			SpawnWavePolymorph( waveFilename, string.Empty + chunk, powerUpToSpawnOnDestroy );

		}


		public void SpawnWaveAtChunk( string waveFileName, string ChunkID )
		{
			SpawnWavePolymorph( waveFileName, ChunkID, string.Empty );
		}

		public void SpawnWaveAtChunkWithPowerUp( string waveFileName, string ChunkID, string powerUpToSpawnOnDestroy )
		{
			SpawnWavePolymorph( waveFileName, ChunkID, powerUpToSpawnOnDestroy );
		}


		/// <summary>
		/// Creates the wave logic from its file, tracks it, and builds its view with the start
		/// chunk and the power-up to drop. Any exception is logged with the file name and null is
		/// returned, so callers must check the result.
		/// </summary>
		public WaveView SpawnWavePolymorph( string waveFileName, string ChunkID, string powerUpToSpawnOnDestroy )
		{
			try
			{
				WaveLogic waveLogic			= WaveLogic.CreateFromXML( waveFileName );	
				
				_waves.Add( waveLogic );
				WaveView waveView		= WaveView.CreateFromLogic( waveLogic );				
				waveView.startAtChunkID = ChunkID;
				waveView.powerUpToSpawnOnDestroy = powerUpToSpawnOnDestroy;
				return waveView;
			}
			catch ( Exception e )
			{	
				Debug.LogError("Wave: " + waveFileName + " ---> " + e );
			}
			return null;
		}


		public void SpawnWaveWithQueryString( string queryString )
		{
			// Reads the spawn settings from a key/value query string. WAVEDEFNAME is indexed
			// directly, so a string without it throws.
			Dictionary <string,string> parameters = CommonUtils.GetKeyValueFromQueryString( queryString );
			
			// chunk?
			string chunkID = string.Empty;
			if ( parameters.ContainsKey( WaveDef.ABSOLUTECHUNK ) )
			{
				chunkID = parameters[WaveDef.ABSOLUTECHUNK];
			}
			// A relative chunk is checked after an absolute one, so it wins when both are given.
			if ( parameters.ContainsKey( WaveDef.RELATIVECHUNK ) )
			{
				chunkID = string.Empty + GetRealativeChunk( parameters[WaveDef.RELATIVECHUNK] );
			}

			// powerup?			
			string powerUpString = string.Empty;
			if ( parameters.ContainsKey( WaveDef.POWERUP ) )
			{
				powerUpString = parameters[WaveDef.POWERUP];
			}

			WaveView waveView = SpawnWavePolymorph( parameters[WaveDef.WAVEDEFNAME], chunkID, powerUpString );
			

			if ( waveView != null )
			{
				// Only the wave's first formation is read and changed here.
				FormationDef formation = waveView.logic.waveDef.info.formations[0];
				
				waveView.logic.myTemplateParams = waveView.logic.waveDef.info.formations[0].TemplateParamsString;
				if ( parameters.ContainsKey( WaveDef.FIRSTSTATE ) )
				{
					waveView.logic.ChangeState( parameters[WaveDef.FIRSTSTATE] );
				}

				if ( parameters.ContainsKey( WaveDef.DIRECTION ) )
				{					
					formation.ForceDirection = parameters[WaveDef.DIRECTION];
				}	

				string verticalPositionKey = "formationVerticalPosition";
				if ( parameters.ContainsKey( verticalPositionKey ) )
				{					
					waveView.logic.TemplateParams["VerticalPosition"] = parameters[verticalPositionKey];
				}						

				// Attribute override for enemy ships in this formation
				foreach ( string key in parameters.Keys )
				{
					if (key.StartsWith("attribute"))
					{
						string attributeName = key.Replace("attribute", string.Empty);
						waveView.logic.formationAttributesOverride[attributeName] = parameters[key];
					}
				}

				// With PINGSHIP present, the ping targets that ship of the wave; otherwise the
				// whole wave is pinged.
				if ( parameters.ContainsKey( WaveDef.PING ) )
				{
					if ( parameters.ContainsKey( WaveDef.PINGSHIP ) )
					{					
						waveView.logic.PingShip( parameters[WaveDef.PINGSHIP], parameters[WaveDef.PING] );
					}
					else
					{
						waveView.logic.Ping( parameters[WaveDef.PING] );
					}
				}

				// When TARGETNAME is absent, the target name defaults to the empty string.
				if ( parameters.ContainsKey( WaveDef.ISTARGET ) )
				{
					string targetName = string.Empty;
					if ( parameters.ContainsKey( WaveDef.TARGETNAME ) )
					{
						targetName = parameters[WaveDef.TARGETNAME];
					}

					if ( parameters.ContainsKey( WaveDef.ISTARGETSHIP ) )
					{					
						waveView.logic.TargetShip( parameters[WaveDef.ISTARGETSHIP], parameters[WaveDef.ISTARGET], targetName );
					}
					else
					{
						waveView.logic.Target( parameters[WaveDef.ISTARGET], targetName );
					}
				}
			}
			
		}


		/// <summary>
		/// Example: player chunk ID "3" and delta "2.5" give 5.5, which truncates to 5; with 4
		/// chunks the result is clamped to 3. When no player chunk is known, chunk 1 is used as the
		/// base.
		/// </summary>
		private int GetRealativeChunk(string deltaString)
		{
			float currentPlayerChunk = 1;
			if ( ChunkColliderScript.CurrentPlayerChunk != null )
			{
				currentPlayerChunk = float.Parse( ChunkColliderScript.CurrentPlayerChunk.Def.ID );
			}
			float delta = float.Parse( deltaString );
			int chunk = (int)( currentPlayerChunk + delta );
			chunk = Mathf.Clamp( chunk, 0, levelDef.chunks.Length - 1 ); 
			return chunk;
		}

		
		/// <summary>
		/// "random" in any letter case picks any power-up, and a "|"-separated list picks one of
		/// its entries. The logic is tracked and initialized before its view is created. Errors are
		/// logged and null is returned.
		/// </summary>
		public PowerUpView SpawnPowerUp( string powerUpFileName )
		{
			if ( powerUpFileName.ToLower( ) == "random" )
			{
				powerUpFileName = PowerUpDef.GetRandom( );
			}

			if ( powerUpFileName.Contains( "|" ) )
			{
				powerUpFileName = PowerUpDef.GetRandomFrom( powerUpFileName );
			}

			try
			{

				PowerUpDef powerUpDef 	= SyderRetroDef.Self.GetPowerUpDef( powerUpFileName );
				PowerUpLogic powerUpLogic= PowerUpLogic.CreateFromDef( powerUpDef );	
				_powerUps.Add(powerUpLogic);

				powerUpLogic.Initialize();

				PowerUpView powerUpView 	= PowerUpView.CreateFromLogic( powerUpLogic );			
				powerUpView.Initialize();
				
				return powerUpView;
			}
			catch ( Exception e )
			{	
				Trace.LogError( "Error in PowerUp Spawning: " + e );
			}
			return null;
		}


		public PowerUpView SpawnPowerUpOnGameObject( string powerUpFileName, string placeHolderGameObject )
		{
			PowerUpView powerUpView = SpawnPowerUp( powerUpFileName );		
			// Places the spawned power-up at the position of the scene object with the given name.
			powerUpView._powerUpGO.transform.position = GameObject.Find(placeHolderGameObject).transform.position;
			return powerUpView;
		}

		public PowerUpView SpawnPowerUpAtChunk( string powerUpFileName, string chunkID, string verticalOffset )
		{
			PowerUpView powerUpView = SpawnPowerUp( powerUpFileName );		
			// X comes from the chunk's position, Y is 0, and Z is the parsed vertical offset.
			powerUpView._powerUpGO.transform.position = new Vector3( LevelView.current.GetChunkPositionByID( chunkID ).x , 0, float.Parse( verticalOffset) );
			
			return powerUpView;

		}

		public PowerUpView SpawnPowerUpAtRelativeChunk( string powerUpFileName, string chunkDelta, string verticalOffset )
		{
			PowerUpView powerUpView = SpawnPowerUp( powerUpFileName );		

			int delta = int.Parse ( chunkDelta );
			// Here chunk IDs are parsed as integers and the sum is used without clamping, unlike
			// in GetRealativeChunk.
			int currentChunk =  int.Parse ( ChunkColliderScript.CurrentPlayerChunk.Def.ID ) + delta;
			powerUpView._powerUpGO.transform.position = new Vector3( LevelView.current.GetChunkPositionByID( string.Empty + currentChunk ).x , 0, float.Parse( verticalOffset) );
			
			return powerUpView;
		}


		/// <summary>
		/// Removes the wave from tracking, so it no longer counts toward AreAllWavesDestroyed, then
		/// stops its process.
		/// </summary>
		public void DestroyWave(WaveLogic waveLogic)
		{
			_waves.Remove( waveLogic );
			ApplicationManager.Stop( waveLogic );
		}

		public void ShowDialogue( string introDefFileName )
		{
			LevelView.current.ShowDialogue( introDefFileName );
		}




		/// <summary>
		/// Waves whose def sets ignoreInWavesCount are not counted. An empty list returns true.
		/// </summary>
		public bool AreAllWavesDestroyed( )
		{
			int countIncludedWaves = 0;
			foreach ( WaveLogic waveLogic in _waves )
			{
				if ( waveLogic.waveDef.ignoreInWavesCount )
				{
					continue;
				}
				countIncludedWaves ++;
			}
			return countIncludedWaves == 0;
		}




		#region Timeline......
		
		public bool Delay( string str )
		{
			return timeLine.Delay( str );
		}
		
		public bool ExecuteEvery( string str, string timer )
		{
			return timeLine.ExecuteEvery( str, timer );
		}
		
		public bool ExecuteEveryRandom( string minVal, string maxVal, string stimer )
		{
			return timeLine.ExecuteEveryRandom( minVal, maxVal, stimer );
		}

		public void RestartDelay( )
		{
			timeLine.Restart( );
		}

		#endregion ......Timeline
		

		

		#region AttributeMethodCalls......

		/// <summary>
		/// Compares the level attribute's current value with the parsed number.
		/// </summary>
		public bool AttributeIsLowerThan( string attributeName, string valString )
		{
			AttributeLogic attributeLogic = attributes.GetAttribute( attributeName );			
			float val 	= float.Parse( valString );
			return ( attributeLogic.floatValue < val );
		}
		
		public bool AttributeIsGreaterThan( string attributeName, string valString )
		{
			AttributeLogic attributeLogic = attributes.GetAttribute( attributeName );			
			float val 	= float.Parse( valString );
			return ( attributeLogic.floatValue > val );
		}


		/// <summary>
		/// The argument is a fraction of the attribute's maximum; for example, "0.25" with a max of
		/// 200 tests the value against 50.
		/// </summary>
		public bool AttributeIsLowerThanPercentage( string attributeName, string valPercentage )
		{
			AttributeLogic attributeLogic = attributes.GetAttribute( attributeName );			
			AttributeDef attributeDef = attributeLogic.def;
			float val 	= float.Parse( valPercentage );
			float actualValue = val * attributeDef.maxFloatValue;
			return ( attributeLogic.floatValue < actualValue );
		}
		
		public bool AttributeIsGreaterThanPercentage( string attributeName, string valPercentage )
		{
			AttributeLogic attributeLogic = attributes.GetAttribute( attributeName );			
			AttributeDef attributeDef = attributeLogic.def;
			float val 	= float.Parse( valPercentage );
			float actualValue = val * attributeDef.maxFloatValue;
			return ( attributeLogic.floatValue > actualValue );
		}
		#endregion ...... AttributeMethodCalls
		private	GUIText	_tempDebugChunk;
	}

	/// <summary>
	/// The level clock, advanced by LevelLogic.Update. Script conditions poll it each frame through
	/// Delay and the repeating timers.
	/// </summary>
	public class LevelLogicTimeLine
	{
		protected LevelLogic _level;
		protected float _time;
		
		public bool paused = false;

		/// <summary>
		/// Whole-second marks that Delay has already reported, so each one fires only once until
		/// Restart.
		/// </summary>
		protected Dictionary <int, bool> _delayCheckPoints = new Dictionary<int, bool>();
		
		/// <summary>
		/// Fifty timer slots shared by ExecuteEvery and ExecuteEveryRandom, indexed by the timer
		/// argument. A lastTime of 0 or less means the slot is not started yet.
		/// </summary>
		private float[] lastTime = new float[50];
		private float[] timeRange = new float[50];


		public LevelLogicTimeLine(LevelLogic level)
		{
			_level = level;		
		}


		public float timeLeft
		{
			get
			{
				// The time left before the level TimeLimit; it goes negative once the limit passes.
				return _level.levelDef.TimeLimit - _time;
			}
		}

		public float time
		{
			get
			{
				return _time;
			}
		}
		

		public void Initialize()
		{

		}

		public void Update()
		{
			// The clock stops while either the whole game or this timeline is paused.
			if ( SyderRetroGame.current.paused ) return;
			if ( paused ) return;
			_time +=  Time.deltaTime;
		}

		public void Destroy()
		{

		}


		public bool Delay( string val )
		{
			// Example: Delay("5") returns false until the clock passes 5 seconds, true on the
			// first check after that, and false from then on.
			int timeToTest = int.Parse( val );
			if ( timeToTest < _time && !_delayCheckPoints.ContainsKey( timeToTest ) )
			{
				_delayCheckPoints[timeToTest] = true;
				return true;
			}
			return false;
		}



		public bool ExecuteEvery( string val, string stimer )
		{
			int timeToTest 	= int.Parse( val );
			int timer 		= int.Parse( stimer );

			// The first call only arms the slot. If the clock is still 0 at that point, the slot
			// stays unarmed and the next call arms it again.
			if ( lastTime[timer] <= 0 )
			{
				lastTime[timer] = _time;
				return false;
			}			

			// Example: a slot armed at 2.0 with "3" returns true on the first call after 5.0 and
			// re-arms at that time.
			if ( (timeToTest ) < ( _time - lastTime[timer] ) )
			{
				lastTime[timer] = _time;
				return true;
			}			
			return false;
		}


		public void Restart( )
		{			
			// The timer slots are not reset here, so repeating timers keep the start times they
			// recorded before the restart.
			_time = 0;
			_delayCheckPoints = new Dictionary<int, bool>( );
		}

		public bool ExecuteEveryRandom( string minVal, string maxVal, string stimer )
		{
			int timer 		= int.Parse( stimer );

			if ( lastTime[timer] <= 0 )
			{
				lastTime[timer] = _time;
				// Unity's integer Random.Range excludes the maximum, so "2" and "5" give a wait of
				// 2, 3 or 4 seconds. A new wait is drawn each time the timer fires.
				timeRange[timer] =  UnityEngine.Random.Range( int.Parse( minVal ) ,int.Parse( maxVal ) );
				return false;
			}			

			if ( (timeRange[timer] ) < ( _time - lastTime[timer] ) )
			{
				lastTime[timer] = _time;
				timeRange[timer] =  UnityEngine.Random.Range( int.Parse( minVal ) ,int.Parse( maxVal ) );
				return true;
			}			
			return false;
		}

	}

}

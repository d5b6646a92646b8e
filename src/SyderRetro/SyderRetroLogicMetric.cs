/*
 * Reports analytics through the Playtomic service. At startup InitApplication logs a view, looks
 * up GeoIP and sends platform, OS, memory, CPU, graphics, language, screen and device-ID metrics.
 * InitGame records the current level; the later per-level counters for deaths, kills, wins,
 * badges, defeats and game over are all tagged with that level. Most event methods flush at once
 * with ForceSend, while EnemyShipDestroyed leaves its counters for a later flush. InitGame freezes
 * the log and GameOver unfreezes it, so those two calls bracket one game.
 */
using UnityEngine;

namespace SyderRetro
{
	public class SyderRetroLogicMetric
	{
		/// <summary>
		/// Set only by InitGame. Every per-level counter uses it, so InitGame must run before those
		/// counters to tag them with the right level.
		/// </summary>
		string currentLevel;
		private bool first = true;
		
		protected bool firstTimeState_Game;
		
		public SyderRetroLogicMetric ()
		{
			
		}
		
		public void InitApplication()
		{
			Playtomic.Initialise(0, "PLAYTOMIC_GUID_PLACEHOLDER", "PLAYTOMIC_API_KEY_PLACEHOLDER");
			Playtomic.Log.View();
			//Get GeoIP data
			Playtomic.GeoIP.Lookup();
			//System metrics
			Playtomic.Log.CustomMetric(Application.platform.ToString(), "System_Platform");
			Playtomic.Log.CustomMetric(SystemInfo.operatingSystem, "System_OS");
			Playtomic.Log.CustomMetric(SystemInfo.systemMemorySize + " Mb", "System_Memory");
			Playtomic.Log.CustomMetric(SystemInfo.processorType + "(" + SystemInfo.processorCount + ")", 
				"System_CPU");
			Playtomic.Log.CustomMetric(SystemInfo.graphicsMemorySize + " Mb", 
				"System_GfxMemory");
			Playtomic.Log.CustomMetric(SystemInfo.graphicsDeviceVendor + " - " + SystemInfo.graphicsDeviceName,
				"System_GfxCard");
			Playtomic.Log.CustomMetric(Application.systemLanguage.ToString(), "System_Language");
			// Fullscreen at 1920x1080 gives "F1920x1080"; a window of 800x600 gives "W800x600".
			string screen = (Screen.fullScreen ? "F" : "W") + Screen.width + "x" + Screen.height;
			Playtomic.Log.CustomMetric(screen , "System_Screen");
						
			Playtomic.Log.CustomMetric(SystemInfo.deviceUniqueIdentifier, "UniqueID");			
						
			Playtomic.Log.ForceSend();
		}
		
		public void InitGame(string levelname, string ship)
		{
			currentLevel = levelname;
			
			Playtomic.Log.LevelCounterMetric("Start", currentLevel);
			Playtomic.Log.LevelCounterMetric(ship, currentLevel);
			
			//game achievement init
			Playtomic.Log.Freeze();
			
			// Set to true at the start of each game.
			firstTimeState_Game = true;
		}
		
		public void PlayerShipDestroyed(string ship, long xpos, long ypos)
		{
			Playtomic.Log.LevelCounterMetric("PlayerDeath", currentLevel);
			Playtomic.Log.LevelCounterMetric("PlayerDestroyed_" + ship, currentLevel);
			//log Heatmap for bomb preview
			Playtomic.Log.Heatmap("PlayerDeath_" + currentLevel, currentLevel, xpos, ypos + 60);
			Playtomic.Log.ForceSend();
		}
		
		/// <summary>
		/// There is no ForceSend here, so enemy kills go out with the next flush from another call.
		/// </summary>
		public void EnemyShipDestroyed(string ship)
		{
			Playtomic.Log.LevelCounterMetric("EnemyDestroyed_" + ship, currentLevel);
			Playtomic.Log.LevelCounterMetric("EnemyDeath", currentLevel);
		}
		
		public void PlayerWinsLevel(string ship)
		{
			Playtomic.Log.LevelCounterMetric("PlayerWins", currentLevel);
			Playtomic.Log.LevelCounterMetric("ShipWins_" + ship, currentLevel);
			Playtomic.Log.ForceSend();
		}
		
		public void PlayerEarnBadge(string badge)
		{
			Playtomic.Log.LevelCounterMetric(badge, currentLevel);
			Playtomic.Log.ForceSend();
		}
		
		public void PlayerDefeatLevel(string ship)
		{
			Playtomic.Log.LevelCounterMetric("PlayerDefeat", currentLevel);
			Playtomic.Log.LevelCounterMetric("ShipDefeat_" + ship, currentLevel);
			Playtomic.Log.ForceSend();
		}
		
		public void GameOver(string ship)
		{
			Playtomic.Log.LevelCounterMetric("GameOver", currentLevel);
			Playtomic.Log.LevelCounterMetric("GameOver_" + ship, currentLevel);
			Playtomic.Log.ForceSend();
			//cleanup achievement stuff
			Playtomic.Log.UnFreeze();
		}
		
		public void Credits()
		{
			Playtomic.Log.CustomMetric("Credits", "GameStates");
			Playtomic.Log.ForceSend();
		}
		
		public void EndGame()
		{
			Playtomic.Log.CustomMetric("EndGame", "GameStates");
			Playtomic.Log.ForceSend();
		}
		
		public void SetUpEvilPlayerObservers()
        {
        }
		
		public void InitEvilPlayer()
        {
		}
		
		public void LevelPlayTime (string lvlName,float time)
		{
			// Uses the level name passed in rather than currentLevel, so it works even without
			// InitGame.
			Playtomic.Log.LevelAverageMetric("Time", lvlName, time);
			Playtomic.Log.ForceSend();
		}
		
		public void OnDBGameLoaded(bool _success)
		{
			
		}
		
		public void OnPlayerAdded(bool _success)
        {
			
		}
		
		public void OnPlayerLoaded(bool _success)
        {
        }
        
        public void OnAchievementUnlocked(bool _success)
        {
        }
        
        private void logPlayerAchievements()
        {
        }
	}
}

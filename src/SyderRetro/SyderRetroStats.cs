/*
 * Keeps player statistics in three scopes. The level scope is the current ship's attributes, the
 * match scope is the player's globalAttributes, and the global scope is a group kept as a
 * serialized string in PlayerPrefs. The lazy singleton Self builds the badge lists and loads
 * global stats on first access. The Dump methods copy or add one scope into the next wider one.
 * ProcessBadges checks every badge against the level Points and writes back a badge-adjusted
 * score. The class also keeps a comma-separated list of unlocked levels, and saves and restores
 * the weapons on a ship per level and ship ID.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

namespace SyderRetro
{
	public class SyderRetroStats
	{
		/// <summary>
		/// PlayerPrefs key that holds the comma-separated list of unlocked level names.
		/// </summary>
		private const string LOCKCSV_PLAYERPREFSNAME = "LevelUnlocked";
		
		protected static SyderRetroStats _instance;
        protected AttributesGroupLogic _globalAttributes = new AttributesGroupLogic();
		protected string _playerPrefsKey = "GlobalAttributes";
		
		protected List<SyderRetroBadgeLogic> _badgesSum = new List<SyderRetroBadgeLogic>();
		protected List<SyderRetroBadgeLogic> _badgesMul = new List<SyderRetroBadgeLogic>();
		
		/// <summary>
		/// Badges that passed Check during the last ProcessBadges run; GetBadgeIcons builds its
		/// icons from this list.
		/// </summary>
		protected List<SyderRetroBadgeLogic> _procressedAndChecked = new List<SyderRetroBadgeLogic>();
			
        public SyderRetroStats ()
        {
			InitBadges();
			// The badge lists must exist before stats are loaded, so InitBadges runs first.
			LoadGlobalStats();
        }
		
		public static SyderRetroStats Self
		{
			get 
			{
				// Created on first access, and the same instance is returned from then on.
				if(_instance == null)
				{
					_instance = new SyderRetroStats();
				}
				return _instance;
			}
		}		
		
		protected AttributesGroupLogic _levelAttributes
		{
			get
			{
				// With no player or no ship, a fresh empty group is returned on every call, so
				// writes made through it are lost. SyderRetroGame.current must itself be set.
				if(SyderRetroGame.current.logic.player == null)
				{
					return new AttributesGroupLogic();
				}
				if(SyderRetroGame.current.logic.player.ship == null)
				{
					return new AttributesGroupLogic();
				}
				return SyderRetroGame.current.logic.player.ship.attributes;
			}
		}
		
		protected AttributesGroupLogic _matchAttributes
		{
			get
			{
				// Like the level scope, this returns a throwaway empty group when there is no
				// player.
				if(SyderRetroGame.current.logic.player == null)
				{
					return new AttributesGroupLogic();
				}
				return SyderRetroGame.current.logic.player.globalAttributes;
			}
		}
		
		public AttributeLogic GetLevelStat(string name)
		{
			return _levelAttributes.GetAttribute(name);
		}
		
		public AttributeLogic GetMatchStat(string name)
		{
			return _matchAttributes.GetAttribute(name);
		}
		
		public AttributeLogic GetGlobalStat(string name)
		{
			return _globalAttributes.GetAttribute(name);
		}
		
		public void LevelStatAdd(string attributeName, float valueToAdd)
		{
			// Adds to the attribute in place; with no ship, the addition lands on a throwaway
			// group.
			_levelAttributes.GetAttribute(attributeName).floatValue += valueToAdd;
		}
		
		public void SaveGlobalStats()
		{
			PlayerPrefs.SetString(_playerPrefsKey,_globalAttributes.Serialize());
		}
		
		public void LoadGlobalStats()
		{
			_globalAttributes.Unserialize(PlayerPrefs.GetString(_playerPrefsKey));
		}
		
		protected void InitBadges()
		{
			// Order matters: GetAllBadges puts the sum badges first and the multiplier badges
			// after them, and ProcessBadges snapshots the score at the first multiplier badge it
			// reaches.
			_badgesSum.Add(new Badge_Resilient_L1());
			_badgesSum.Add(new Badge_Resilient_L2());
			_badgesSum.Add(new Badge_Resilient_L3());
			_badgesSum.Add(new Badge_ComboMaster_L1());
			_badgesSum.Add(new Badge_ComboMaster_L2());
			_badgesSum.Add(new Badge_ComboMaster_L3());
			_badgesSum.Add(new Badge_Killer_L1());
			_badgesSum.Add(new Badge_Killer_L2());
			_badgesSum.Add(new Badge_Killer_L3());
			_badgesSum.Add(new Badge_Absorber_L1());
			_badgesSum.Add(new Badge_Absorber_L2());
			_badgesSum.Add(new Badge_Absorber_L3());
			_badgesSum.Add(new Badge_LuchaLibre_L1());
			_badgesSum.Add(new Badge_LuchaLibre_L2());
			_badgesSum.Add(new Badge_LuchaLibre_L3());
			_badgesSum.Add(new Badge_BulletKiller_L1());
			_badgesSum.Add(new Badge_BulletKiller_L2());
			_badgesSum.Add(new Badge_BulletKiller_L3());
			_badgesSum.Add(new Badge_PowerHouse_L1());
			_badgesSum.Add(new Badge_PowerHouse_L2());
			_badgesSum.Add(new Badge_PowerHouse_L3());
			_badgesSum.Add(new Badge_MinorDodgyDancer_L1());
			_badgesSum.Add(new Badge_MinorDodgyDancer_L2());
			_badgesSum.Add(new Badge_MinorDodgyDancer_L3());
			_badgesSum.Add(new Badge_Gunner_L1());
			_badgesSum.Add(new Badge_Gunner_L2());
			_badgesSum.Add(new Badge_Gunner_L3());
			_badgesSum.Add(new Badge_Overload_L1());
			_badgesSum.Add(new Badge_Overload_L2());
			_badgesSum.Add(new Badge_Overload_L3());
			_badgesSum.Add(new Badge_Megablast_L1());
			_badgesSum.Add(new Badge_Megablast_L2());
			_badgesSum.Add(new Badge_Megablast_L3());
			
			_badgesMul.Add(new Badge_DodgyDancer());
			_badgesMul.Add(new Badge_ArcadeMaster());
			_badgesMul.Add(new Badge_Difficulty_0());
			_badgesMul.Add(new Badge_Difficulty_1());
			_badgesMul.Add(new Badge_Difficulty_2());
			_badgesMul.Add(new Badge_Difficulty_3());
		}
		
		public void ProcessBadges()
		{
			// A new list each run, so icons reflect only the latest processing.
			_procressedAndChecked = new List<SyderRetroBadgeLogic>();
			
			float currentPoints = GetLevelStat("Points").floatValue;
			
			List<SyderRetroBadgeLogic> badges = GetAllBadges();
			
			// LASTSUM is reset to 0 so that the first multiplier badge takes a snapshot of the
			// score.
			SyderRetroBadgeLogic.LASTSUM = 0;
			
			foreach(SyderRetroBadgeLogic badge in badges)
			{
				// The snapshot is taken at the first multiplier badge whether or not it passes
				// Check, and it includes any sum-badge changes made so far. If the points are 0 at
				// that moment, LASTSUM stays 0 and the next multiplier badge resets LASTMUL to 1
				// again.
				if(_badgesMul.Contains(badge) && SyderRetroBadgeLogic.LASTSUM == 0)
				{
					SyderRetroBadgeLogic.LASTSUM = currentPoints;
					SyderRetroBadgeLogic.LASTMUL = 1f;
				}
				
				if(badge.Check())
				{
					currentPoints = badge.Compute(currentPoints);
					
					// Each earned badge is reported to metrics under its class name.
					SyderRetroGame.current.logic.metrics.PlayerEarnBadge(
							badge.GetType().Name);
					_procressedAndChecked.Add(badge);
				}
			}
			// LASTSUM contiene la suma desde que se encontro el primer badge que modificaba el score
			// LASTMUL contiene el multiplicador encontrado
			currentPoints = SyderRetroBadgeLogic.LASTSUM * SyderRetroBadgeLogic.LASTMUL;
			
			// The running value returned by Compute is overwritten. For example, with LASTSUM at
			// 1000 and LASTMUL at 1.5, Points is set to 1500.
			GetLevelStat("Points").SetFloat(currentPoints);
		}
		
		public List<BadgeIcon> GetBadgeIcons()
		{
			List<BadgeIcon> badgeIcons = new List<BadgeIcon>();
			foreach(SyderRetroBadgeLogic badge in _procressedAndChecked)
			{
				badgeIcons.Add(BadgeIcon.Create(badge));
			}
			return badgeIcons;
		}
		
		public List<SyderRetroBadgeLogic> GetAllBadges()
		{
			List<SyderRetroBadgeLogic> badges = new List<SyderRetroBadgeLogic>();
			
			badges.AddRange(_badgesSum);
			badges.AddRange(_badgesMul);
			
			return badges;
		}
			
		public void DumpLevelStatsToMatchStats()
		{
			// CopyFrom replaces values; the Adding variants below add float values on top of the
			// existing ones.
			_matchAttributes.CopyFrom(_levelAttributes);
		}
		
		public void DumpLevelStatsToMatchStatsAdding()
		{
			_matchAttributes.CopyFromAddingFloatValues(_levelAttributes);
		}
		
		public void DumpMatchStatsToGlobalStats()
		{
			_globalAttributes.CopyFrom(_matchAttributes);
		}
		
		public void DumpMatchStatsToGlobalStatsAdding()
		{
			_globalAttributes.CopyFromAddingFloatValues(_matchAttributes);
		}
		
		public void SetUpPlayerShipAttributesForNextLevel()
		{
			// Resets only per-level values. Lives, bombs and the power-up ramp are left as they
			// are, so they carry over to the next level.
			AttributesGroupLogic attribsGroup = _levelAttributes;
			
			attribsGroup.GetAttribute("Health").RevertToDef();
			attribsGroup.GetAttribute("Speed").RevertToDef();
			attribsGroup.GetAttribute("DamageReduction").floatValue = 0;
			attribsGroup.GetAttribute("Points").floatValue = 0;
			attribsGroup.GetAttribute("PointsMultiplier").floatValue = 0;
			attribsGroup.GetAttribute("AccuracyMultiplier").floatValue = 0;
			attribsGroup.GetAttribute("FX_white").floatValue = 0;
			attribsGroup.GetAttribute("PlayerBombsFired").floatValue = 0;			//stats
			attribsGroup.GetAttribute("PlayerBulletsFired").floatValue = 0;
			attribsGroup.GetAttribute("PlayerBodyHits").floatValue = 0;
			attribsGroup.GetAttribute("PlayerBombsHits").floatValue = 0;
			attribsGroup.GetAttribute("PlayerBulletsHits").floatValue = 0;
			attribsGroup.GetAttribute("PlayerBodyKills").floatValue = 0;
			attribsGroup.GetAttribute("PlayerBombsKills").floatValue = 0;
			attribsGroup.GetAttribute("PlayerBulletsKills").floatValue = 0;
			attribsGroup.GetAttribute("PlayerFirstHitTime").floatValue = 0;
			attribsGroup.GetAttribute("PlayerPowerUPsPicked").floatValue = 0;
			attribsGroup.GetAttribute("PlayerBulletsFragged").floatValue = 0;
			attribsGroup.GetAttribute("PlayerAbsorbedBullets").floatValue = 0;
			attribsGroup.GetAttribute("PlayerKills").floatValue = 0;
			attribsGroup.GetAttribute("PlayerHitsCount").floatValue = 0;
			attribsGroup.GetAttribute("PlayerOdometerX").floatValue = 0;
			attribsGroup.GetAttribute("PlayerOdometerY").floatValue = 0;
			attribsGroup.GetAttribute("PlayerMaxSpeed").floatValue = 0;
			// RetroStyle is 0 when the selected camera is "MODERN" and 1 otherwise.
			attribsGroup.GetAttribute("RetroStyle").floatValue = CameraManager.Self.selectedName == "MODERN"? 0 : 1;
		}
		
		public void SetUpPlayerShipAttributesForNextLevelOnLose()
		{
			SetUpPlayerShipAttributesForNextLevel();
			AttributesGroupLogic attribsGroup = _levelAttributes;
			attribsGroup.GetAttribute("BombNumber").RevertToDef();
			// Assumes a player with a ship is present; losing also resets the power-up ramp and
			// the bomb count.
			SyderRetroGame.current.logic.player.ship.powerUpRamp.Reset();
			// One life is spent on each lose.
			attribsGroup.GetAttribute("LifeNumber").SubFloat(1);
		}
		
		public void SetUpPlayerShipAttributesForNewGame(LevelDef levelDef)
		{
			
			AttributesGroupLogic attribsGroup = this._levelAttributes;
			// only this is set in new game
			attribsGroup.GetAttribute("LifeNumber").floatValue = SyderRetroDef.Self.Config.StartLifeQty;
			attribsGroup.GetAttribute("RetroStyle").floatValue = CameraManager.Self.selectedName == "MODERN"? 0 : 1;
			// The level definition can override the config lives only with a positive value. For
			// example, with 3 lives in the config and 5 in the level, the result is 5; with 0 in
			// the level it stays 3.
			if(levelDef == null)
			{
				return;
			}
			if(levelDef.StartLifeQty <= 0)
			{
				return;
			}
			attribsGroup.GetAttribute("LifeNumber").floatValue = levelDef.StartLifeQty;
		}
		
		public override string ToString()
		{
			return 	"[LEVEL]\n"+_levelAttributes.ToString()+"\n"	
					+"\n"
					+"[MATCH]\n"+_matchAttributes.ToString()+"\n"
					+"\n"
					+"[GLOBAL]\n"+_globalAttributes.ToString();
		}
		
		//
		// LEVEL LOCKING
		//
		
		public void UnlockLevel(string levelName)
		{
			// When level locking is off, IsLocked returns false, so nothing is ever written.
			if(IsLocked(levelName))
			{
				string unlockedLevels = PlayerPrefs.GetString(LOCKCSV_PLAYERPREFSNAME);
				// Appends with a leading comma; for example, "L1" becomes "L1,L2".
				PlayerPrefs.SetString(LOCKCSV_PLAYERPREFSNAME,unlockedLevels+","+levelName);
			}
		}
		
		public bool IsLocked(string levelName)
		{
			if(!SyderRetroDef.Self.Config.LevelLockEnabled)
			{
				return false;
			}
			// On first use, the list is seeded with the configured starting unlocked level.
			if(string.IsNullOrEmpty(PlayerPrefs.GetString(LOCKCSV_PLAYERPREFSNAME)))
			{
				PlayerPrefs.SetString(LOCKCSV_PLAYERPREFSNAME,SyderRetroDef.Self.Config.UnlockedLevelAtStart);
			}
			// Names are matched whole, so a name contained in another unlocked name is not unlocked
			// by it.
			return System.Array.IndexOf(PlayerPrefs.GetString(LOCKCSV_PLAYERPREFSNAME).Split(','), levelName) < 0;
		}
		
		public void SavePowerUpState(string levelName)
		{
			if(SyderRetroGame.current.logic.player.ship == null)
			{
				return;
			}
			// Each weapon name is followed by a comma, for example "Laser,Missile,";
			// LoadPowerUpState skips the empty entry this leaves at the end.
			string weaponsPowered = string.Empty;
			foreach(ShipLogicComponent shipLogicComponenet in SyderRetroGame.current.logic.player.ship.GetComponents())
			{
				if(shipLogicComponenet is WeaponLogic_Base)
				{
					weaponsPowered += ((WeaponLogic_Base)shipLogicComponenet).def.name + ",";
				}
			}
			
			// The key joins the level and the ship ID; for example, level "L2" and ship ID 7 give
			// "L2_Weapons_7".
			string key = levelName + "_Weapons_" + SyderRetroGame.current.logic.player.ship.Def.ID;
			Debug.Log(key);
			PlayerPrefs.SetString(key,weaponsPowered);
		}
		
		public void LoadPowerUpState(string levelName)
		{
			if(SyderRetroGame.current.logic.player.ship == null)
			{
				return;
			}
			
			// Difficulties that reset power-ups skip the restore, so the ship keeps only its
			// current weapons.
			if(SyderRetroOptions.currentDifficulty.ResetPowerUps)
			{
				return;
			}
			string key = levelName+"_Weapons_"+SyderRetroGame.current.logic.player.ship.Def.ID;
			string weaponsString = PlayerPrefs.GetString(key);
			
			if(!String.IsNullOrEmpty(weaponsString))
			{
				string[] weapons = weaponsString.Split(new char[] { ',' });
				foreach(string powerUp in weapons)
				{
					// Skips blank entries, such as the one after the trailing comma.
					if(powerUp.Trim()==string.Empty)
					{
						continue;
					}
					// Each saved name builds a fresh weapon that is added to the current ship.
					WeaponLogic_Base weapon = new WeaponLogic_Base(powerUp);
					weapon.AddToShip(SyderRetroGame.current.logic.player.ship);
				}
			}
		}
	}
}

/*
 * Maps the root of Defs/definitions onto scoring factors, bomb and life settings, per-platform
 * input names, lists, options and difficulty levels. SyderRetroDef.Config parses this once and
 * shares it. Each list-valued setting is stored as one comma-separated string. A read-only
 * property splits that string on every read.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

namespace SyderRetro
{
	[XmlRoot]
	public class SyderRetroConfig
	{		
		[XmlElement("AccuracyMultiplierFactorOnScore")]
		public float AccuracyMultiplierFactorOnScore;
		[XmlElement("TimeMultiplierFactorOnScore")]
		public float TimeMultiplierFactorOnScore;
		[XmlElement("UnscarredFactorOnScore")]
		public float UnscarredFactorOnScore;
		[XmlElement("BombChargeOnPointMultiplier")]
		public float BombChargeOnPointMultiplier;
		[XmlElement("BombChargeOnNumberOfBomb")]
		public float BombChargeOnNumberOfBomb;
		[XmlElement("BombMaxNumber")]
		public float BombMaxNumber;

		[XmlElement("StartLevelName")]
		public string StartLevelName;
		[XmlElement("StartLifeQty")]
		public float StartLifeQty;

		[XmlElement("InputPC")]
		public string InputPC;
		[XmlElement("InputiPad")]
		public string InputiPad;
		[XmlElement("InputiPhone")]
		public string InputiPhone;

		/// <summary>
		/// Splits on commas only, with no trimming and no removal of empty entries. "A, B" gives
		/// ["A", " B"], and "" gives one empty string. Each read builds a new array. A missing
		/// element leaves the string null, so the read throws. The three lists below behave the
		/// same way.
		/// </summary>
		[XmlElement("PlayerShips")]
		public string PlayerShipsString;
		[XmlIgnore]
		public string[] PlayerShips{
			get{
				return PlayerShipsString.Split(new char[1]{','});
			}
		}

		[XmlElement("RandomPowerUps")]
		public string RandomPowerUpsString;
		[XmlIgnore]
		public string[] RandomPowerUps{
			get{
				return RandomPowerUpsString.Split(new char[1]{','});
			}
		}

        [XmlElement("GameModes")]
        public string GamesModesString;
        [XmlIgnore]
        public string[] GamesModes
        {
            get
            {
                return GamesModesString.Split(new char[1] { ',' });
            }
        }

        [XmlElement("LeaderBoardsRing")]
        public string LeaderBoardsRingString;
        [XmlIgnore]
        public string[] LeaderBoardsRing
        {
            get
            {
                return LeaderBoardsRingString.Split(new char[1] { ',' });
            }
        }

		[XmlElement("LevelLockEnabled")]
		public bool LevelLockEnabled;
		[XmlElement("UnlockedLevelAtStart")]
		public string UnlockedLevelAtStart;
		[XmlElement("Options")]
		public SyderRetroOptions Options;
		[XmlElement("DefsToPreload")]
		public SyderRetroPreloadList DefsToPreload;

		/// <summary>
		/// SyderRetroOptions.currentDifficulty indexes this array with OptionsManager.difficulty,
		/// so the entry order in the XML is what that index counts.
		/// </summary>
		[XmlArray("DifficultyLevels") ]
		[XmlArrayItem("DifficultyLevel")]
		public DifficultyLevelDef[] DifficultyLevelsDefs;

		[XmlElement("DifficultyDefault")]
		public int DifficultyDefault;
		
	}
}

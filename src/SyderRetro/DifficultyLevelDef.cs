/*
 * Holds one difficulty level read from XML. SyderRetroOptions.currentDifficulty picks one entry of
 * SyderRetroConfig.DifficultyLevelsDefs by index.
 */
using System.Xml.Serialization;

namespace SyderRetro
{
	public class DifficultyLevelDef
	{	
		[XmlElement("ID")]
		public string ID;

		[XmlElement("Name")]
		public string Name;
		
		[XmlElement("DamageMultiplier")]
		public float DamageMultiplier;

		[XmlElement("BadgeMultiplier")]
		public float BadgeMultiplier;
		
		[XmlElement("LifeUpPointsNumberTrigger")]
		public float LifeUpPointsNumberTrigger;

		[XmlElement("ResetPowerUps")]
		public bool ResetPowerUps;

	}
}

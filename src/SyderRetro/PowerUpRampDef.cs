/*
 * Maps a power-up ramp from XML and groups its PowerUpLevel entries by ID on first access. Several
 * entries may share an ID and end up in one list, in file order.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyderRetro
{
	/// <summary>
	/// The power-ups a ship gets at each level of a ramp; ShipID "*" is any ship.
	/// </summary>
	public class PowerUpRampDef
	{
		[XmlAttribute("RampID")]
		public string RampID;
		
		[XmlAttribute("ShipID")]
		public string ShipID = "*";
		
		[XmlElement("PowerUpLevel")]
		public PowerUpLevelDef[] levels;
		
		[XmlIgnore]
		protected Dictionary<int, List<PowerUpLevelDef>> _levelsByID;
		
		[XmlIgnore]
		public Dictionary<int, List<PowerUpLevelDef>> levelsByID
		{
			get
			{
				// The map is built on the first read and then kept. A null levels array gives an
				// empty map.
				if(_levelsByID == null)
				{
					_levelsByID = new Dictionary<int, List<PowerUpLevelDef>>();
					foreach(PowerUpLevelDef level in levels ?? new PowerUpLevelDef[0])
					{
						if(!_levelsByID.ContainsKey(level.ID))
						{
							_levelsByID[level.ID] = new List<PowerUpLevelDef>();
						}
						_levelsByID[level.ID].Add(level);
					}
				}
				return _levelsByID;
			}
		}
	}
}

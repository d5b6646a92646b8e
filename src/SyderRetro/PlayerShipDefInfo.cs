/*
 * Holds display strings for a player ship, each read from an element of the same name; even speed
 * and armor stay strings.
 */
using UnityEngine;

using System.Xml.Serialization;

namespace SyderRetro{
	public class PlayerShipDefInfo
	{
		[XmlElement("FullName")]
		public string FullName;
		[XmlElement("Speed")]
		public string Speed;
		[XmlElement("Armor")]
		public string Armor;
		[XmlElement("Weapon")]
		public string Weapon;
		[XmlElement("Special")]
		public string Special;
	}
}

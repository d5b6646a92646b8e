/*
 * Adds no members; it gives GenericShipDef the XML root element PlayerShipDef.
 */
using System.Xml.Serialization;
using UnityEngine;
using SyderThings;

namespace SyderRetro
{
	[XmlRoot("PlayerShipDef")]
	public class PlayerShipDef : GenericShipDef
	{
	}
}

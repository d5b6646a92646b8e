/*
 * Names a weapon definition file through the Ref attribute of an element.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace SyderRetro
{
	public class WeaponDefRef
	{
		[XmlAttribute("Ref")]
		public string weaponDefFileName;
	}
}

/*
 * Names a shield definition file through the Ref attribute of an element.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace SyderRetro
{
	public class ShieldDefRef
	{
		[XmlAttribute("Ref")]
		public string shieldDefFileName;
	}
}

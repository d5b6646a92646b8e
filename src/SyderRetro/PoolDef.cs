/*
 * Pairs a class name from the element text with a NumberOfInstance attribute, which is kept as a
 * string.
 */
using UnityEngine;

using System.Xml.Serialization;

namespace SyderRetro
{
	public class PoolDef
	{
		[XmlText]
		public string className;

		[XmlAttribute]
		public string NumberOfInstance;
	}
}

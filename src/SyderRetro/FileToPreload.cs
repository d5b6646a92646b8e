/*
 * Holds one file name, taken from an element's text content.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace SyderRetro
{
	public class FileToPreload
	{
		[XmlText]
		public string fileName;
	}
}

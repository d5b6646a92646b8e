/*
 * Names a script class and keeps a Params attribute string. On the first read of Params, that
 * string is parsed into key-value pairs and cached.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyderRetro
{
	public class ShipScriptDef
	{
		[XmlAttribute("Script")]
		public string ClassName;
		[XmlAttribute("Params")]
		public string paramsString;

		[XmlIgnore]
		protected Dictionary<string, string> _paramsDictionary;
		[XmlIgnore]
		public Dictionary<string, string> Params{
			get
			{
				// Once the dictionary exists, later changes to paramsString are not seen.
				if (_paramsDictionary != null)
					return _paramsDictionary;
				
				_paramsDictionary = CommonUtils.GetKeyValueFromCSV( this.paramsString );

				return _paramsDictionary;
			}
		}
	}
}

using System.Xml.Serialization;

namespace SyderRetro
{
	/// <summary>
	/// One attribute of a group: its name, type ("Float"), starting value and the range modifiers keep it in.
	/// </summary>
	public class AttributeDef
	{
		[XmlAttribute("Name")]
		public string name;
		
		[XmlAttribute("Type")]
		public string typeString = "Float";
		
		[XmlAttribute("Value")]
		public string valueString = "0";
		
		/// <summary>
		/// Wide by default, so that modifiers of attributes declared nowhere are not clamped.
		/// </summary>
		[XmlAttribute("Min")]
		public float minFloatValue = float.MinValue;
		
		[XmlAttribute("Max")]
		public float maxFloatValue = float.MaxValue;
	}
}

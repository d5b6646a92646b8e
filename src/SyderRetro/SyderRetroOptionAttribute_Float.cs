using System.Xml.Serialization;

namespace SyderRetro
{
	/// <summary>
	/// An option whose value is the element's text, kept as a string and converted by each
	/// subclass.
	/// </summary>
	public class SyderRetroOptionAttribute
	{
		[XmlText]
		public string valueString;
	}
	
	public class SyderRetroOptionAttribute_Float : SyderRetroOptionAttribute
	{
		public float Value
		{
			get{
				// Parsed on every read, written with a dot; an empty or non-numeric value throws.
				return telvaTro.XMLScript.ScriptUtils.float_Parse(valueString);
			}
		}
	}
	
	public class SyderRetroOptionAttribute_Bool : SyderRetroOptionAttribute
	{
		public bool Value
		{
			get{
				// Only the exact text "1" counts as true; "true" or " 1" read as false.
				return valueString == "1";
			}
		}
	}
	
	public class	SyderRetroOptionAttribute_String : SyderRetroOptionAttribute {
		public string Value{
			get{
				return valueString;
			}
		}
	}
}

using System.Collections.Generic;
using System.Xml.Serialization;

namespace SyderRetro
{
	/// <summary>
	/// The attributes an &lt;Attributes&gt; element lists, as &lt;Attribute Name=".." Value=".."/&gt;.
	/// </summary>
	public class AttributeGroupDef
	{
		[XmlElement("Attribute")]
		public List<AttributeDef> attributeList = new List<AttributeDef>();
	}
}

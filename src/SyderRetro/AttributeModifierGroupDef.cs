/*
 * Groups attribute modifier definitions under an ID, read from repeated AttributeModifier
 * elements, and exposes them as a list built lazily from that array. FindByID searches an array of
 * groups in order.
 */
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;


namespace SyderRetro
{
	public class AttributeModifierGroupDef{

		[XmlAttribute("ID")]
		public string ID;

		[XmlElement("AttributeModifier")]
		public AttributeModifierDef[] attributeModifierArray;

		[XmlIgnore]
		protected List<AttributeModifierDef> _attributeModifierList;

		[XmlIgnore]
		public List<AttributeModifierDef> attributeModifierList{
			get{
				// Built on first read only, so later changes to attributeModifierArray are not
				// seen; a missing array gives an empty list.
				if(_attributeModifierList==null){
					_attributeModifierList = attributeModifierArray==null ? new List<AttributeModifierDef>() :	new List<AttributeModifierDef>(attributeModifierArray);
				}
				return _attributeModifierList;
			}
			set{
				_attributeModifierList = value;
			}
		}

		/// <returns>the group of that ID in the array, or null</returns>
		public static AttributeModifierGroupDef FindByID(AttributeModifierGroupDef[] groups, string groupID){
			if(groups!=null){
				foreach(AttributeModifierGroupDef groupDef in groups){
					// The first match wins when IDs repeat, and a null groupID matches a group
					// whose ID is null.
					if(groupDef.ID==groupID) return groupDef;
				}
			}
			return null;
		}


	}
}

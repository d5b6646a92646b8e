using System.Xml;
using EZObjectPools;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.Events;
using SyderRetro.AttributeModifierDefEffect;


namespace SyderRetro
{
	[XmlType("ShieldDef")]
	public class ShieldDef
	{
		[XmlAttribute("Name")]
		public string name;

		[XmlAttribute("ViewClass")]
		public string viewClassName;
		[XmlAttribute("ViewClassParams")]
		public string viewClassParamsString=string.Empty;
		/// <summary>
		/// ScriptableObjectDef extra attributes in string=value,string=value format
		/// using the following methodParams could be easily setted.
		/// this is a string dictionary that captures the keys=values of the extra XML attributes in XMLObjectDef
		/// </summary>
		/// <value>The screenObj definition view class parameters.</value>
		[XmlIgnore]
		public Dictionary<string,string> viewClassParams{
			get{
				// The CSV string is parsed again on every read. Cache the result in the caller
				// when it is used in a loop.
				return CommonUtils.GetKeyValueFromCSV(viewClassParamsString);
			}
		}

		[XmlElement("Duration")]
		public string duration;

		[XmlElement("AttributeModifiers")]
		public AttributeModifierGroupDef[] attributeModifierArray;
		[XmlIgnore]
		protected List<AttributeModifierGroupDef> _attributeModifierGroupList;

		protected Dictionary<string,AttributeModifierGroupDef > _attributeModifiersGroups;


		//XML Deserialization doesnt deserializes interfaces...
		[XmlIgnore]
		public List<AttributeModifierGroupDef> attributeModifierGroupList{
			// Plain XML deserialization can't fill the list, so it is copied from
			// attributeModifierArray on first read. Assigning a new list after the first
			// GetAttributeModifiersGroupByID call leaves the ID map stale.
			get{
				if(_attributeModifierGroupList==null){
					_attributeModifierGroupList =attributeModifierArray==null? new List<AttributeModifierGroupDef>() :	new List<AttributeModifierGroupDef>(attributeModifierArray);
				}

				return _attributeModifierGroupList;
			}
			set{
				_attributeModifierGroupList = value;
			}
		}

		public AttributeModifierGroupDef GetAttributeModifiersGroupByID(string groupID){
			// The ID map is built once from the list. With duplicate IDs the last group wins.
			if (_attributeModifiersGroups == null) {
				_attributeModifiersGroups = new Dictionary<string,AttributeModifierGroupDef> ();
				foreach (AttributeModifierGroupDef def in attributeModifierGroupList) {
					_attributeModifiersGroups [def.ID] = def;
				}
			}
			if (_attributeModifiersGroups.ContainsKey (groupID)) {
				return _attributeModifiersGroups [groupID];
			}
			// An unknown group ID returns null instead of throwing, so callers have to check the
			// result.
			return null;
		}

	}
}

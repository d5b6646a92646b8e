/*
 * Describes a bullet type loaded by XmlSerializer. Most XML attributes stay raw strings and become
 * Unity values on first read, then are cached. The wobble vectors use 64000 in x as their "not
 * parsed yet" marker. Color and scale use their defaults, black and one, as that marker, so a
 * parsed value equal to the default is parsed again on every read. Attribute modifier groups come
 * from the XML array, are copied into a list on first access, and are indexed by ID on the first
 * lookup.
 */
namespace  SyderRetro{
	
	using System.Collections.Generic;
	using System.Xml.Serialization;

	using UnityEngine;
	using ZallaDex.Utils;

	[XmlType("BulletDef")]
	public class BulletDef 
	{
		[XmlAttribute("Name")]				public string 					name;
		[XmlAttribute("WobbleScaleMin")] 	public string					wobbleScaleMin;
		[XmlAttribute("WobbleScaleMax")] 	public string					wobbleScaleMax;
		[XmlAttribute("WobbleScaleSpeed")]	public string					wobbleScaleSpeed;
		[XmlAttribute("ViewClass")]			public string					viewClassName;
		[XmlAttribute("Hittable")]			public string					hittable;
		[XmlAttribute("Color")]				public string					ColorString;
		[XmlAttribute("Scale")]				public string					ScaleString;
		[XmlAttribute("Rotation")]			public string					RotationString;
		[XmlAttribute("DestroyOutScreen")]	public bool						destroyOutScreen;
		[XmlAttribute("MuzzlePrefab")]		public string					MuzzlePrefabName;
		[XmlAttribute("HitGfx")]			public string					HitGfx;
		[XmlAttribute("Sfx")]				public string					Sfx;
		[XmlAttribute("ExplosionSfx")]		public string					ExplosionSfx;
		[XmlAttribute("IgnoreShieldCollision")]	public bool					ignoreShieldCollision;
		
		[XmlElement("Attributes")]			public AttributeGroupDef		attributes;
		[XmlElement("AttributeModifiers")]	public AttributeModifierGroupDef[]attributeModifierArray;
		
		[XmlIgnore]							protected List<AttributeModifierGroupDef>	_attributeModifierGroupList;
		protected Dictionary<string,AttributeModifierGroupDef> _attributeModifiersGroups;
		

		[XmlIgnore]		protected Vector3		_wobbleScaleMin = new Vector3(64000,0,0);
		[XmlIgnore]		public 	Vector3			wobbleScaleMinVect{
			get{
				// If the text itself parses to x equal to 64000, the cache never holds and every
				// read parses again.
				if(_wobbleScaleMin.x!=64000)  return _wobbleScaleMin;
				
				_wobbleScaleMin = StringUtils.stringToVector3(wobbleScaleMin); // parse only once
				return _wobbleScaleMin;
			}
		}
		
		[XmlIgnore]		protected Vector3		_wobbleScaleMax = new Vector3(64000,0,0);
		[XmlIgnore]		public 	Vector3			wobbleScaleMaxVect{
			get{
				if(_wobbleScaleMax.x!=64000)  return _wobbleScaleMax;
				
				_wobbleScaleMax = StringUtils.stringToVector3(wobbleScaleMax); // parse only once
				return _wobbleScaleMax;
			}
		}
		
		[XmlIgnore]		protected Vector3		_wobbleScaleSpeed = new Vector3(64000,0,0);
		[XmlIgnore]		public 	Vector3			wobbleScaleSpeedVect{
			get{
				if(_wobbleScaleSpeed.x!=64000)  return _wobbleScaleSpeed;
				
				_wobbleScaleSpeed = StringUtils.stringToVector3(wobbleScaleSpeed); // parse only once
				return _wobbleScaleSpeed;
			}
		}
		
		[XmlIgnore]protected Color _color = Color.black;
		[XmlIgnore]public Color color{
			get{
				// Empty or missing text skips parsing and returns the current cached value, black
				// unless already set.
				if(string.IsNullOrEmpty(ColorString)) return _color;
			
				if(_color==Color.black)
				{
					_color = CommonUtils.GetColorFromCSV(ColorString);
					
				}
				return _color;
			}
		}
		
		[XmlIgnore]protected Vector3 _scale = Vector3.one;
		[XmlIgnore]public Vector3 scale{
			get{
				if(string.IsNullOrEmpty(ScaleString)) return _scale;
			
				if(_scale==Vector3.one)
				{
					_scale = CommonUtils.GetVector3FromCSV(ScaleString);
					
				}
				return _scale;
			}			
		}
		
		[ XmlIgnore]
		public List<AttributeModifierGroupDef>	attributeModifierGroupList{
			get{
				// The list is built once, so later changes to attributeModifierArray are not seen
				// unless the setter replaces the list.
				if(_attributeModifierGroupList==null) 
					_attributeModifierGroupList = attributeModifierArray==null ? 	new List<AttributeModifierGroupDef>()
																					: 	new List<AttributeModifierGroupDef>(attributeModifierArray);
				return  _attributeModifierGroupList;
			}
			set{
				_attributeModifierGroupList = value;
			}
		}
		
		/// <returns>null if not found</returns>
		public AttributeModifierGroupDef GetAttributeModifiersGroupByID(string groupID){
			// The index is built from the list as it is at the first lookup, so groups added
			// afterwards are never found. With duplicate IDs the last one wins.
			if(_attributeModifiersGroups==null){
				_attributeModifiersGroups =  new Dictionary<string, AttributeModifierGroupDef>();
				foreach(AttributeModifierGroupDef groupDef in attributeModifierGroupList){
					_attributeModifiersGroups[groupDef.ID] = groupDef;
				}
			}
			if(_attributeModifiersGroups.ContainsKey(groupID)) return _attributeModifiersGroups[groupID];
			return null;
		}
	}

}

/*
 * A ship definition read by XmlSerializer from a GenericShipDef element: XML attributes carry
 * names, effect names and flags, and child elements carry the mover and shooter scripts, the in
 * and out animations, weapon references, info, attributes, modifier groups and AI parameters.
 * Modifier groups are looked up through AttributeModifierGroupDef.FindByID. GetDefOfSameType lets
 * the StateScriptableObjectDef base fetch another ship def by name from the shared SyderRetroDef
 * store.
 */
using System.Xml.Serialization;

namespace SyderRetro
{
	/// <summary>
	/// A ship: its prefab, scripts, gfx and sfx, weapons, attributes and the logic class that runs it.
	/// </summary>
	[XmlRoot("GenericShipDef")]
	public class GenericShipDef : StateScriptableObjectDef
	{
		[XmlAttribute("Name")]							public string Name;
		[XmlAttribute("PrefabName")]					public string PrefabName;
		/// <summary>
		/// The GenericLogicShip class made for this def; empty for the one the caller asks for.
		/// </summary>
		[XmlAttribute("LogicClass")]					public string LogicClass;
		[XmlAttribute("HpBar")]							public bool HpBar;
		[XmlAttribute("ExplosionSfx")]					public string ExplosionSfx;
		[XmlAttribute("ExplosionGfx")]					public string ExplosionGfx;
		[XmlAttribute("HitSfx")]						public string HitSfx;
		[XmlAttribute("HitGfx")]						public string HitGfx;
		[XmlAttribute("BombWeapon")]					public string BombWeapon;
		[XmlAttribute("CollideWithBG")]					public bool CollideWithBG;
		[XmlAttribute("Unpierceable")]					public bool Unpierceable;
		[XmlAttribute("IgnoreBounce")]					public bool IgnoreBounce;
		[XmlAttribute("DontAddPointsOnHit")]			public bool DontAddPointsOnHit;
		[XmlAttribute("DontChargeBombOnHit")]			public bool DontChargeBombOnHit;
		[XmlAttribute("KeepShipGODuringExplosionGfx")]	public float KeepShipGODuringExplosionGfx;
		/// <summary>
		/// The XML name is Ignore while the field is ignore; XmlSerializer matches on the attribute
		/// name, so files must write Ignore.
		/// </summary>
		[XmlAttribute("Ignore")]						public bool ignore;
		/// <summary>
		/// XmlSerializer leaves the initializer's value when the attribute is absent, so a ship is
		/// targetable unless a file says Targetable="false".
		/// </summary>
		[XmlAttribute("Targetable")]					public bool Targetable = true;
		[XmlAttribute("IsBoss")]						public bool isBoss;
		
		[XmlElement("MoverScript")]						public ShipScriptDef MoverScript;
		[XmlElement("ShooterScript")]					public ShipScriptDef ShooterScript;
		[XmlElement("InAnimation")]						public ShipScriptDef InAnimation;
		[XmlElement("OutAnimation")]					public ShipScriptDef OutAnimation;
		[XmlArray("Weapons"), XmlArrayItem("Weapon")]	public WeaponDefRef[] weaponRefs;
		[XmlElement("Info")]							public PlayerShipDefInfo Info;
		[XmlElement("Attributes")]						public AttributeGroupDef attributes;
		/// <summary>
		/// Unlike Weapons, which wraps its Weapon items, modifier groups are repeated
		/// AttributeModifiers elements directly under the ship, with no wrapper element.
		/// </summary>
		[XmlElement("AttributeModifiers")]				public AttributeModifierGroupDef[] attributeModifierArray;
		[XmlElement("AIParams")]						public AIParams AIParams;
		
		/// <returns>null if not found</returns>
		public AttributeModifierGroupDef GetAttributeModifiersGroupByID(string groupID)
		{
			return AttributeModifierGroupDef.FindByID(attributeModifierArray, groupID);
		}
		
		protected override StateScriptableObjectDef GetDefOfSameType(string defName)
		{
			// Looks up a ship def by name in the shared def store, so the base class gets a def of
			// the same kind.
			return SyderRetroDef.Self.GetShipDef(defName);
		}
	}
}

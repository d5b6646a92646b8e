using System.Xml.Serialization;

namespace SyderRetro
{
	/// <summary>
	/// A power-up: its prefab and gfx, lifetime, and what it gives the ship that picks it.
	/// </summary>
	[XmlRoot("PowerUpDef")]
	public class PowerUpDef
	{
		[XmlAttribute("Prefab")]						public string prefabName;
		[XmlAttribute("SpawnGfx")]						public string SpawnGfx;
		[XmlAttribute("ExplosionGfx")]					public string ExplosionGfx;
		[XmlAttribute("PickGfx")]						public string PickGfx;
		[XmlAttribute("PickSfx")]						public string PickSfx;
		/// <summary>
		/// A localization key shown when picked.
		/// </summary>
		[XmlAttribute("Message")]						public string Message;
		[XmlAttribute("FollowDistance")]				public float followDistance;
		[XmlAttribute("HasDuration")]					public bool hasDuration;
		[XmlAttribute("Duration")]						public float Duration;
		[XmlAttribute("DestroyOnHit")]					public bool destroyOnHit;
		
		[XmlArray("Weapons"), XmlArrayItem("Weapon")]	public WeaponDefRef[] weaponRefs;
		[XmlArray("Shields"), XmlArrayItem("Shield")]	public ShieldDefRef[] shieldRefs;
		[XmlArray("Ramps"), XmlArrayItem("Ramp")]		public PowerUpRampDef[] ramps;
		[XmlElement("AttributeModifiers")]				public AttributeModifierGroupDef[] attributeModifierArray;
		
		/// <returns>null if not found</returns>
		public AttributeModifierGroupDef GetAttributeModifiersGroupByID(string groupID)
		{
			return AttributeModifierGroupDef.FindByID(attributeModifierArray, groupID);
		}
		
		/// <summary>
		/// One of the config's RandomPowerUps.
		/// </summary>
		public static string GetRandom()
		{
			return GetRandomFrom(string.Join("|", SyderRetroDef.Self.Config.RandomPowerUps));
		}
		
		/// <summary>
		/// One of the names in "a|b|c".
		/// </summary>
		public static string GetRandomFrom(string names)
		{
			string[] choices = names.Split('|');
			return choices[UnityEngine.Random.Range(0, choices.Length)].Trim();
		}
	}
}

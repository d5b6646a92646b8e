/*
 * XML definition of a weapon: name, view class, tag, shooters, duration, ammo limit, attributes
 * and fire checks. isBomb is kept as text and reads "false" unless the XML sets it.
 */
namespace  SyderRetro{
	
	using System.Xml.Serialization;

	[XmlType("WeaponDef")]
	public class WeaponDef 
	{
		[XmlAttribute("Name")]				public string 			name;
		[XmlAttribute("ViewClass")]			public string			viewClassName;
		[XmlAttribute("Tag")]				public string			Tag;
		[XmlAttribute("IsBomb")]			public string			isBomb = "false";

		/// <summary>
		/// Shooters are read from a BulletShooters element containing one BulletShooter child per
		/// shooter.
		/// </summary>
		[XmlArray("BulletShooters"),XmlArrayItem("BulletShooter")]	
		public BulletShooterDef[] shooters; 
        
		[XmlElement("Duration")]			public string			duration;
		[XmlElement("AmmoLimit")]			public float   			ammoLimit;
		[XmlElement("Attributes")]			public AttributeGroupDef	attributes;
        [XmlElement("FireChecks")]          public FireCheckDef     fireCheck;
	}

}

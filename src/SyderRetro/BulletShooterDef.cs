/*
 * XML definition of one shooter: its bullet class, delay, shot frequency, and the transform child
 * path taken from the element's text.
 */
namespace  SyderRetro{
	
	using System.Xml.Serialization;

	[XmlType("BulletShooter")]
	public class BulletShooterDef
	{
		[XmlAttribute("BulletClass")] 		public string	bulletClassName;
		[XmlAttribute("Delay")]				public float	delay;
		[XmlAttribute("Frequency")]			public float	shotFrequency;
		[XmlText]							public string	transformChildPath;
	}
	

}

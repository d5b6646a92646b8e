/*
 * XML fire conditions. The two float checks default to -1 when their elements are absent, and
 * ownerIsOnScreen defaults to false.
 */
namespace  SyderRetro{

	using System.Xml.Serialization;

	[XmlType("FireCheck")]
	public class FireCheckDef
	{
	    [XmlElement("OwnerIsOnScreen")]            public bool  ownerIsOnScreen;
	    [XmlElement("TargetRange")]                public float targetRange=-1;
        [XmlElement("OwnerAlreadyEnterOnScreen")]  public float ownerAlreadyEnterOnScreen=-1;
	}

}

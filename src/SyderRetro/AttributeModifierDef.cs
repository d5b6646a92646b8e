/*
 * Holds one attribute modifier as XmlSerializer reads it from XML attributes: the attribute to
 * change, operation, value, effect, duration, frequency, filters and an exclusive tag, all raw
 * strings except frequency. The string constants name expected effect and collision or destroy
 * values; nothing here parses or checks them.
 */
using System.Xml.Serialization;

namespace SyderRetro
{
	public class AttributeModifierDef{

		[XmlAttribute("Attribute")]
		public string attributeToChange;

		[XmlAttribute("Operation")]
		public string operationString;

		[XmlAttribute("Value")]
		public string valueString;

		public const string EFFECT_ONE_SHOT="OneShot";
		[XmlAttribute("Effect")]
		public string effectString;

		[XmlAttribute("Duration")]
		public string durationString;

		[XmlAttribute("Frequency")]
		public float frequency;

		[XmlAttribute("Filters")]
		public string filtersString;

		[XmlAttribute("ExclusiveTag")]
		public string exclusiveTag;

		public static string COLLISIONENTER_VS_DIFFERENT_TAG="CollisionEnter_Opponent";
		public static string COLLISIONSTAY_VS_DIFFERENT_TAG="CollisionStay_Opponent";
		public static string COLLISIONEXIT_VS_DIFFERENT_TAG="CollisionExit_Opponent";
		public static string ONDESTROY_DIFFERENT_TAG="OnDestroy_Opponent";
		public static string COLLISIONENTER_VS_FRIENDLY_TAG="CollisionEnter_Friendly";
		public static string COLLISIONSTAY_VS_FRIENDLY_TAG="CollisionStay_Friendly";
		/// <summary>
		/// Starts empty, not null, so an element with no End attribute reads as an empty string.
		/// </summary>
		[XmlAttribute("End")]
		public string endString=string.Empty;

	}
}

using System.Xml.Serialization;

namespace SyderRetro
{
	/// <summary>
	/// An achievements state machine with the counters its scripts keep.
	/// </summary>
	public class AchievementDef : StateScriptableObjectDef
	{
		[XmlElement("Attributes")]
		public AttributeGroupDef attributes;
		
		protected override StateScriptableObjectDef GetDefOfSameType(string defName)
		{
			return SyderRetroDef.Self.GetAchievementDef(defName);
		}
	}
}

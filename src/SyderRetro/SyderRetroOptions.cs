/*
 * Maps the Options element of the configuration and exposes the currently selected difficulty
 * level, looked up through the shared definitions.
 */
using System.Xml.Serialization;

namespace SyderRetro
{
	[XmlType("Options")]
	public class SyderRetroOptions
	{
		[XmlElement("TextLanguageID")]
		public SyderRetroOptionAttribute_String TextLanguageID;
		[XmlElement("AutoFireAlways")]
		public SyderRetroOptionAttribute_Bool AutoFireAlways;
		[XmlElement("AutoFireOnKeyPress")]
		public SyderRetroOptionAttribute_Bool AutoFireOnKeyPressed;

		#region statics
		public static DifficultyLevelDef currentDifficulty{
			get{
				// The first use loads the definitions and config. An index outside
				// DifficultyLevelsDefs throws.
				return SyderRetroDef.Self.Config.DifficultyLevelsDefs[OptionsManager.difficulty];
			}
		}
		#endregion
	}
}

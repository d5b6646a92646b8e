/*
 * Describes an intro sequence read by XmlSerializer: an IntroDef names a level prefab and lists
 * IntroStep entries in order, each with text, title, image and timing settings. The MODE_
 * constants are the expected values of a step's Mode string, and the field initializers supply the
 * defaults for attributes absent from the XML.
 */
#region libs

using System.Xml.Serialization;

#endregion

namespace SyderRetro
{
	[XmlRoot("IntroDef")]
	public class IntroDef
	{
		[XmlArray("IntroSteps"), XmlArrayItem("IntroStep")]
		public IntroStep[] steps;

		[XmlAttribute("LevelPrefab")]
		public string LevelPrefab;
	}

	public class IntroStep
	{
		#region modes
		[XmlIgnore]
		public const string MODE_FADEIN = "FadeIn";
		[XmlIgnore]
		public const string MODE_FADEOUT = "FadeOut";
		[XmlIgnore]
		public const string MODE_BIG = "TextBig";
		[XmlIgnore]
		public const string MODE_SMALL = "TextSmall";
		[XmlIgnore]
		public const string MODE_SPLASH = "SplashBar";
		[XmlIgnore]
		public const string MODE_PAUSE = "Pause";
		#endregion

		[XmlAttribute("ID")]
		public string ID;

		[XmlAttribute("Image")]
		public string Image;

		[XmlAttribute("ImageSide")]
		public bool ImageSide;

		/// <summary>
		/// A step with no Duration attribute keeps float.MaxValue, so it has no practical time
		/// limit of its own.
		/// </summary>
		[XmlAttribute("Duration")]
		public float Duration = float.MaxValue;

		[XmlAttribute("UserCanSkip")]
		public bool UserCanSkip = true;

		[XmlAttribute("Mode")]
		public string Mode = MODE_SMALL;

		[XmlAttribute("Text")]
		public string Text;

		[XmlAttribute("Title")]
		public string Title;

		[XmlAttribute("Pause")]
		public bool Pause;

		[XmlAttribute("Resume")]
		public bool Resume;

		[XmlAttribute("ExtraTime")]
		public float ExtraTime = 2f;
	}
}

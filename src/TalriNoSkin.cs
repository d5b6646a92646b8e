using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// How a component looks: its text placement and colour, its font size and its texture. Skins are read from
/// the Resources text asset TalriNo/Skins.
/// </summary>
public class TalriNoSkin
{
	[XmlAttribute("Name")]
	public string name;
	
	[XmlAttribute("TextHorizontalPadding")]
	public int textHorizontalPadding = 0;
	
	[XmlAttribute("TextVerticalPadding")]
	public int textVerticalPadding = 0;
	
	[XmlAttribute("TextVerticalAlign")]
	public TalriNoComponent.Align textVerticalAlign = TalriNoComponent.Align.Top;
	
	/// <summary>
	/// Whether the skin places text up or down; without it a label's text follows the label's alignment.
	/// </summary>
	[XmlIgnore]
	public bool textVerticalAlignSpecified;
	
	[XmlAttribute("TextHorizontalAlign")]
	public TalriNoComponent.Align textHorizontalAlign = TalriNoComponent.Align.Left;
	
	[XmlIgnore]
	public bool textHorizontalAlignSpecified;
	
	[XmlAttribute("TextColor")]
	public string textColorString = "1,1,1,1";
	
	[XmlAttribute("FontSize")]
	public int fontSize = 16;
	
	[XmlAttribute("Texture")]
	public string textureName;
	
	[XmlIgnore]
	public Color textColor
	{
		get
		{
			return CommonUtils.GetColorFromCSV(textColorString);
		}
	}
}

[XmlRoot("Skins")]
public class TalriNoSkinList
{
	[XmlElement("Skin")]
	public TalriNoSkin[] skins;
}

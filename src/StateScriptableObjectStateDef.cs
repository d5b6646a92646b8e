using System.Xml.Serialization;

/// <summary>
/// One state of a StateScriptableObjectDef: its ID, an optional state class, and an optional script.
/// </summary>
public class StateScriptableObjectStateDef
{
	[XmlAttribute("ID")]
	public string ID;
	
	[XmlAttribute("Template")]
	public string Template;
	
	[XmlElement("Script")]
	public telvaTro.XMLScript.Script Script;
}

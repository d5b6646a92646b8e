using System.Xml.Serialization;

namespace SyderRetro
{
	/// <summary>
	/// One chunk of a level: the chunks follow each other along x in the order the level lists them.
	/// </summary>
	public class ChunkDef
	{
		[XmlAttribute("ID")]
		public string ID;
		
		/// <summary>
		/// The chunk's length along x and its depth along z, in world units.
		/// </summary>
		[XmlAttribute("Width")]
		public float Width = 100;
		
		[XmlAttribute("Depth")]
		public float Depth = 60;
	}
}

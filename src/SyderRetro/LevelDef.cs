/*
 * Defines a level as XML attributes plus an array of chunk definitions, along with two small XML
 * types for chunk elements and power-up levels. LevelDef derives from StateScriptableObjectDef and
 * answers its GetDefOfSameType hook by asking SyderRetroDef.Self for a level def by name.
 */
#region libs

using System;
using System.Xml.Serialization;

#endregion

namespace SyderRetro
{
	public class LevelDef : StateScriptableObjectDef
	{
		#region XML Attribs

		[XmlAttribute("RestartState")]
		public string RestartState;

		[XmlAttribute("PrefabName")]
		public string PrefabName;

		[XmlAttribute("Survival")]
		public bool Survival;

		[XmlAttribute("Title")]
		public string Title;

		[XmlAttribute("Description")]
		public string Description;

		[XmlAttribute("Intro")]
		public string IntroFileName;

		[XmlAttribute("Time")]
		public float TimeLimit;

		[XmlAttribute("StartChunk")]
		public int startChunk ;

		[XmlAttribute("StartLifeQty")]
		public int StartLifeQty;
		[XmlAttribute("Music")]
		public string Music;


		/// <summary>
		/// Level will start with this exact ID.
		/// </summary>
		[XmlAttribute("FirstChunk")] 
		public string FirstChunk;

		[XmlArray("Chunks"), XmlArrayItem("ChunkDef")]
		public ChunkDef[] chunks;

		/// <summary>
		/// determinates into which leaderBoardDef publish records.
		/// </summary>
		[XmlAttribute("LeaderBoardTable")]
		public string LeaderBoardTable = "globalLeaderBoard";

		#endregion

		/// <summary>
		/// Resolves defName through the shared SyderRetroDef instance's level lookup rather than a
		/// general def search.
		/// </summary>
		protected override StateScriptableObjectDef GetDefOfSameType(string defName){
			return SyderRetroDef.Self.GetLevelDef (defName);
		}


	}
	public class ChunkElementDef{

		[XmlAttribute("Type")]
		public string elementType;

	}

	/// <summary>
	/// XmlType makes these serialize as PowerUpLevel elements, each pairing a numeric ID with a
	/// power-up def name.
	/// </summary>
	[XmlType("PowerUpLevel")]
	public class PowerUpLevelDef
	{
		[XmlAttribute("ID")]
		public int ID;

		[XmlAttribute("PowerUp")]
		public string PowerUpDefName;
	}
}

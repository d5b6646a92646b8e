/*
 * Maps the DefsToPreload element. Each category is a wrapper holding FileToPreload children, e.g.
 * <Bullets><FileToPreload>name</FileToPreload></Bullets>. BulletPools holds PoolDef children, each
 * giving a class name and an instance count.
 */
using UnityEngine;

namespace SyderRetro
{	
	using System.Xml.Serialization;
	[XmlType("DefsToPreload")]
	public class SyderRetroPreloadList {
		
		[XmlArray("Bullets")]
		[XmlArrayItem("FileToPreload")]
		public FileToPreload[] Bullets;
		
		[XmlArray("PowerUps")]
		[XmlArrayItem("FileToPreload")]
		public FileToPreload[] PowerUps;
		
		[XmlArray("Ships")]
		[XmlArrayItem("FileToPreload")]
		public FileToPreload[] Ships;
		
		[XmlArray("Waves")]
		[XmlArrayItem("FileToPreload")]
		public FileToPreload[] Waves;
		
		[XmlArray("Weapons")]
		[XmlArrayItem("FileToPreload")]
		public FileToPreload[] Weapons;
		
		
		[XmlArray("BulletPools")]
		[XmlArrayItem("PoolDef")]
		public PoolDef[] BulletPools;
		
	}
}

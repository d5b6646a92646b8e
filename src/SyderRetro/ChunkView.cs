using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// A chunk in the world: the band of x from its start to its start plus its width, centred on z 0.
	/// </summary>
	public class ChunkView
	{
		public ChunkDef Def;
		public Vector3 position;
		
		public ChunkView(ChunkDef def, Vector3 start)
		{
			Def = def;
			position = start;
		}
		
		public bool IsInside(Vector3 worldPosition)
		{
			return worldPosition.x >= position.x && worldPosition.x < position.x + Def.Width;
		}
	}
}

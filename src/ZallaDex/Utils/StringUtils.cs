using UnityEngine;

namespace ZallaDex.Utils
{	
	public class StringUtils
	{
		/// <summary>
		/// Parses "x,y,z"; empty input or a count other than three yields zero, but a bad number
		/// throws from float.Parse, which uses the current culture.
		/// </summary>
		public static Vector3 stringToVector3(string v)
		{
			if (v == null || v == string.Empty)
				return Vector3.zero;
				
			string[] coordinates = v.Split(',');
				
			if (coordinates.Length != 3)	
				return Vector3.zero;
				
			return new Vector3( float.Parse(coordinates[0]), float.Parse(coordinates[1]), float.Parse(coordinates[2]) );
		}
	}
}

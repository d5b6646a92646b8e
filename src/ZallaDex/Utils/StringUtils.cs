using telvaTro.XMLScript;
using UnityEngine;

namespace ZallaDex.Utils
{	
	public class StringUtils
	{
		/// <summary>
		/// Parses "x,y,z" written with dots, whatever the culture; empty input or a count other than
		/// three yields zero, but a bad number throws.
		/// </summary>
		public static Vector3 stringToVector3(string v)
		{
			if (v == null || v == string.Empty)
				return Vector3.zero;
				
			string[] coordinates = v.Split(',');
				
			if (coordinates.Length != 3)	
				return Vector3.zero;
				
			return new Vector3( ScriptUtils.float_Parse(coordinates[0]), ScriptUtils.float_Parse(coordinates[1]), ScriptUtils.float_Parse(coordinates[2]) );
		}
	}
}

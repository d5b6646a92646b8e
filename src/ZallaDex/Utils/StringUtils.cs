using System.Globalization;
using UnityEngine;

namespace ZallaDex.Utils
{	
	public class StringUtils
	{
		/// <summary>
		/// Parses "x,y,z" written with dots, whatever the culture; empty input or a count other than
		/// three yields zero, but a bad number throws from float.Parse.
		/// </summary>
		public static Vector3 stringToVector3(string v)
		{
			if (v == null || v == string.Empty)
				return Vector3.zero;
				
			string[] coordinates = v.Split(',');
				
			if (coordinates.Length != 3)	
				return Vector3.zero;
				
			return new Vector3( float.Parse(coordinates[0], CultureInfo.InvariantCulture), float.Parse(coordinates[1], CultureInfo.InvariantCulture), float.Parse(coordinates[2], CultureInfo.InvariantCulture) );
		}
	}
}

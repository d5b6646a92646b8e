using System.Globalization;

namespace telvaTro.XMLScript
{
	public static class ScriptUtils
	{
		/// <summary>
		/// Parses a float written with a dot, whatever the machine's culture.
		/// </summary>
		public static float float_Parse(string value)
		{
			return float.Parse(value.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
	}
}

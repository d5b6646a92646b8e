using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Parsing of the small formats found in definition attributes, and a render-queue helper.
/// </summary>
public static class CommonUtils
{
	private static Dictionary<string, string> GetKeyValue(string text, char[] separators)
	{
		Dictionary<string, string> result = new Dictionary<string, string>();
		if(string.IsNullOrEmpty(text))
		{
			return result;
		}
		foreach(string pair in text.Split(separators, System.StringSplitOptions.RemoveEmptyEntries))
		{
			int equals = pair.IndexOf('=');
			if(equals > 0)
			{
				result[pair.Substring(0, equals).Trim()] = pair.Substring(equals + 1).Trim();
			}
		}
		return result;
	}
	
	/// <summary>
	/// "key=value;key2=value2" (',' separates pairs too); empty for null or empty text.
	/// </summary>
	public static Dictionary<string, string> GetKeyValueFromCSV(string text)
	{
		return GetKeyValue(text, new char[] { ';', ',' });
	}
	
	/// <summary>
	/// "key=value&amp;key2=value2"; empty for null or empty text.
	/// </summary>
	public static Dictionary<string, string> GetKeyValueFromQueryString(string text)
	{
		return GetKeyValue(text, new char[] { '&' });
	}
	
	private static float[] GetFloatsFromCSV(string text)
	{
		string[] parts = text.Split(',');
		float[] values = new float[parts.Length];
		for(int i = 0; i < parts.Length; i++)
		{
			values[i] = float.Parse(parts[i].Trim(), NumberStyles.Float, CultureInfo.InvariantCulture);
		}
		return values;
	}
	
	/// <summary>
	/// "r,g,b" or "r,g,b,a", each from 0 to 1.
	/// </summary>
	public static Color GetColorFromCSV(string text)
	{
		float[] v = GetFloatsFromCSV(text);
		return new Color(v[0], v[1], v[2], v.Length > 3 ? v[3] : 1f);
	}
	
	/// <summary>
	/// "x,y,z".
	/// </summary>
	public static Vector3 GetVector3FromCSV(string text)
	{
		float[] v = GetFloatsFromCSV(text);
		return new Vector3(v[0], v[1], v[2]);
	}
	
	/// <summary>
	/// Sets the render queue of every renderer in the object and its children.
	/// </summary>
	public static void RecursiveGameObjectRenderQueue(GameObject gameObject, int queue)
	{
		foreach(Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
		{
			renderer.material.renderQueue = queue;
		}
	}
}

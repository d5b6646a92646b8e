/*
 * Stores every variable as a string: Get gives an empty string for an unknown name, and GetFloat
 * parses with the invariant culture, so Add reads, sums and writes back text.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// The variables that a logic's scripts set and test, and the events they have read.
/// </summary>
public class VariableManager
{
	private Dictionary<string, string> _values = new Dictionary<string, string>();
	
	public HashSet<object> readEvents = new HashSet<object>();
	
	public IEnumerable<KeyValuePair<string, string>> All
	{
		get
		{
			return _values;
		}
	}
	
	public string Get(string name)
	{
		string value;
		return _values.TryGetValue(name, out value) ? value : string.Empty;
	}
	
	public float GetFloat(string name)
	{
		float value;
		return float.TryParse(Get(name), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0;
	}
	
	public void Set(string name, string value)
	{
		_values[name] = value;
	}
	
	public void Add(string name, float amount)
	{
		// An unset or non-numeric variable counts as 0, so Add("x", 2.5f) on it stores "2.5".
		Set(name, (GetFloat(name) + amount).ToString(CultureInfo.InvariantCulture));
	}
}

using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads definitions from Resources text assets with the XmlSerializer.
/// </summary>
public class XMLLoader
{
	/// <summary>
	/// The object read from the text asset at that Resources path; null when there is no such asset.
	/// </summary>
	public T Load<T>(string resourcePath)
	{
		string text = LoadPlainText(resourcePath);
		return text == null ? default(T) : LoadFromString<T>(text);
	}
	
	public T LoadFromString<T>(string xml)
	{
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using(StringReader reader = new StringReader(xml))
		{
			return (T)serializer.Deserialize(reader);
		}
	}
	
	public string LoadPlainText(string resourcePath)
	{
		TextAsset asset = Resources.Load(resourcePath, typeof(TextAsset)) as TextAsset;
		return asset != null ? asset.text : null;
	}
}

/*
 * XML-read range and difficulty factor that produce a ship value clamped between Min and Max.
 */
namespace  SyderRetro{
	
	using UnityEngine;
	using System.Xml.Serialization;
	
	public class ShipAttribute
	{
		[XmlAttribute("Min")]			public float min;
		[XmlAttribute("Max")]			public float max;
		[XmlAttribute("DifficultyFactor")]		public float difficultyFactor;
		
		public ShipAttribute()
		{
		
		}
		
		/// <summary>
		/// The result is min times difficultyFactor, clamped to the range. With min 2, max 5 and
		/// factor 3 it gives 6, clamped to 5; with a factor of 0.5 it gives 1, raised to 2.
		/// </summary>
		public float GetCurrentValue()
		{
			float result = min;
			result *= difficultyFactor;
			result = Mathf.Clamp(result,min,max);
			return result;
		}

	}

}

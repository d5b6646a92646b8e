using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs the easings; ApplicationManager.Update ticks it every frame, outside the pause.
/// </summary>
public static class EasingManager
{
	private static List<Easing> _easings = new List<Easing>();
	
	/// <summary>
	/// The named curves for EasingType.CustomAnimationCurve; an unknown name is linear.
	/// </summary>
	private static Dictionary<string, System.Func<float, float>> _curves = new Dictionary<string, System.Func<float, float>>
	{
		// Fades in and back out: 0, 1 at half time, 0.
		{ "TargetAlphaEase", t => Mathf.Sin(t * Mathf.PI) }
	};
	
	internal static void addEasing(Easing easing)
	{
		_easings.Add(easing);
	}
	
	internal static float evaluateCurve(string curveName, float t)
	{
		System.Func<float, float> curve;
		return curveName != null && _curves.TryGetValue(curveName, out curve) ? curve(t) : t;
	}
	
	public static void removeEasing(Easing easing)
	{
		if(_easings.Remove(easing))
		{
			easing.removed();
		}
	}
	
	public static void removeEasingGroup(string group)
	{
		foreach(Easing easing in _easings.ToArray())
		{
			if(easing.group == group)
			{
				removeEasing(easing);
			}
		}
	}
	
	public static void removeAllEasings()
	{
		foreach(Easing easing in _easings.ToArray())
		{
			removeEasing(easing);
		}
	}
	
	public static void Update()
	{
		foreach(Easing easing in _easings.ToArray())
		{
			if(_easings.Contains(easing) && !easing.Tick(Time.deltaTime))
			{
				_easings.Remove(easing);
			}
		}
	}
}

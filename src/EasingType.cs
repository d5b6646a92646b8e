/// <summary>
/// The curve an Easing follows from its start value to its end value.
/// </summary>
public enum EasingType
{
	Linear,
	InOutCubic,
	InOutQuintic,
	OutInQuartic,
	CustomAnimationCurve
}

/// <summary>
/// How an Easing goes on once it reaches its end.
/// </summary>
public enum EasingLoopType
{
	Loop
}

/// <summary>
/// The builds the options tell apart.
/// </summary>
public enum SyderPlatform
{
	NotIdentified,
	WinOnLive
}

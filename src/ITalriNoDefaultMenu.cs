/// <summary>
/// A menu built on screen; Destroy removes it.
/// </summary>
public interface ITalriNoDefaultMenu
{
	void Destroy();
}

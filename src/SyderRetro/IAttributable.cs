namespace SyderRetro
{
	/// <summary>
	/// Marks what carries an attribute group.
	/// </summary>
	public interface IAttributable
	{
	}
}

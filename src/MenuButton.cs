/// <summary>
/// One entry of a TalriNoDefaultMenu: its text, what a click does and, for a row of choices, what Left and
/// Right do.
/// </summary>
public class MenuButton
{
	public string text;
	public string tag;
	public TalriNoComponent.TalriNoEvent onClick;
	public TalriNoComponent.TalriNoEvent onLeft;
	public TalriNoComponent.TalriNoEvent onRight;
	
	public static MenuButton create(string text, TalriNoComponent.TalriNoEvent onClick)
	{
		return create(text, onClick, null, null, null);
	}
	
	public static MenuButton create(string text, TalriNoComponent.TalriNoEvent onClick, string tag)
	{
		return create(text, onClick, null, null, tag);
	}
	
	public static MenuButton create(string text, TalriNoComponent.TalriNoEvent onClick, TalriNoComponent.TalriNoEvent onLeft, TalriNoComponent.TalriNoEvent onRight)
	{
		return create(text, onClick, onLeft, onRight, null);
	}
	
	private static MenuButton create(string text, TalriNoComponent.TalriNoEvent onClick, TalriNoComponent.TalriNoEvent onLeft, TalriNoComponent.TalriNoEvent onRight, string tag)
	{
		MenuButton button = new MenuButton();
		button.text = text;
		button.onClick = onClick;
		button.onLeft = onLeft;
		button.onRight = onRight;
		button.tag = tag;
		return button;
	}
}

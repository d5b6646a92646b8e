using UnityEngine;

/// <summary>
/// Makes the TalriNoButton it is put on selectable with the keyboard; firstSelected gives it the focus.
/// </summary>
public class SyderButtonNEWGUIScript : MonoBehaviour
{
	public bool firstSelected = false;
	
	void Start()
	{
		TalriNoButton button = GetComponent<TalriNoButton>();
		if(button != null)
		{
			telvaTro.Accessibiliy.AccessibilityManager.Self.Add(button, firstSelected, null, null);
		}
	}
}

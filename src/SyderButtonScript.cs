using UnityEngine;

/// <summary>
/// Marks a GUI3D text as a button and keeps what it stands for.
/// </summary>
public class SyderButtonScript : MonoBehaviour
{
	public bool firstSelected = false;
	public object Info;
}

using UnityEngine;

namespace SyderRetro
{
	public delegate void ISyderInputManagerEvent();
	
	public delegate void ISyderInputManagerEventScalar(float value);
	
	/// <summary>
	/// The player's controls, whatever the device.
	/// </summary>
	public interface ISyderInputManager
	{
		/// <summary>
		/// x is the vertical input, y the horizontal one.
		/// </summary>
		Vector3 MoveVector { get; }
		bool FireButtonPressed { get; }
		bool BombButtonPressed { get; }
		
		event ISyderInputManagerEvent OnChangeDirection;
		event ISyderInputManagerEvent OnChangeGraphicsStyle;
		event ISyderInputManagerEvent OnTap;
		event ISyderInputManagerEventScalar OnSwipe;
	}
}

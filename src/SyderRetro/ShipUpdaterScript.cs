using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// Updates an enemy ship's view every frame, unless the game is paused.
	/// </summary>
	public class ShipUpdaterScript : MonoBehaviour
	{
		public GenericViewShip shipView;
		
		void Update()
		{
			if(SyderRetroGame.current.paused || shipView == null)
			{
				return;
			}
			shipView.Update();
		}
	}
}

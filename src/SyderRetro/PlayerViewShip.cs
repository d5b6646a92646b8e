using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// The player's ship on screen. Turning and banking act on its parts, not on the root the mover moves.
	/// </summary>
	public class PlayerViewShip : GenericViewShip
	{
		/// <summary>
		/// The last player ship made; kept after it is destroyed.
		/// </summary>
		public static PlayerViewShip current;
		
		public static PlayerViewShip CreateFromLogic(PlayerLogicShip playerShipLogic)
		{
			PlayerViewShip view = new PlayerViewShip();
			current = view;
			view.collisionTag = "Player";
			view.logic = playerShipLogic;
			return view;
		}
		
		/// <summary>
		/// In a level, the ship starts where the level view puts the player.
		/// </summary>
		protected override void SetUpLogic()
		{
			base.SetUpLogic();
			if(LevelView.current != null && SyderRetroGame.current.logic.StateManager.Current is SyderRetroLogicState_Game)
			{
				myTransform.position = LevelView.current.startPosition;
			}
		}
		
		protected override GameObject GetPrefab(string shipPrefabName)
		{
			return ResourcesManager.Self.LoadViewPlayerShipPreafab(shipPrefabName);
		}
		
		/// <summary>
		/// The parts that turn: "shipPartsContainer", else the first child.
		/// </summary>
		protected Transform parts
		{
			get
			{
				if(_shipGameObject == null)
				{
					return null;
				}
				Transform found = _shipGameObject.transform.Find("shipPartsContainer");
				return found != null || _shipGameObject.transform.childCount == 0 ? found : _shipGameObject.transform.GetChild(0);
			}
		}
		
		public override void ChangeDirection(int dir)
		{
			base.ChangeDirection(dir);
			if(parts != null)
			{
				parts.localRotation = Quaternion.Euler(0, dir < 0 ? 180 : 0, -_verticalSpeed * 30);
			}
		}
		
		/// <summary>
		/// Banks the parts with the vertical move, from -1 to 1.
		/// </summary>
		public void SetVerticalSpeed(float speed)
		{
			_verticalSpeed = speed;
			ChangeDirection(_horizontalDirection);
		}
		
		public void SetHorizontalSpeed(float speed)
		{
			_horizontalSpeed = speed;
		}
	}
}

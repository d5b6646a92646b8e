using UnityEngine;
using telvaTro.Processes;

namespace SyderRetro
{
	/// <summary>
	/// The camera in play: GameCameraViewSelveza's following camera, run as a process, held still while an intro
	/// path moves the camera (cameraFading).
	/// </summary>
	public class GameCameraView : GameCameraViewSelveza, IProcess
	{
		public static bool cameraFading = false;
		public static ShipIntroPathScriptController spsc;
		
		public static new GameCameraView current;
		
		/// <summary>
		/// The view on the main camera, with the trigger child "Collider" it reports to, registered as the
		/// CAMERA service.
		/// </summary>
		public static new GameCameraView Create(PlayerViewShip targetPlayerShip)
		{
			GameCameraView view = new GameCameraView();
			view.targetPlayerShip = targetPlayerShip;
			view.SetCamera(Camera.main);
			ApplicationManager.Services.Remove(SERVICE_NAME);
			ApplicationManager.Services.Add(SERVICE_NAME, view);
			current = view;
			cameraFading = false;
			ApplicationManager.Run(view);
			return view;
		}
		
		/// <summary>
		/// Follows with the given camera, which reports to this view through its trigger child "Collider".
		/// </summary>
		public void SetCamera(Camera newCamera)
		{
			camera = newCamera;
			Transform colliderChild = camera.transform.FindChild("Collider");
			if(colliderChild == null)
			{
				colliderChild = new GameObject("Collider").transform;
				colliderChild.parent = camera.transform;
				colliderChild.localPosition = Vector3.zero;
				colliderChild.gameObject.AddComponent<BoxCollider>().isTrigger = true;
			}
			colliderChild.gameObject.AddComponent<ColliderScript>().collidable = this;
		}
		
		public bool ignorePause
		{
			get
			{
				return false;
			}
		}
		
		public override void Update()
		{
			if(cameraFading)
			{
				return;
			}
			base.Update();
		}
		
		public new void Destroy()
		{
			ApplicationManager.Stop(this);
			ApplicationManager.Services.Remove(this);
			if(current == this)
			{
				current = null;
			}
		}
	}
}

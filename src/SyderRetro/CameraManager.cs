using System.Collections.Generic;
using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// The graphics styles: one camera prefab each in Prefabs/Cameras, named after the style, with the image
	/// effects of that style. The chosen one is the main camera.
	/// </summary>
	public class CameraManager
	{
		public const string CAMERAS_FOLDER = "Prefabs/Cameras";
		
		private static CameraManager _self;
		
		/// <summary>
		/// What the camera saw last, for the level outro's background.
		/// </summary>
		public static RenderTexture screenShotTexture;
		
		protected List<GameObject> _styles = new List<GameObject>();
		protected int _selected = 0;
		protected GameObject _styleInstance;
		
		public CameraManager()
		{
			_self = this;
			foreach(Object style in Resources.LoadAll(CAMERAS_FOLDER, typeof(GameObject)))
			{
				_styles.Add((GameObject)style);
			}
			screenShotTexture = new RenderTexture(Screen.width, Screen.height, 24);
			Update();
		}
		
		public static CameraManager Self
		{
			get
			{
				return _self;
			}
		}
		
		public string selectedName
		{
			get
			{
				return _styles.Count > 0 ? _styles[_selected].name : string.Empty;
			}
		}
		
		public void ChooseNext()
		{
			if(_styles.Count == 0)
			{
				return;
			}
			_selected = (_selected + 1) % _styles.Count;
			_styleInstance = null;
			Update();
		}
		
		/// <summary>
		/// The chosen style's camera, with its image effects, takes the place of the main camera, again when
		/// the main camera is not the style's.
		/// </summary>
		public void Update()
		{
			Camera main = Camera.main;
			if(_styles.Count == 0 || main == null || main.gameObject == _styleInstance)
			{
				return;
			}
			_styleInstance = (GameObject)Object.Instantiate(_styles[_selected]);
			_styleInstance.name = _styles[_selected].name;
			_styleInstance.transform.position = main.transform.position;
			_styleInstance.transform.rotation = main.transform.rotation;
			Camera styleCamera = _styleInstance.GetComponent<Camera>();
			styleCamera.fieldOfView = main.fieldOfView;
			main.gameObject.active = false;
			Object.Destroy(main.gameObject);
			if(GameCameraView.current != null)
			{
				GameCameraView.current.SetCamera(styleCamera);
			}
		}
	}
}

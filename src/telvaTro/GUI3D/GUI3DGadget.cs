using UnityEngine;

namespace telvaTro.GUI3D
{
	/// <summary>
	/// How GUI3D sizes scale with the screen.
	/// </summary>
	public class Screen3D
	{
		public Vector3 scaleFactor = Vector3.one;
		public float scale9BorderFactor = 0.01f;
	}
	
	/// <summary>
	/// A piece of the world-space GUI: a GameObject on the GUI layer, seen by the layer's orthographic camera on
	/// which one unit is one screen pixel. 2D positions are screen pixels from the top left corner; 2D sizes
	/// are given at a third of their pixel size.
	/// </summary>
	public class GUI3DGadget
	{
		public static string CURRENT_GUI_LAYER_NAME = "GUI3DLayer";
		
		/// <summary>
		/// Logging for the gadgets, where the name Debug would otherwise mean the telvaTro.Debug namespace.
		/// </summary>
		protected static class Debug
		{
			public static void Log(object message)
			{
				UnityEngine.Debug.Log(message);
			}
			
			public static void LogError(object message)
			{
				UnityEngine.Debug.LogError(message);
			}
		}
		
		private static GameObject _guiLayer;
		private static Screen3D _screen3D;
		
		protected GameObject _gameObject;
		protected GUI3DGadget _parent;
		
		public GUI3DGadget()
		{
			CreateMyGameObject();
		}
		
		protected virtual void CreateMyGameObject()
		{
			_gameObject = new GameObject(GetType().Name);
			_gameObject.layer = LayerMask.NameToLayer("GUI");
		}
		
		public static GameObject CURRENT_GUI_LAYER
		{
			get
			{
				InitGUILayerIfNotExists();
				return _guiLayer;
			}
		}
		
		public static Screen3D SCREEN3D
		{
			get
			{
				InitializeScreen3D();
				return _screen3D;
			}
		}
		
		public static void InitializeScreen3D()
		{
			if(_screen3D == null)
			{
				_screen3D = new Screen3D();
			}
		}
		
		/// <summary>
		/// Makes the GUI layer and its camera, far from the world, when they do not exist.
		/// </summary>
		public static void InitGUILayerIfNotExists()
		{
			if(_guiLayer != null)
			{
				return;
			}
			_guiLayer = GameObject.Find(CURRENT_GUI_LAYER_NAME);
			if(_guiLayer != null)
			{
				return;
			}
			_guiLayer = new GameObject(CURRENT_GUI_LAYER_NAME);
			_guiLayer.transform.position = new Vector3(0, -20000, 0);
			GameObject cameraObject = new GameObject("GUI3DCamera");
			cameraObject.transform.parent = _guiLayer.transform;
			cameraObject.transform.localPosition = new Vector3(0, 0, -1000);
			Camera camera = cameraObject.AddComponent<Camera>();
			camera.orthographic = true;
			camera.orthographicSize = Screen.height / 2f;
			camera.cullingMask = 1 << LayerMask.NameToLayer("GUI");
			camera.depth = 50;
		}
		
		public GameObject GameObject
		{
			get
			{
				return _gameObject;
			}
		}
		
		public GUI3DGadget Parent
		{
			get
			{
				return _parent;
			}
			set
			{
				_parent = value;
				_gameObject.transform.parent = value != null ? value.GameObject.transform : null;
			}
		}
		
		public Vector3 Position
		{
			get
			{
				return _gameObject.transform.localPosition;
			}
			set
			{
				_gameObject.transform.localPosition = value;
			}
		}
		
		public Quaternion Rotation
		{
			get
			{
				return _gameObject.transform.localRotation;
			}
			set
			{
				_gameObject.transform.localRotation = value;
			}
		}
		
		public virtual Vector3 Scale
		{
			get
			{
				return _gameObject.transform.localScale;
			}
			set
			{
				_gameObject.transform.localScale = value;
			}
		}
		
		/// <summary>
		/// Puts the gadget at a screen point, in pixels from the top left corner.
		/// </summary>
		public void Set2DPosition(Vector2 position)
		{
			Vector3 local = _gameObject.transform.localPosition;
			_gameObject.transform.localPosition = new Vector3(position.x - Screen.width / 2f, Screen.height / 2f - position.y, local.z);
		}
		
		/// <summary>
		/// Sizes the gadget; the size is a third of the pixel size.
		/// </summary>
		public void Set2DScale(Vector2 size)
		{
			Scale = new Vector3(size.x * 3, size.y * 3, 1);
		}
		
		/// <summary>
		/// The top left corner in pixels, the size at a third of the pixel size.
		/// </summary>
		public virtual void Set2DRect(Rect rect)
		{
			Set2DScale(new Vector2(rect.width, rect.height));
			Set2DPosition(new Vector2(rect.x + rect.width * 1.5f, rect.y + rect.height * 1.5f));
		}
		
		public virtual void Destroy()
		{
			if(_gameObject != null)
			{
				Object.Destroy(_gameObject);
			}
		}
		
		public static void Destroy(Object o)
		{
			Object.Destroy(o);
		}
		
		public static Object Instantiate(Object o)
		{
			return Object.Instantiate(o);
		}
		
		protected static GameObject CreateQuad(string name, Texture2D texture, GUI3DGadget gadget, GUI3DGadget parent, Vector3 position, Vector3 rotation, Vector3 scale)
		{
			GameObject quad = gadget.GameObject;
			quad.name = name;
			quad.AddComponent<MeshFilter>();
			quad.AddComponent<MeshRenderer>().material.mainTexture = texture;
			gadget.Parent = parent;
			if(parent == null)
			{
				quad.transform.parent = CURRENT_GUI_LAYER.transform;
			}
			gadget.Position = position;
			gadget.Rotation = Quaternion.Euler(rotation);
			gadget.Scale = scale;
			return quad;
		}
		
		public static GUI3DScale9 CreateScale9(string name, Texture2D texture, Rect border, float borderScale, Vector3 position, Vector3 rotation, Vector3 scale, GUI3DGadget parent)
		{
			GUI3DScale9 gadget = new GUI3DScale9(border, borderScale);
			CreateQuad(name, texture, gadget, parent, position, rotation, scale).AddComponent<BoxCollider>();
			return gadget;
		}
		
		public static GUI3DScale9GL CreateScale9GL(string name, Texture2D texture, Rect border, float borderScale, Vector3 position, Vector3 rotation, Vector3 scale, GUI3DGadget parent)
		{
			GUI3DScale9GL gadget = new GUI3DScale9GL(border, borderScale);
			CreateQuad(name, texture, gadget, parent, position, rotation, scale);
			return gadget;
		}
		
		public static GUI3DImage CreateImage(string name, Texture2D texture, Vector3 position, Vector3 rotation, Vector3 scale, GUI3DGadget parent)
		{
			GUI3DImage gadget = new GUI3DImage();
			CreateQuad(name, texture, gadget, parent, position, rotation, scale);
			return gadget;
		}
	}
}

/*
 * A single on-screen hint is shared through current, which creates and initializes it on first
 * use. SetSelected stores the hovered object, sets the text, stretches the background to the text
 * width and restarts the fade. Callers then invoke FadeIn every frame; it raises the background
 * alpha and hides the hint once the mouse moves more than 10 pixels after the hint passed half
 * opacity. PlaceOnMouse moves the instance to the mouse position, one unit in front of the main
 * camera.
 */
using UnityEngine;
using System;
using SyderRetro;

namespace telvaTro.GUI3D
{
	public class GUI3DHint:GUI3DGadget
	{
		public static GUI3DHint _instance;

		public static GUI3DHint current
		{
			get
			{
				if(_instance==null)
				{
					_instance = new GUI3DHint();
					_instance.Initialize();
				}
				
				return _instance;
			}
		}

		protected GUI3DScale9 _backGround;
		protected GUI3DTextPrefab _text;
		protected object _selected;
		protected bool disabled;
		protected Vector3 mousePos;
		/// <summary>
		/// Alpha starts at 0; FadeIn raises it and SetSelected resets it.
		/// </summary>
		protected Color fadeColor = new Color(1,1,1,0);

		public object selected
		{
			get
			{
				return _selected;
			}
		}

		 public virtual void Initialize()
		 {

			GUI3DGadget.InitGUILayerIfNotExists();

		 	GameObject.name = "HintContainer";

			_backGround = GUI3DGadget.CreateScale9("Hint",
							ResourcesManager.Self.LoadGUITexture("hintBg"),
							new Rect(30,30,196,196),
				   			0.06f,
							new Vector3(0,0,0),
							Vector3.zero,
							Vector3.one/1000,
							this);

			_backGround.GameObject.transform.localPosition=Vector3.zero;
			// Removes any BoxCollider on the background, so the hint itself has none.
			GUI3DGadget.Destroy(_backGround.GameObject.GetComponent<BoxCollider>());

			_text = GUI3DTextPrefab.CreateTextPrefab("TextFieldText",
						"DefaultBlackText",
						new Vector3(0.04f,-0.6f,0),
						Vector3.zero,
						new Vector3(1,1,0)/50000,
						this,
						"TextField");
			// Replaces the position passed to CreateTextPrefab.
			_text.GameObject.transform.localPosition = new Vector3(0.00015f,-0.00015f,0);


			GameObject.transform.parent = GameObject.Find(CURRENT_GUI_LAYER_NAME).transform;

			_gameObject.transform.localScale = Vector3.one;
			_gameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);

			// Queues 5000 and 5001 draw the text over its background.
			_backGround.GameObject.renderer.material.renderQueue = 5000;
			_text.GameObject.renderer.material.renderQueue = 5001; 

			RefreshContent();
		}


		public void RefreshContent()
		{
			// Default background size used before any text has been measured.
			_backGround.Scale = new Vector3(0.0007f,0.00015f,0.0006f);
		}

		public void PlaceOnMouse()
		{
			Vector3 vec = Camera.main.ScreenToWorldPoint( new Vector3(Input.mousePosition.x,Input.mousePosition.y,1));
			// Uses the static instance rather than this, so it works only after current has been
			// read.
			_instance.GameObject.transform.position = vec;
		}

		public void SetSelected(object selected_, string txt)
		{
			// Null or whitespace-only text is ignored, which leaves the previous hint and its fade
			// state in place.
			if(txt==null)
				return;
			
			if(txt.Trim()==String.Empty)
				return;

			if(_text.GameObject==null)
				return;

			try
			{
				_selected = selected_;
				_text.text = txt;
				GUI3DGadget.Destroy(_text.GameObject.GetComponent<BoxCollider>());
				// A freshly added collider sizes itself to the text bounds; only its width is kept
				// before the collider is destroyed again.
				float bcSizeX = _text.GameObject.AddComponent<BoxCollider>().size.x;
				GUI3DGadget.Destroy(_text.GameObject.GetComponent<BoxCollider>());
				// Width grows linearly with the measured text width; for example, bcSizeX 12 gives
				// 0.0001 + 12/120000 = 0.0002.
				_backGround.Scale = new Vector3(0.0001f + bcSizeX/120000,0.00015f,0.0006f);

				// The fade restarts from transparent, and hiding is re-armed for the new text.
				fadeColor = new Color(1,1,1,0);
				_text.textMesh.renderer.enabled = true;
				disabled = false;

			}
			catch(Exception e)
			{
				Debug.LogError(e);
			}
		} 

		public void FadeIn()
		{
			if(!disabled)
			{
				// Alpha rises by the elapsed seconds and is capped at 1, so full opacity arrives
				// after about one second.
				fadeColor.a += Time.deltaTime;
				if(fadeColor.a > 1)
					fadeColor.a = 1;

				_backGround.GameObject.renderer.material.SetColor("_Color", fadeColor);
			}

			// Below half opacity the mouse position is sampled on each call, so movement is
			// measured from where the mouse was when the hint passed 0.5. Once disabled, alpha
			// stays above 0.5, so later calls keep hiding the hint whenever the mouse is still far
			// away.
			if(fadeColor.a > 0.5f)
			{
				if((mousePos - Input.mousePosition).magnitude > 10)
				{
					FadeOut();
					disabled = true;
				}
			}
			else
			{
				mousePos = Input.mousePosition;
			}
		}

		public void FadeOut()
		{
			// Hides the hint by setting the background alpha to zero and switching off the text
			// renderer; SetSelected turns the text back on.
			_backGround.GameObject.renderer.material.SetColor("_Color", new Color(1,1,1,0));
			_text.textMesh.renderer.enabled = false;
		}




	}

}

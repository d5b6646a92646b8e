/*
 * Text box whose background grows from zero toward its target size while the text types in. The
 * constructor only stores the rect and the message. Initialize must run before Update, SetText or
 * ForceScale, since it creates the background and the text. Each Update lerps _currentSize toward
 * a third of the rect's width and height, and destroys the box once its background is gone.
 */
using telvaTro.GUI3D;
using UnityEngine;

namespace SyderRetro
{
	public class GUI3DTextBox:GUI3DGadget
	{
		/// <summary>
		/// Divides the font scale applied in Initialize, so it must be set before Initialize runs:
		/// a value of 2 halves the text.
		/// </summary>
		public float textSize = 1f;
		protected Rect _rect;
		protected string _textString;
		protected GUI3DScale9 _backGround;
		protected GUI3DTextPrefab _text;
		protected Vector2 _currentSize;
		protected float _boxResizeTime;

		public  GUI3DTextBox(Rect rect, string msg)
		{
			_rect = rect;
			_textString = msg;
		}

		public void Initialize()
		{
			telvaTro.GUI3D.GUI3DGadget.InitGUILayerIfNotExists();

			_backGround = CreateScale9("Box_Background",
					ResourcesManager.Self.LoadGUITexture("emptybar"),
							new Rect(10,10,44,44),
				   			0.01f * telvaTro.GUI3D.GUI3DGadget.SCREEN3D.scaleFactor.magnitude,
							new Vector3(0,0,0),
							Vector3.zero,
							Vector3.one,
							this);

			_text = GUI3DTextPrefab.CreateTextPrefab("Box_Text",
						"DefaultTextTopLeft",
						Vector3.zero,
						Vector3.zero,
						Vector3.one,
						this,
						_textString);
			_text.Set2DPosition(new Vector2(_rect.x + 10, _rect.y + 10));
			// This scale is later replaced in Initialize by GetFontSize(11) / textSize.
			_text.GameObject.transform.localScale = Vector3.one / (32 * 22 / Camera.main.fov);
			// Ten queue slots above the background, so the text draws over it.
			_text.textMesh.renderer.material.renderQueue = _backGround.GameObject.renderer.material.renderQueue + 10; 

			_text.Initialize();
			_text.GameObject.AddComponent<TextTypingFxScript>();

			GameObject.transform.parent = telvaTro.GUI3D.GUI3DGadget.CURRENT_GUI_LAYER.transform;
			GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			// _currentSize is still zero at this point, so the background starts collapsed.
			_backGround.Set2DScale(_currentSize);
			_backGround.Set2DPosition(new Vector2(_rect.x,_rect.y));
			_backGround.Scale = _backGround.Scale;
			_text.GameObject.transform.localPosition=Vector3.zero;
			_text.GameObject.transform.localScale = GUI3DCommonFactory.GetFontSize(11) / textSize;

			// Final text position, 10 pixels right of and 8 below the rect corner, replacing the
			// earlier offset of 10.
			_text.Set2DPosition(new Vector2(_rect.x + 10, _rect.y + 8));

		}

		public void ForceScale(float val)
		{
			 // Replaces the font scale with a uniform value and ignores textSize.
			 _text.GameObject.transform.localScale = Vector3.one * val;
		}

		public void Update()
		{
			// The whole box is removed if the background is missing or its GameObject has been
			// destroyed.
			if(_backGround==null)
			{
				Destroy();
				return;
			}

			if(_backGround.GameObject==null)
			{
				Destroy();
				return;
			}

 			// The lerp factor is the elapsed time in seconds, so growth starts slowly and reaches
 			// rect size / 3 after about one second. A 300x90 rect ends at 100x30.
 			_currentSize = Vector2.Lerp(_currentSize, new Vector2(_rect.width,_rect.height)/3, _boxResizeTime);
			_backGround.GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			_backGround.Set2DScale(_currentSize);
			_backGround.Scale= _backGround.Scale;

			_boxResizeTime+=Time.deltaTime;
		}

		public override void Destroy()
		{
			if(_backGround!=null)
			{
				_backGround.Destroy();
			}

			if(_text!=null)
			{
				_text.Destroy();
			}

			base.Destroy();
		}

		public void SetText(string text)
		{
			_text.text = text;
		}


	}
}

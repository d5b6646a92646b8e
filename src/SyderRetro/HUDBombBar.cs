/*
 * Draws the player's bomb charge as a bar and the number of bombs as a count beside a star icon,
 * all placed from the left HUD container's size. The first Update binds to the ship's "BombCharge"
 * and "BombNumber" attributes and subscribes to their changes. From then on the charge handler
 * sets a target width, and each Update eases the foreground toward it. The count handler writes
 * the count text. Destroy unsubscribes both handlers and removes the text and icon, which are
 * parented to the GUI layer rather than to this gadget.
 */
using UnityEngine;
using System.Collections.Generic;

using telvaTro.GUI3D;
using telvaTro.Geometry3D;
using telvaTro.Shaders;

namespace SyderRetro
{
	public class HUDBombBar : GUI3DGadget
	{
		public HUDBombBar()
		{
			InitGUILayerIfNotExists();
			_backGround = CreateScale9("HPBar_Background",ResourcesManager.Self.LoadGUITexture("emptybar"),new Rect(10,10,44,44),0.008f * SCREEN3D.scaleFactor.magnitude,new Vector3(0,0,0),Vector3.zero,Vector3.one,this);
			_foreGround = CreateScale9("HPBar_ForeGround",ResourcesManager.Self.LoadGUITexture("shieldbar"),new Rect(10,10,44,44),0.008f * SCREEN3D.scaleFactor.magnitude,new Vector3(0,0,0),Vector3.zero,Vector3.one,this);
			// Two steps above the background's render queue, so the fill is drawn over the empty
			// bar.
			_foreGround.GameObject.renderer.material.renderQueue = _backGround.GameObject.renderer.material.renderQueue+2;
			
			this.GameObject.transform.parent = GUI3DGadget.CURRENT_GUI_LAYER.transform;
			GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			// CALCULATE POSITION AND SCALE
			float nWidth = InGameHUD_Container_Left.WIDTH/3.5f;
			float nHeight = InGameHUD_Container_Left.HEIGHT-13;
			// Half the container width plus a fifth-and-a-half, placing the bar right of the hull
			// bar.
			float posX = InGameHUD_Container_Left.WIDTH/2+InGameHUD_Container_Left.WIDTH/5.5f;
			
			this.Set2DScale(new Vector2(nWidth,nHeight)/3); 
			this.Set2DPosition(new Vector2(posX,10));
			
			_backGround.Scale = _backGround.Scale; // Solo per ricalcolare la posizione dell'immagine
			_foreGround.Scale = _foreGround.Scale;
			
			// The count sits 12 units left of the bar's x, at half the container height plus 4,
			// with size 12, and its border is removed.
			_nBombText = GUI3DCommonFactory.TextCenter(posX - 12,InGameHUD_Container_Left.HEIGHT/2 + 4,12,string.Empty);
			_nBombText.DeleteBorder();
			
			_icon = CreateImage("starIcon",ResourcesManager.Self.LoadGUITexture("stellina"),Vector3.zero,Vector3.zero,Vector3.one,null);
			_icon.GameObject.transform.parent = GUI3DGadget.CURRENT_GUI_LAYER.transform;
			_icon.GameObject.transform.localRotation = Quaternion.Euler(0,0,0);
			// The icon is a square whose side is half the container height, shifted left of the
			// bar by a ninth of the container width.
			_icon.Set2DRect(new Rect(posX - InGameHUD_Container_Left.WIDTH/3/3,InGameHUD_Container_Left.HEIGHT/2 + 2,InGameHUD_Container_Left.HEIGHT/2,InGameHUD_Container_Left.HEIGHT/2));
		}
		
		#region Internal data
		protected GUI3DScale9 _backGround;
		protected GUI3DScale9 _foreGround;
		
		/// <summary>
		/// The bar starts at 0.035 of full width and eases toward that until the first charge event
		/// sets a real target.
		/// </summary>
		protected Vector3 _targetSize = new Vector3(0.035f,1,1);
		
		protected AttributeLogic _playerBomb;
		protected float _playerBombMax;
		protected AttributeLogic _playerBombNumber;
		
		protected List<GUI3DImage> _bombIcons = new List<GUI3DImage>();
		protected GUI3DTextPrefab _nBombText;
		protected GUI3DImage _icon;
		#endregion 
		
		#region Life and death
		public void Update()
		{
			InitPlayerBombPointers();
			// Each frame closes 5·deltaTime of the remaining gap; at 60 fps that is about 8% per
			// frame, giving a smooth slide rather than a jump.
			_foreGround.Scale = Vector3.Lerp(_foreGround.Scale,_targetSize,5 * Time.deltaTime);
		}
		
		public override void Destroy ()
		{
			if( _playerBomb != null)
			{
				_playerBomb.OnValueChange = _playerBomb.OnValueChange - new AttributeLogic.AttributeEvent(hBombValueChanged);
			}
			
			if( _playerBombNumber != null)
			{
				_playerBombNumber.OnValueChange = _playerBombNumber.OnValueChange - new AttributeLogic.AttributeEvent(hBombNumberChanged);
			}
			
			if( _nBombText != null)
				_nBombText.Destroy();
			
			if( _icon != null)
				_icon.Destroy();
			
			DestroyBombIcons();
			
			base.Destroy ();
		}
		
		/// <summary>
		/// Runs its body only once, because _playerBomb stays set afterwards.
		/// SyderRetroGame.current.logic.player.ship must exist by the first Update.
		/// </summary>
		protected void InitPlayerBombPointers()
		{
			if( _playerBomb == null)
			{
				PlayerLogicShip ship = SyderRetroGame.current.logic.player.ship;
				_playerBomb = ship.attributes.GetAttribute("BombCharge");
				_playerBombMax = _playerBomb.def.maxFloatValue;
				_playerBomb.OnValueChange = _playerBomb.OnValueChange + new AttributeLogic.AttributeEvent(hBombValueChanged);
				
				_playerBombNumber = ship.attributes.GetAttribute("BombNumber");
				_playerBombNumber.OnValueChange = _playerBombNumber.OnValueChange + new AttributeLogic.AttributeEvent(hBombNumberChanged);
				
				// Called once with the current value so the count appears at once instead of
				// waiting for the first change.
				hBombNumberChanged(_playerBombNumber.floatValue,_playerBombNumber.floatValue);
			}
		}
		
		public void hBombValueChanged(float oldValue, float currentValue)
		{
			if( _playerBomb != null)
			{
				// Uses the attribute's current floatValue rather than the argument; for example,
				// 30 of a maximum of 120 gives a width of 0.25.
				float percentual = _playerBomb.floatValue / _playerBombMax;
				_targetSize = new Vector3(percentual,1,1);
				
				// When the charge reaches the definition's minimum, the width snaps to 0 at once
				// instead of easing down.
				if( currentValue == _playerBomb.def.minFloatValue)
				{
					_targetSize = new Vector3(0,1,1);
					_foreGround.Scale = _targetSize;
				}
			}
		}
		
		public void hBombNumberChanged(float oldValue, float currentValue)
		{
			// The cast truncates toward zero, so 2.9 shows as 2.
			int nBombs = (int)_playerBombNumber.floatValue;
			
			// If the text mesh is gone, the whole bar is destroyed instead, which also removes
			// both subscriptions.
			if(this._nBombText.textMesh != null)
			{
				this._nBombText.text = string.Empty + nBombs;
			}
			else
			{
				this.Destroy();
			}
		}
		
		protected void DestroyBombIcons()
		{
		}
		#endregion 
	}
}

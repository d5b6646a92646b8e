/*
 * Draws the player's hull as an easing bar plus a life count beside a star icon, placed from the
 * left HUD container's size. The constructor subscribes to "LifeNumber" at once, so the player
 * ship must exist when the bar is built. The "Health" binding waits for the first Update. Each
 * Update then eases the fill toward health over its parsed maximum. Destroy removes both
 * subscriptions and the separately parented text and icon.
 */
using UnityEngine;
using System.Collections.Generic;

using telvaTro.GUI3D;
using telvaTro.Geometry3D;
using telvaTro.Shaders;

namespace SyderRetro
{
	public class HUDHpBar : GUI3DGadget
	{
		public HUDHpBar()
		{
			InitGUILayerIfNotExists();
			_backGround = CreateScale9("HPBar_Background",ResourcesManager.Self.LoadGUITexture("emptybar"),new Rect(10,10,44,44),0.008f * SCREEN3D.scaleFactor.magnitude,new Vector3(0,0,0),Vector3.zero,Vector3.one,this);
			_foreGround = CreateScale9("HPBar_ForeGround",ResourcesManager.Self.LoadGUITexture("hullbar"),new Rect(10,10,44,44),0.008f * SCREEN3D.scaleFactor.magnitude,new Vector3(0,0,0),Vector3.zero,Vector3.one,this);
			// Draws the fill two render-queue steps above the background.
			_foreGround.GameObject.renderer.material.renderQueue = _backGround.GameObject.renderer.material.renderQueue+2;
			
			this.GameObject.transform.parent = GUI3DGadget.CURRENT_GUI_LAYER.transform;
			GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			// CALCULATE POSITION AND SCALE
			float nWidth = InGameHUD_Container_Left.WIDTH/3.5f;
			float nHeight = InGameHUD_Container_Left.HEIGHT-13;
			// This x and the sizes above are the same as HUDEnemyHpBar's, so the two bars share
			// position and size.
			float posX = InGameHUD_Container_Left.WIDTH/4.5f;
			
			this.Set2DScale(new Vector2(nWidth,nHeight)/3); 
			this.Set2DPosition(new Vector2(posX,10));
			
			_backGround.Scale = _backGround.Scale; // Solo per ricalcolare la posizione dell'immagine
			_foreGround.Scale = _foreGround.Scale;
			
			// The life count sits 12 units left of the bar's x at half the container height plus
			// 4, with size 12 and no border.
			_nLifeText = GUI3DCommonFactory.TextCenter(posX - 12,InGameHUD_Container_Left.HEIGHT/2 + 4,12,string.Empty);
			_nLifeText.DeleteBorder();
			
			_playerLifeNumber = SyderRetroGame.current.logic.player.ship.attributes.GetAttribute("LifeNumber");
			_playerLifeNumber.OnValueChange = _playerLifeNumber.OnValueChange + new AttributeLogic.AttributeEvent(hLifeValueChanged);
			// Called with the current value so the count shows immediately.
			hLifeValueChanged(_playerLifeNumber.floatValue,_playerLifeNumber.floatValue);
			
			_icon = CreateImage("starIcon",ResourcesManager.Self.LoadGUITexture("stellina"),Vector3.zero,Vector3.zero,Vector3.one,null);
			_icon.GameObject.transform.parent = GUI3DGadget.CURRENT_GUI_LAYER.transform;
			_icon.GameObject.transform.localRotation = Quaternion.Euler(0,0,0);
			_icon.Set2DRect(new Rect(posX - InGameHUD_Container_Left.WIDTH/3/3,InGameHUD_Container_Left.HEIGHT/2 + 2,InGameHUD_Container_Left.HEIGHT/2,InGameHUD_Container_Left.HEIGHT/2));
		}
		
		#region Internal data
		protected GUI3DScale9 _backGround;
		protected GUI3DScale9 _foreGround;
		
		protected AttributeLogic _playerHealth;
		protected float _playerHealthMax;
		/// <summary>
		/// The bar starts full and stays full until health is bound and changes.
		/// </summary>
		protected Vector3 _targetSize = Vector3.one;
		
		protected AttributeLogic _playerLifeNumber;
		
		protected List<GUI3DImage> _lifeIcons = new List<GUI3DImage>();
		protected GUI3DTextPrefab _nLifeText;
		protected GUI3DImage _icon;
		#endregion 
		
		#region Life and death
		public void Update()
		{
			InitPlayerHealthPointers();
			// Each frame closes 5·deltaTime of the gap between the current and target width.
			_foreGround.Scale = Vector3.Lerp(_foreGround.Scale,_targetSize,5 * Time.deltaTime);
		}
		
		public override void Destroy ()
		{
			if( _playerHealth != null)
			{
				_playerHealth.OnValueChange = _playerHealth.OnValueChange - new AttributeLogic.AttributeEvent(hHealthValueChanged);
			}
			// No null check here, since the constructor always assigns _playerLifeNumber before
			// returning.
			_playerLifeNumber.OnValueChange = _playerLifeNumber.OnValueChange - new AttributeLogic.AttributeEvent(hLifeValueChanged);
			DestroyLifeIcons();
			
			if( _nLifeText != null)
				_nLifeText.Destroy();
			
			if( _icon != null)
				_icon.Destroy();
			
			
			base.Destroy ();
		}
		
		/// <summary>
		/// Runs its body once, on the first Update, because _playerHealth stays set afterwards.
		/// </summary>
		protected void InitPlayerHealthPointers()
		{
			if( _playerHealth == null)
			{
				PlayerLogicShip ship = SyderRetroGame.current.logic.player.ship;
				_playerHealth = ship.attributes.GetAttribute("Health");
				// The maximum is parsed from the definition's value string, so that string must
				// hold a plain number, written with a dot, or Parse throws.
				_playerHealthMax = telvaTro.XMLScript.ScriptUtils.float_Parse(_playerHealth.def.valueString);
				_playerHealth.OnValueChange = _playerHealth.OnValueChange + new AttributeLogic.AttributeEvent(hHealthValueChanged);
			}
		}
		
		public void hHealthValueChanged(float oldValue, float currentValue)
		{
			if( _playerHealth != null)
			{
				// For example, 75 health over a parsed 100 gives width 0.75. With no clamp, health
				// above the parsed value makes the bar wider than full.
				float percentual = _playerHealth.floatValue / _playerHealthMax;
				_targetSize = new Vector3(percentual,1,1);
			}
		}
		
		public void hLifeValueChanged(float oldValue, float currentValue)
		{
			// The cast truncates, so 2.9 lives shows as 2.
			int playerLifes = (int)_playerLifeNumber.floatValue;
			
			// If the text mesh is gone, the whole bar tears itself down instead, which also
			// removes both subscriptions.
			if(this._nLifeText.textMesh != null)
			{
				this._nLifeText.text = string.Empty + playerLifes;
			}
			else
			{
				this.Destroy();
			}
		}
		
		protected void DestroyLifeIcons()
		{
		}
		#endregion 
	}
}

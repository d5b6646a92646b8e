/*
 * Flashes a full-screen additive tint when the player's health changes: red on a loss and bluish
 * on a gain. The flash strength follows the size of the change. The first Update subscribes to the
 * ship's "Health" attribute. Every Update applies the current colour and then lowers its alpha by
 * one unit per second, so each flash fades out within a second at most. Destroy removes the
 * subscription.
 */
using System;
using UnityEngine;

using telvaTro.GUI3D;
using telvaTro.Geometry3D;
using telvaTro.Shaders;

namespace SyderRetro
{
	public class HUDHitMask : GUI3DGadget
	{
		public HUDHitMask()
		{
			InitGUILayerIfNotExists();
			_backGround = CreateScale9("HitMaskS9",ResourcesManager.Self.LoadHUDTexture("screen_hitmask"),new Rect(510,510,2,2) ,0.1f * SCREEN3D.scaleFactor.magnitude,new Vector3(0,0,0),Vector3.zero,Vector3.one,this);
			
			this.GameObject.transform.parent = GUI3DGadget.CURRENT_GUI_LAYER.transform;
			GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			// CALCULATE POSITION AND SCALE
			
			this.Set2DScale(new Vector2(Screen.width,Screen.height)/3); 
			this.Set2DPosition(new Vector2(0,0));
			
			// The additive shader makes the mask brighten what lies beneath it, driven by
			// _TintColor. Alpha starts at 0, so nothing shows until a hit.
			_backGround.GameObject.renderer.material.shader = Shader.Find("Particles/Additive");
			_colorHit = new Color(0.5f,0,0,0);
			_backGround.GameObject.renderer.material.SetColor("_TintColor",_colorHit);
			
			
			_backGround.Scale = _backGround.Scale; // Solo per ricalcolare la posizione dell'immagine
			
			// Removes the quad's collider, so the full-screen mask has nothing for raycasts to
			// hit.
			Collider collider = _backGround.GameObject.GetComponent<Collider>();
			if( collider != null)
			{
				UnityEngine.Object.Destroy(collider);
			}
			
			// Both objects go to layer 0, Unity's Default layer.
			GameObject.layer = 0;
			_backGround.GameObject.layer = 0;
		}
		
		#region Internal data
		protected GUI3DScale9 _backGround;
		protected AttributeLogic _playerHealth;
		protected Color _colorHit;
		#endregion 
		
		#region Life and death
		public void Update()
		{
			InitPlayerHealthPointers();
			// The colour is applied before the fade step. Alpha keeps falling below zero between
			// changes until the next health event resets it.
			_backGround.GameObject.renderer.material.SetColor("_TintColor",_colorHit);
			_colorHit.a -= 1* Time.deltaTime;
		}
		
		public override void Destroy ()
		{
			if( _playerHealth != null)
			{
				_playerHealth.OnValueChange = _playerHealth.OnValueChange - new AttributeLogic.AttributeEvent(hHealthValueChanged);
			}
			base.Destroy ();
		}
		
		protected void InitPlayerHealthPointers()
		{
			if( _playerHealth == null)
			{
				PlayerLogicShip ship = SyderRetroGame.current.logic.player.ship;
				_playerHealth = ship.attributes.GetAttribute("Health");
				_playerHealth.OnValueChange = _playerHealth.OnValueChange + new AttributeLogic.AttributeEvent(hHealthValueChanged);
			}
		}
		
		public void hHealthValueChanged(float oldValue, float currentValue)
		{
			// Equal values, as on a no-change event, take the bluish branch and still give alpha
			// 0.
			if( oldValue > currentValue)
			{
				_colorHit = new Color(0.5f,0,0,0);
			}
			else
			{
				_colorHit = new Color(0.2f,0.2f,0.8f,0);
			}
			
			// Alpha is the change divided by 10 and clamped to 0..1, so losing 4 gives 0.4 and
			// losing 10 or more gives a full flash.
			_colorHit.a = Mathf.Clamp(Mathf.Abs(oldValue - currentValue)/10,0,1);
		}
		#endregion 
	}
}

/*
 * Builds a hull-style bar with a background, a fill and a star icon, placed from the left HUD
 * container's size. It binds to no attribute, so the fill keeps the scale it is given here.
 * Destroy removes the icon before the base teardown.
 */
using UnityEngine;

using telvaTro.GUI3D;
using telvaTro.Geometry3D;
using telvaTro.Shaders;

namespace SyderRetro
{
	public class HUDEnemyHpBar : GUI3DGadget
	{
		public HUDEnemyHpBar()
		{
			InitGUILayerIfNotExists();
			_backGround = CreateScale9("HPBar_Background",ResourcesManager.Self.LoadGUITexture("emptybar"),new Rect(10,10,44,44),0.008f * SCREEN3D.scaleFactor.magnitude,new Vector3(0,0,0),Vector3.zero,Vector3.one,this);
			_foreGround = CreateScale9("HPBar_ForeGround",ResourcesManager.Self.LoadGUITexture("hullbar"),new Rect(10,10,44,44),0.008f * SCREEN3D.scaleFactor.magnitude,new Vector3(0,0,0),Vector3.zero,Vector3.one,this);
			// Puts the fill two render-queue steps above the background so it draws on top.
			_foreGround.GameObject.renderer.material.renderQueue = _backGround.GameObject.renderer.material.renderQueue+2;
			
			this.GameObject.transform.parent = GUI3DGadget.CURRENT_GUI_LAYER.transform;
			GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);
			
			// CALCULATE POSITION AND SCALE
			float nWidth = InGameHUD_Container_Left.WIDTH/3.5f;
			float nHeight = InGameHUD_Container_Left.HEIGHT-13;
			// This x and the sizes above match HUDHpBar exactly, so both bars land on the same
			// spot and size.
			float posX = InGameHUD_Container_Left.WIDTH/4.5f;
			
			this.Set2DScale(new Vector2(nWidth,nHeight)/3); 
			this.Set2DPosition(new Vector2(posX,10));
			
			_backGround.Scale = _backGround.Scale; // Solo per ricalcolare la posizione dell'immagine
			_foreGround.Scale = _foreGround.Scale;
			
			_icon = CreateImage("starIcon",ResourcesManager.Self.LoadGUITexture("stellina"),Vector3.zero,Vector3.zero,Vector3.one,null);
			_icon.GameObject.transform.parent = GUI3DGadget.CURRENT_GUI_LAYER.transform;
			_icon.GameObject.transform.localRotation = Quaternion.Euler(0,0,0);
			// The icon is a square whose side is half the container height, a ninth of the
			// container width left of the bar's x.
			_icon.Set2DRect(new Rect(posX - InGameHUD_Container_Left.WIDTH/3/3,InGameHUD_Container_Left.HEIGHT/2 + 2,InGameHUD_Container_Left.HEIGHT/2,InGameHUD_Container_Left.HEIGHT/2));
		}
		
		#region Internal data
		protected GUI3DScale9 _backGround;
		protected GUI3DScale9 _foreGround;
		
		protected GUI3DTextPrefab _nLifeText;
		protected GUI3DImage _icon;
		#endregion 
		
		#region Life and death
		public void Update()
		{
			
		}
		
		public override void Destroy ()
		{
			// The icon sits on the GUI layer, not in this gadget, so it goes by hand.
			if( _icon != null)
				_icon.Destroy();
			
			base.Destroy ();
		}
		#endregion 
	}
}

/*
 * Draws a shield level as an easing bar sized from the screen and clamped to set limits. It polls
 * shieldRef every Update instead of subscribing to events. shieldRef must be assigned before the
 * first Update. SetOffsetY moves the bar into 30-unit rows so several shield bars can stack.
 */
using UnityEngine;

using telvaTro.GUI3D;
using telvaTro.Geometry3D;
using telvaTro.Shaders;

namespace SyderRetro
{
	public class HUDShieldBar : GUI3DGadget
	{
		public ShieldLogic_Base shieldRef;
		
		public HUDShieldBar()
		{
			InitGUILayerIfNotExists();
			_backGround = CreateScale9("HPBar_Background",ResourcesManager.Self.LoadGUITexture("emptybar"),new Rect(10,10,44,44),0.01f * SCREEN3D.scaleFactor.magnitude,new Vector3(0,0,0),Vector3.zero,Vector3.one,this);
			_foreGround = CreateScale9("HPBar_ForeGround",ResourcesManager.Self.LoadGUITexture("shieldbar"),new Rect(10,10,44,44),0.01f * SCREEN3D.scaleFactor.magnitude,new Vector3(0,0,0),Vector3.zero,Vector3.one,this);
			_foreGround.GameObject.renderer.material.renderQueue = _backGround.GameObject.renderer.material.renderQueue+2;
			
			this.GameObject.transform.parent = GUI3DGadget.CURRENT_GUI_LAYER.transform;
			GameObject.transform.localRotation = Quaternion.Euler(Vector3.zero);

			// CALCULATE POSITION AND SCALE
			float nWidth = Screen.width/10;
			nWidth = Mathf.Clamp(nWidth,64,125);
			
			// Also integer division, clamped to 16..100, so a 1080-high screen gives 36.
			float nHeight = Screen.height/30;
			nHeight = Mathf.Clamp(nHeight,16,100);
			
			this.Set2DScale(new Vector2(nWidth,nHeight)/3); 
			this.Set2DPosition(new Vector2(50,30));
			
			_backGround.Scale = _backGround.Scale; // Solo per ricalcolare la posizione dell'immagine
			_foreGround.Scale = _foreGround.Scale;
		}
		
		#region Internal data
		protected GUI3DScale9 _backGround;
		protected GUI3DScale9 _foreGround;
		
		
		protected float _playerHealthMax;
		protected Vector3 _targetSize = Vector3.one;
		
		
		protected int _currentIndex = -1;
		#endregion 
		
		#region Life and death
		public void Update()
		{
			_targetSize = new Vector3(shieldRef.GetNormalizedValue(),1,1);
			// Uses an easing factor of 1·deltaTime, so this bar moves about five times slower than
			// the hull and bomb bars.
			_foreGround.Scale = Vector3.Lerp(_foreGround.Scale,_targetSize,1 * Time.deltaTime);
		}
		
		public override void Destroy ()
		{
			base.Destroy ();
		}
		#endregion 
		
		/// <summary>
		/// Index 0 puts the bar at y 70 and index 2 at y 130. Repeated calls with the same index
		/// are ignored.
		/// </summary>
		public void SetOffsetY(int index)
		{
			if( _currentIndex != index )
			{
				Set2DPosition(new Vector2(50,70+index * 30));
				_currentIndex = index;
			}
		}
	}
}

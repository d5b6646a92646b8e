/*
 * Places a skinned minimap frame in the top-right corner and instantiates the particle minimap
 * prefab, drawn with the TalriNo GUI camera. Both the frame and the particle component are static
 * fields, so each new instance replaces the previous one's references. Destroy removes the
 * particle object at once and tears down the "minimap" and "miniItem" GUI groups.
 */
using System;

using UnityEngine;

using telvaTro.GUI3D;
using telvaTro.Geometry3D;
using telvaTro.Shaders;

namespace SyderRetro
{
	public class HUDMiniMap : GUI3DGadget
	{
		public static TalriNoPanel frame;
		public static particle_minimap miniPart;
		public HUDMiniMap()
		{
			// w is static, so once a small screen sets it to 400 it stays 400 for any later
			// instance.
			if( SyderRetroView.IsSmallScreen() )
			{
				w = 400;
			}
			
			// The frame is right-aligned with a 32-unit margin; a 1920-wide screen with w 512
			// gives x 1376.
			int posX = Screen.width - (int)w - 32;
			int posY = 0;
			int wi = (int)w;
			int he = (int)h;
			
			frame = TalriNoPanel.create("minimap.minimapframe",posX,posY,wi,he);
			frame.setSkin("MinimapFrame");
			
			
			UnityEngine.Object g = Resources.Load("_ParticleMinimap"); 
       		// The "_ParticleMinimap" resource must load as a GameObject carrying particle_minimap,
       		// or the following lines throw.
       		var onGameObj = UnityEngine.Object.Instantiate(g) as GameObject;
			
			miniPart  = onGameObj.GetComponent<particle_minimap>();
			miniPart.myCam = TalriNo.instance().guiCamera;
		}
		
		public static float w=512;
		public static float h=128;
		#region Internal data
		protected GUI3DScale9GL _backGround;
		#endregion 
		
		#region Life and death
		
		public override void Destroy ()
		{
			UnityEngine.Object.DestroyImmediate(miniPart.gameObject);
			
			Debug.Log("MINIMAP Destroy");
			TalriNo.instance().destroyGui("minimap");
			TalriNo.instance().destroyGui("miniItem");
			
			base.Destroy ();
		}
		#endregion 
	}
}

/*
 * Builds a clickable level thumbnail: a framed image loaded by levelFile from the level thumbnails
 * folder, a box collider, and a SyderButtonScript whose Info points back to this container.
 * levelFile and levelName must be set before Initialize, which also reads the level's text through
 * levelName to pull a title out of it.
 */
using UnityEngine;
using System;
using SyderRetro;

namespace SyderRetro
{
	public class GUI3DLevelThumb:telvaTro.GUI3D.GUI3DContainer
	{
		protected telvaTro.GUI3D.GUI3DScale9 _backGround;
		protected telvaTro.GUI3D.GUI3DImage _image;
		public string levelFile;
		public string levelName;
		public string title;
		public SyderButtonScript button;
		
		public void Initialize()
		{
			telvaTro.GUI3D.GUI3DGadget.InitGUILayerIfNotExists();

			_backGround = telvaTro.GUI3D.GUI3DGadget.CreateScale9("Box_Background",
					ResourcesManager.Self.LoadGUITexture("emptybar"),
					new Rect(10,10,44,44),
	   				0.02f * telvaTro.GUI3D.GUI3DGadget.SCREEN3D.scaleFactor.magnitude,
					new Vector3(0,0,0),
					Vector3.zero,
					Vector3.one,
					this);

			_backGround.Scale = new Vector3(0.45f,0.3f,0);
			_backGround.Position = new Vector3(-0.3f - 0.75f/2,0.15f,0);


			_image = telvaTro.GUI3D.GUI3DGadget.CreateImage("Box_Image",
					 ResourcesManager.Self.LoadTexture("Textures/LevelThumbs/" + levelFile),
					Vector3.zero,
					Vector3.zero,
					Vector3.one,			   			
					this); 

			_image.Scale = (new Vector3(0.45f,0.3f,0) * 2.75f);
			_image.Position = new Vector3(0,-0.3f,0);

			// One queue slot above the frame, so the image draws over it.
			_image.GameObject.renderer.material.renderQueue = _backGround.GameObject.renderer.material.renderQueue + 1;

			BoxCollider bc = GameObject.AddComponent<BoxCollider>();
			bc.size = new Vector3(1.5f,1,1);
			// The collider is centred on the image's -0.3 vertical offset, so it covers the
			// picture rather than the frame.
			bc.center = new Vector3(0,-0.3f,0);

			button = GameObject.AddComponent<SyderButtonScript>();
			button.Info = this;

			// READ TITLE

			string levelContent = SyderRetroDef.Self.GetLevelPlainTextAsset(levelName);
			
			if(levelContent != null)
			{
				string tit = "Title=\"";
				// For content containing Title="Level One", the text after the opening quote is
				// cut at the next quote, which yields Level One.
				int titIdx = levelContent.IndexOf(tit);
				
				// The title keeps its previous value when no closing quote follows.
				if(titIdx>=0)
				{
					titIdx+=tit.Length;
					levelContent = levelContent.Substring(titIdx); 
					int titEnd = levelContent.IndexOf("\"");
					
					// An empty title, where the closing quote follows at once, gives titEnd 0 and
					// is ignored.
					if(titEnd>0)
					{
						title = levelContent.Substring(0,titEnd);
					}
				}
			}
			
		}

	 	/// <summary>
	 	/// Assumes Initialize has run, because both children are used without null checks.
	 	/// </summary>
	 	public override void Destroy()
		{
			_backGround.Destroy();
			_image.Destroy();
			base.Destroy();
		}
		
	}

}

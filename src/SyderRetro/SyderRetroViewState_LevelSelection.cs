/*
 * Runs the level selection menu. Initialize registers every level file found in the current level
 * folder, then builds one menu button per level plus a Back button. Picking a level fills a detail
 * area with its thumbnail, title, description and either a Play or a Locked button. Play stores
 * the level name in SyderRetroLogicState_Game.LEVELNAME and switches the logic to ship selection,
 * while Back calls logic.Back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace SyderRetro
{
    public class SyderRetroViewState_LevelSelection: SyderRetroViewState
    {
        protected ITalriNoDefaultMenu menu ;
        protected TalriNoImage levelImg;
        /// <summary>
        /// Counts Update calls; the ship-selection transition GUI is destroyed on the second one.
        /// </summary>
        private int frame;
            
        public SyderRetroViewState_LevelSelection(SyderRetroView parentGameView): base(parentGameView)
        {
        
        }
        
		protected override void SetUpViewContainer()
		{
			// Loads the MainMenu prefab only when no instance is already in the scene, so coming
			// back here does not add a second one.
			if(GameObject.Find("MainMenu(Clone)") == null)
				_viewContainer = ResourcesManager.Self.LoadViewStatePrefab("MainMenu") ;
		}
        
		/// <summary>
		/// Left empty, so nothing is unset when leaving this view.
		/// </summary>
		protected override void UnSetViewContainer()
		{
		}
            
		public override void Initialize()
		{
			ResourcesManager.Self.DestroyViewLevelPrefab();
			
			telvaTro.Accessibiliy.AccessibilityManager.Self.Clear() ;
			
			base.Initialize();
			
			string levelFolder = SyderRetroDef.Self.GetLevelFolder();
            
            // Each TextAsset under Defs/Levels/<folder> is one level, and its asset name is the
            // level name.
            UnityEngine.Object[] fileList = Resources.LoadAll("Defs/Levels/" + levelFolder,typeof(TextAsset));
			foreach(UnityEngine.Object obj in fileList)
			{
				TextAsset txt = obj as TextAsset;
				
				string levelName = txt.name ;
				
				SyderRetroDef.Self.AddLevelNameOfFolder(levelFolder,levelName) ;
			}
			
			List<MenuButton> levelList = new List<MenuButton>() ;
            
            // In this second pass, titles come from each level file's text, and the level name is
            // passed with the button for hClickOnThumb.
            for (int i = 0; i < fileList.Length; i++)
            {
                TextAsset txt = fileList[i] as TextAsset;
                string levelName = txt.name ;
				string title = SyderRetroDef.Self.GetLevelTitle(txt.text , levelName);				
				MenuButton levelButton = MenuButton.create(title,hClickOnThumb,levelName);
                
                levelList.Add(levelButton);
            }
			
			levelList.Add(MenuButton.create(Localization.Self.Get("Menu_Back") , hBackNEWGUI));
			
			menu = TalriNoDefaultMenu.Create(Localization.Self.Get("GameMode_"+ SyderRetroDef.Self.GetLevelFolder()), levelList) ;
			
			// An empty name returns at once, so no detail area shows until a level is picked.
			SetLevelGUI(string.Empty);
            
		}
		
        
		public override void Update()
		{
			base.Update();
			frame++;
			if(frame == 2)
			{
				TalriNo.instance().destroyGui("ShipSelectionTransition") ;			
			}
		}
        
		public override void Destroy()
		{
			menu.Destroy();
			TalriNo.instance().destroyGui("levelGUI") ;
			
			base.Destroy();
		}
		
		
		/*     CALLBACKS     */
		public void hClickOnThumb(Vector3 coord , TalriNoComponent cmp)
    	{
			SetLevelGUI(cmp.tagString);
		}
		public void hBackNEWGUI(Vector3 coords , TalriNoComponent cmp)
		{
			logic.Back();
		}
		
		/// <summary>
		/// Rebuilds the detail area from scratch on each pick, destroying the previous levelGUI
		/// widgets first.
		/// </summary>
		protected void SetLevelGUI (string levelName)
		{
			if(levelName == string.Empty)
				return ;

			TalriNo.instance().destroyGui("levelGUI") ;
			int panelX = 514;
			int panelY 	= 92 + 118;
			
			// At 1920x1080 the area is 1356x858 at (514, 210). The inner panel is 12 px smaller in
			// each dimension, and the frame sits 5 to 6 px up and to the left of it.
			int width 	= Screen.width - panelX - 50 ;
			int height 	= Screen.height - 218 - 100 + 96 ;
			
            TalriNoPanel innerEvilPanel = TalriNoPanel.create("levelGUI.dxInnerPanel",panelX , panelY - 1,width -12,height-12 );
			innerEvilPanel.setSkin("Empty");
			// Clipping to the inner panel crops the 1920x1200 thumbnail to the visible area.
			innerEvilPanel.setClipArea(0,0,innerEvilPanel.w,innerEvilPanel.h) ;
			
			string levelPath =SyderRetroDef.Self.GetLevelFolder()+"/"+levelName;

			Texture2D thumb = ResourcesManager.Self.LoadTexture("Textures/LevelThumbs/"+ levelPath);
			
			levelImg = TalriNoImage.create("levelGUI.levelImg",
            thumb, 0,0, 1920,1200,innerEvilPanel ,
                TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
			
			TalriNoPanel frames = TalriNoPanel.create("levelGUI.frame",panelX -5, panelY-6,width ,height);
			frames.setSkin("PanelMiniFrame");
			// The frame draws above both the thumbnail and the dark description panel.
			frames.zorder = levelImg.zorder + 5;
			
			TalriNoPanel desc = TalriNoPanel.create("levelGUI.panelDark",
            32,88,innerEvilPanel.w-64,148,innerEvilPanel,	
            TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Left);
			desc.setSkin("PanelDark");
			desc.zorder = levelImg.zorder+1;
			
			LevelDef levelDef = SyderRetroDef.Self.GetLevelDef(levelName) ;
			
			TalriNoLabel descLabel = TalriNoLabel.create("levelGUI.levelDesc"	,Localization.Self.Get(levelDef.Description) ,16,54,desc);
			descLabel.setSkin("geo24");
			
			
			string title = Localization.Self.Get(levelDef.Title);
			
			TalriNoLabel titleLabel = TalriNoLabel.create("levelGUI.levelTitle",title ,16,16,desc);
			titleLabel.setSkin("karnivore28");
			
            
			// Only unlocked levels get a Play button with a click handler; the Locked button has
			// none.
			if( ! SyderRetroStats.Self.IsLocked(levelName))
			{
				TalriNoButton levelSel = TalriNoButton.create("levelGUI.playButton",Localization.Self.Get("Play"), 32 ,32 ,innerEvilPanel.w-64,48,
					innerEvilPanel,TalriNoComponent.Align.Bottom,TalriNoComponent.Align.Left);
					
				levelSel.setSkin("ButtonDark");
				// The tag carries the level name to hClickOkPlay.
				levelSel.tagString = levelName;
				levelSel.registerDelegate("onMouseUp",hClickOkPlay) ;
				
				SyderButtonNEWGUIScript buttonScript = levelSel.gameObject.AddComponent<SyderButtonNEWGUIScript>() ;
				buttonScript.firstSelected = true;

			}
			else
			{
				TalriNoButton levelSel = TalriNoButton.create("levelGUI.lockButton",Localization.Self.Get("Locked"), 32 ,32 ,innerEvilPanel.w-64,48,
					innerEvilPanel,TalriNoComponent.Align.Bottom,TalriNoComponent.Align.Left);
				levelSel.setSkin("ButtonDark");
				levelSel.tagString = levelName;
			}

		} 
    	
		public void hClickOkPlay(Vector3 coord , TalriNoComponent cmp)
    	{
			string levelName = cmp.tagString ;
			
			SyderRetroLogicState_Game.LEVELNAME = levelName ;
			// The change is requested on the logic's current state rather than through this view's
			// logic reference.
			SyderRetroLogicState curState = (SyderRetroLogicState)SyderRetroGame.current.logic.StateManager.Current;
		
			curState.Change(new SyderRetroLogicState_ShipSelection(curState.parentGamelogic));
		}

    }
}

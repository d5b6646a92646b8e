/*
 * Shows a leaderboard table over a sliding background panel. Initialize either shows the response
 * left by the last score submission and then clears it, or shows connecting feedback and requests
 * a list from LeaderBoardManager's data provider, whose callback builds a LeaderBoardGUI.
 * LeaderBoardGUI draws the title, an error label on failure and one LeaderBoardRowGUI per score;
 * the rows slide up from below the screen one after another. Left and right input step through the
 * configured ring of tables by setting FORCETABLENAME around a new request, and leaderboardLoading
 * blocks stepping until the response arrives.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

using telvaTro.Accessibiliy;

namespace SyderRetro
{
	/// <summary>
	/// Leader board view state.
	/// </summary>
	public class SyderRetroViewState_LeaderBoard : SyderRetroViewState
	{
		/// <summary>
		/// The level whose table is shown when no table is forced. GetLeaderBoardName reads it once
		/// and caches the result.
		/// </summary>
		public static string LEVELNAME;
		
		/// <summary>
		/// Created once, on the first successful list response, and reused for later tables.
		/// </summary>
		protected TalriNoLabel btNext;
		protected TalriNoLabel btPrev;
		
		/// <summary>
		/// The table currently on screen. Each response replaces it, and DestroyResponseGUI tears
		/// it down.
		/// </summary>
		protected LeaderBoardGUI gui;
		
		/// <summary>
		/// The pn background.
		/// </summary>
		public TalriNoPanel mainPanel, pnBg;
	
		/// <summary>
		/// pnWidth is the width the background grows to, and also the distance Destroy slides it
		/// left.
		/// </summary>
		private int pnWidth, ypos;
		
		/// <summary>
		/// The leaderboard loading.
		/// </summary>
		public bool leaderboardLoading=false;
		
		/// <summary>
		/// The _time.
		/// </summary>
		protected float _time=0;
		
		/// <summary>
		/// The lbr list.
		/// </summary>
		protected LeaderBoardList lbrList;
		
		/// <summary>
		/// The LeaderBoardGUI.
		/// </summary>
		
		public class LeaderBoardGUI
		{
			
			/// <summary>
			/// The LB.
			/// </summary>
			protected LeaderBoardResponse _lbr;
			
			/// <summary>
			/// The main panel.
			/// </summary>
			public TalriNoPanel mainPanel;

			private int pnWidth, ypos;
			
			private string leaderBoardTitle;
			
			/// <summary>
			/// The title.
			/// </summary>
			public TalriNoLabel title;
			
			/// <summary>
			/// The LeaderBoardGUI.
			/// </summary>
			/// <param name="lbr">Lbr.</param>
			/// <param name="title">Title.</param>
			public LeaderBoardGUI (LeaderBoardResponse lbr, string title)
			{
				this._lbr = lbr;
				leaderBoardTitle = title;
				Initialize();
			}
			
			/// <summary>
			/// Rows use the same prefix, so destroyGui with this name also removes every row.
			/// </summary>
			public static string GUINAME="LeaderBoard";
			
			/// <summary>
			/// Occurs when on gui destroy.
			/// </summary>
			public event onGuiDestroyedDelegate onGuiDestroy;
			
			/// <summary>
			/// Initialize.
			/// </summary>
			public void Initialize(){
				
				 ypos = Screen.height;
            	 pnWidth = 900;
            
            	// A 900-wide, full-height panel centred at the top. Its clip area hides rows while
            	// they are still below the screen.
            	mainPanel = TalriNoPanel.create(GUINAME+".MainPanel",0,0, pnWidth,Screen.height, null, TalriNoComponent.Align.Top, TalriNoComponent.Align.Middle);
            	mainPanel.setSkin("Empty");
            	mainPanel.setClipArea(0, 0, pnWidth, Screen.height);
            		mainPanel.zorder +=8;
            	

            	// A null response is treated as a failed one. Any failed or score-less response
            	// gets an empty list plus an error label, so the row loop below creates nothing.
            	if(_lbr == null)
            	{
            		_lbr = new LeaderBoardResponse();
            		_lbr.success = false;
            	}

            	if(!_lbr.success || _lbr.scores == null)
            	{
            		_lbr.scores = new List<LeaderBoardScore>();
            		
            		TalriNoLabel error = TalriNoLabel.create(GUINAME+".Error", Localization.Self.Get("LEADERBOARD NOT AVAILABLE"), 0, 128, mainPanel, TalriNoComponent.Align.Top, TalriNoComponent.Align.Middle);
            		error.setSkin("MiddleTitle");
            	}
            	
            	
            	title = TalriNoLabel.create(GUINAME+".Title", leaderBoardTitle, 0, 48, mainPanel, TalriNoComponent.Align.Top, TalriNoComponent.Align.Middle);
            	title.setSkin("MiddleTitle");
            		title.zorder +=10;
					
					Easing.easeFloat(0, 1, 1f, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es,float val) {
						if(title != null) title.setColor(new Color(1,1,1,val));
					});
					
					// r is the row's position, used both for its final y and for its start delay.
					int r = 0;
					foreach(LeaderBoardScore lbrs in _lbr.scores)
					{
						new LeaderBoardRowGUI(this, lbrs, r);
						r++;
					}
					
			}
			
			/// <summary>
			/// Destroy this instance.
			/// </summary>
			public void Destroy(){
				
				// Teardown is animated: the title fades over 0.1 s, then the panel slides left
				// from x -32 to -900 over 0.2 s. Only after that is the GUI destroyed and
				// onGuiDestroy raised.
				SyderRetroViewState.DestroyConnectingFeedback();

				LeaderBoardManager.Self.dataProvider.ClearObsevers();
				Easing.easeFloat(1, 0, 0.1f, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es,float val) {
						if(title != null) title.setColor(new Color(1,1,1,val));
				}).setOnEasingComplete(delegate() {
					  	Easing.easeFloat(32f,pnWidth,0.2f,EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es,float val) {
						mainPanel.x = -Mathf.RoundToInt(val);
					}).setOnEasingComplete(delegate() {
						TalriNo.instance().destroyGui(GUINAME);
						if(onGuiDestroy != null) onGuiDestroy();
					});
				});
				
			}
			
			
            /// <summary>
            /// On gui destroyed delegate.
            /// </summary>
            public delegate void onGuiDestroyedDelegate();

		}
		
		
		/// <summary>
		/// Class describing a leader board row.
		/// </summary>
		public class LeaderBoardRowGUI
		{

			protected LeaderBoardScore _lbrs;
			protected LeaderBoardGUI _parentGUI;
			protected int _index;
			
			/// <summary>
			/// Initializes a new instance of the <see cref="SyderRetro.SyderRetroViewState_LeaderBoard+LeaderBoardRowGUI"/> class.
			/// </summary>
			/// <param name="parentGUI">Parent GUI.</param>
			/// <param name="lbrs">Lbrs.</param>
	public LeaderBoardRowGUI (LeaderBoardGUI parentGUI, LeaderBoardScore lbrs,int index)
			{
				this._lbrs = lbrs;
				this._parentGUI = parentGUI;
				this._index = index;
				Initialize();
			} 
			
			public static string GUINAME="LeaderBoard";
			/// <summary>
			/// Row height and spacing: row i settles at y = i*65 + 128, so row 3 ends at 323.
			/// </summary>
			protected static int ROWH = 65;
			protected static int ROWW = 900;	

			/// <summary>
			/// Initialize.
			/// </summary>
		    public void Initialize(){
				
				// Starts at y = Screen.height, below the visible area, and 64 px narrower than the
				// main panel.
				TalriNoPanel rowPanel = TalriNoPanel.create(GUINAME+".rowBG"+_index, 0, Screen.height, 
					 _parentGUI.mainPanel.w-64, ROWH, _parentGUI.mainPanel, TalriNoComponent.Align.Top, TalriNoComponent.Align.Middle);
            	rowPanel.setSkin("LeaderBoardRow");
            		
            	
            	// Column x offsets are rank 26, name 90, points 470 and ship 670. The -5 raises
            	// the text slightly within the row.
            	int xSpacing = 26;
            	int ySpacing = -5;
            	
            	TalriNoLabel labelRank = TalriNoLabel.create(GUINAME+".rank"+_index, string.Empty + _lbrs.rank, xSpacing, ySpacing ,rowPanel);
            	xSpacing += 64;
            		labelRank.setSkin("LeaderBoardText");
            	TalriNoLabel labelPlayerName = TalriNoLabel.create(GUINAME+".name"+_index, _lbrs.playerName, xSpacing, ySpacing ,rowPanel);
            		xSpacing += 380;
            		labelPlayerName.setSkin("LeaderBoardText");
            	// Zero-padded to eight digits, so 1234 shows as 00001234.
            	TalriNoLabel labelPoints = TalriNoLabel.create(GUINAME+".score"+_index, string.Format("{0:00000000}",_lbrs.points), xSpacing, ySpacing ,rowPanel);
            		xSpacing += 200;
            		labelPoints.setSkin("LeaderBoardText");
            	// shipName is used as a localization key.
            	TalriNoLabel labelShipName = TalriNoLabel.create(GUINAME+".ship"+_index, Localization.Self.Get(_lbrs.shipName), xSpacing, ySpacing ,rowPanel);
            		xSpacing += 200;
            			labelShipName.setSkin("LeaderBoardText");


            	// Staggers rows by index divided by leaderBoardNRows seconds. With 10 rows, row 5
            	// waits 0.5 s and the last row waits 0.9 s; each row then eases to its slot over 1
            	// s.
            	Easing.easeFloat(0, 1, ((float)_index)/LeaderBoardManager.Self.leaderBoardNRows, EasingType.Linear).setOnEasingComplete(delegate() {
					Easing.easeFloat(rowPanel.y,_index*ROWH+128,1,EasingType.InOutQuintic).setOnEasingProgressFloat(delegate(Easing es,float val) {
						if(rowPanel != null) rowPanel.y = (int)val;
					});
				});


            		
		    }
		    
		}

		
		
		/// <summary>
		/// Prefix for the background and buttons. Destroy removes GUI by this same literal name.
		/// </summary>
		private string _guiName="LeaderBoardMain";
		
		/// <summary>
		/// The name of the leader board.
		/// </summary>
		protected string _leaderBoardName=string.Empty;
		
		/// <summary>
		/// A table name that overrides the level's table. It is non-empty only while OnLeft or
		/// OnRight runs.
		/// </summary>
		protected static string FORCETABLENAME=string.Empty;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="SyderRetro.SyderRetroViewState_LeaderBoard"/> class.
		/// </summary>
		/// <param name="parentGameView">Parent game view.</param>
		public SyderRetroViewState_LeaderBoard(SyderRetroView parentGameView) : base(parentGameView)
		{
		
		}
		
		
		/// <summary>
		/// Sets the view container
		/// </summary>
		protected override void SetUpViewContainer()
		{
			// Loads the MainMenu prefab as the view container only when no instance is already in
			// the scene.
			GameObject m = GameObject.Find("MainMenu(Clone)");
			// se non c'e l'oggetto principale devo paccare tutte le cose
			if(m==null)
                _viewContainer = ResourcesManager.Self.LoadViewStatePrefab("MainMenu");
		}

		/// <summary>
		/// Initialize the state.
		/// </summary>
		public override void Initialize()
		{
			AccessibilityManager.Self.Clear();
			base.Initialize();
			drawBackground();
			
			
			
			// A response left by score submission is shown at once and then cleared, so the next
			// entry into this state requests a list instead.
			if(SyderRetroLogicState_LeaderBoard.LastScoreSubmissionResponse == null)
			{
				CreateConnectingFeedback();
				RequestLeaderBoardList();
			}
			else
			{
				gui = new LeaderBoardGUI(SyderRetroLogicState_LeaderBoard.LastScoreSubmissionResponse,GetLeaderBoardName());
				SyderRetroLogicState_LeaderBoard.LastScoreSubmissionResponse = null;
			}
		
			
			
		}
		/// <summary>
		/// Draws the background.
		/// </summary>
		public void drawBackground(){
        	
        	ypos = Screen.height;
            pnWidth = 900;
            
            // The background starts below the screen at 128 wide. Over 1 s its width eases from 32
            // to 900 while it rises to y 0.
            pnBg = TalriNoPanel.create(_guiName+".Background",0, Screen.height, 128,Screen.height, null, TalriNoComponent.Align.Top, TalriNoComponent.Align.Middle);
            pnBg.setSkin("PanelCredits");
            Easing.easeFloat(32f,pnWidth,1f,EasingType.InOutCubic).onEasingProgressFloat += delegate(Easing es,float val)  {
                pnBg.w = Mathf.RoundToInt(val);
            };
            
            Easing.easeFloat(Screen.height,0.0f,1f,EasingType.InOutCubic).onEasingProgressFloat += delegate(Easing es,float val)	{
                pnBg.y = Mathf.RoundToInt(val);
            };
		}
		
		/// <summary>
		/// Update the state.
		/// </summary>
		public override void Update()
		{
			_time+=Time.deltaTime;
			
			// Input is ignored for the first 0.5 s. After that, confirm, Escape or Back leaves the
			// state, and left or right switches tables unless a request is pending.
			if(_time>0.5f){
				if(AccessibilityManager.currentKeyb.OnOk() || Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("Back"))
			  		logic.Back();
			  		
			  	if(AccessibilityManager.currentKeyb.OnRight() && !leaderboardLoading)
			  		OnRight();
			  	
			  	if(AccessibilityManager.currentKeyb.OnLeft() && !leaderboardLoading)
			  		OnLeft();
			
			
			}

			base.Update();
		}

		/// <summary>
		/// Shows the previous table of the ring.
		/// </summary>
		protected void OnLeft()
		{
			if(leaderboardLoading)
				return;
			
			// FORCETABLENAME must be set before RequestLeaderBoardList, which reads it through
			// GetLeaderBoardName, and cleared afterwards so later calls fall back to the level's
			// table. lbrList.table keeps the forced name, so the next step starts from it.
			FORCETABLENAME = GetNextRingLeaderBoardName(-1);

			DestroyResponseGUI();
			RequestLeaderBoardList();
			
			FORCETABLENAME = string.Empty;
		}
		
		protected void OnRight()
		{
			if(leaderboardLoading )
				return;
			
			FORCETABLENAME = GetNextRingLeaderBoardName(1);
			
			DestroyResponseGUI();
			RequestLeaderBoardList();
			
			FORCETABLENAME = string.Empty;
		}
		
		/// <summary>
		/// Finds the current table in the ring, ignoring case, and steps by delta with wrap-around.
		/// With three tables, index 0 and delta -1 sets i to 3, giving (3-1)%3 = 2; index 2 and
		/// delta 1 gives 3%3 = 0. With no list yet, or no match, it returns the first table.
		/// </summary>
		protected string GetNextRingLeaderBoardName(int delta)
		{
			string[] lb = SyderRetroDef.Self.Config.LeaderBoardsRing;
			
			if(lbrList == null)
				return lb[0];
			
			for(int i=0; i<lb.Length; i++)
			{
				if(lb[i].ToLower() == lbrList.table.ToLower())
				{
					if(i+delta < 0)
						i = lb.Length;
					return lb[((i+delta) % lb.Length)];
				}
			}
			return lb[0];
			
		}
		
		protected void RequestLeaderBoardList()
		{
			// Stays true until ResponseLeaderBoardList runs, which keeps OnLeft and OnRight from
			// acting.
			leaderboardLoading = true;
			
			lbrList = new LeaderBoardList();
			lbrList.table = GetLeaderBoardName();
			
			Debug.Log("LIST REQUEST "+lbrList.table);
			
			// The observer adds the Next and Previous buttons only once, sliding them from y -300
			// to 50 over 0.5 s after a 1.5 s delay. DestroyResponseGUI clears observers before
			// each new request from OnLeft or OnRight.
			LeaderBoardManager.Self.dataProvider.ObserveOnListScoreResponse(delegate(LeaderBoardResponse lbr) {
		
				if(lbr.success && btNext == null){
					btNext = TalriNoLabel.create(_guiName+".next",Localization.Self.Get("Next"), 64, -300, pnBg, TalriNoComponent.Align.Top, TalriNoComponent.Align.Right);
					btNext.setSkin("ButtonDark");
					btNext.setAlignment(TalriNoComponent.Align.Top, TalriNoComponent.Align.Right);
					btNext.zorder = btNext.zorder+3;
					
					
					btPrev = TalriNoLabel.create(_guiName+".prev", Localization.Self.Get("Previous"), 64, -300, pnBg, TalriNoComponent.Align.Top, TalriNoComponent.Align.Left);
					btPrev.setSkin("ButtonDark");
					btPrev.setAlignment(TalriNoComponent.Align.Top, TalriNoComponent.Align.Left);
					btPrev.zorder = btPrev.zorder+3;
					
					Easing.easeFloat(-300,50.0f,.5f,EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es,float val) {
			                btNext.y = Mathf.RoundToInt(val);
			                btPrev.y = Mathf.RoundToInt(val);
			        }).setDelay(1.5f);
				}
			});
			
			// A half-second timer. The connecting feedback appears only if this state is still the
			// current one.
			Easing.easeFloat(0f, 0f, 0.5f, EasingType.Linear).setOnEasingComplete(delegate() {
				
				if(this._stateManager.Current is SyderRetroViewState_LeaderBoard)
					CreateConnectingFeedback();
					
			});
			// A two-second timer before the load, with the eased values unused. The load is
			// skipped if another view state is current by then.
			Easing.easeFloat(-300,0.0f,2f,EasingType.Linear).setOnEasingComplete(delegate() {
				
				if(this._stateManager.Current is SyderRetroViewState_LeaderBoard)
					LeaderBoardManager.Self.dataProvider.Load(lbrList, ResponseLeaderBoardList);
			});

		}
		
		/// <summary>
		/// Shows the table the list request answered.
		/// </summary>
		/// <param name="lbr">Lbr.</param>
		public void ResponseLeaderBoardList(LeaderBoardResponse lbr)
		{
			
			
			// Swaps the feedback for a new table titled with the requested table name, and allows
			// stepping again.
			DestroyConnectingFeedback();
			
			Debug.Log("LIST RESPONSE "+lbr.success);
			
			gui = new LeaderBoardGUI(lbr,lbrList.table);
			leaderboardLoading = false;
		}
	
		/// <summary>
		/// A forced name wins. Otherwise the level's table is looked up once from LEVELNAME and
		/// cached in _leaderBoardName.
		/// </summary>
		protected string GetLeaderBoardName(){
			
			if(FORCETABLENAME!=string.Empty)
				return FORCETABLENAME;

			if(_leaderBoardName==string.Empty)
				_leaderBoardName = SyderRetroDef.Self.GetLevelDef(LEVELNAME).LeaderBoardTable;
			
			return _leaderBoardName;
		}

		/// <summary>
		/// Destroy the state.
		/// </summary>
		public override void Destroy ()
		{
		 	// After 0.6 s the background slides left from x -32 to -900 over 0.3 s and is then
		 	// destroyed. The table's own teardown starts at once, below.
		 	Easing.easeFloat(32f,pnWidth,0.3f,EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es,float val) {
                pnBg.x = -(Mathf.RoundToInt(val));
            }).setOnEasingComplete(delegate() {
				TalriNo.instance().destroyGui("LeaderBoardMain");

            }).setDelay(0.6f);
		 	DestroyResponseGUI();
			base.Destroy();
		}
		
		/// <summary>
		/// Clears the provider observers and the feedback, then starts the table's animated
		/// teardown.
		/// </summary>
		protected void DestroyResponseGUI()
		{
			LeaderBoardManager.Self.dataProvider.ClearObsevers();
			DestroyConnectingFeedback();
			
			if(gui != null)
				gui.Destroy();
		}
		
		/// <summary>
		/// Logs a test click.
		/// </summary>
		public void hTestCallBack(Vector3 coords, TalriNoComponent cmp){
			Debug.Log("TEST");
		}
		
	}
}

using UnityEngine;
using telvaTro.States;

namespace SyderRetro
{
	/// <summary>
	/// The view of one logic state: a container object for the screen and whatever the state builds in it.
	/// </summary>
	public class SyderRetroViewState : State
	{
		public const string LOGIC_STATE_PREFIX = "SyderRetroLogicState_";
		
		protected SyderRetroView _parentGameView;
		protected SyderRetroLogicState _logic;
		protected GameObject _viewContainer;
		protected float _viewTime = 0;
		
		public SyderRetroViewState(SyderRetroView parentGameView)
		{
			_parentGameView = parentGameView;
		}
		
		public SyderRetroLogicState logic
		{
			get
			{
				return _logic;
			}
			set
			{
				_logic = value;
			}
		}
		
		public GameObject viewContainer
		{
			get
			{
				return _viewContainer;
			}
		}
		
		/// <summary>
		/// The name shared by the logic state and its view: "MainMenu" for SyderRetroLogicState_MainMenu.
		/// </summary>
		public string stateName
		{
			get
			{
				return _logic.GetType().Name.Replace(LOGIC_STATE_PREFIX, string.Empty);
			}
		}
		
		public override void Initialize()
		{
			base.Initialize();
			SetUpViewContainer();
			SetMousePointer();
		}
		
		public override void Update()
		{
			base.Update();
			_viewTime += Time.deltaTime;
		}
		
		public override void Destroy()
		{
			UnSetViewContainer();
			base.Destroy();
		}
		
		/// <summary>
		/// The state's prefab from Prefabs/ViewStates, or an empty object of the state's name when there is none.
		/// </summary>
		protected virtual void SetUpViewContainer()
		{
			_viewContainer = ResourcesManager.Self.LoadViewStatePrefab(stateName);
			if(_viewContainer == null)
			{
				_viewContainer = new GameObject(stateName);
			}
		}
		
		protected virtual void UnSetViewContainer()
		{
			if(_viewContainer != null)
			{
				Object.Destroy(_viewContainer);
			}
			_viewContainer = null;
		}
		
		protected virtual void SetMousePointer()
		{
			Screen.showCursor = false;
		}
		
		public const string CONNECTING_FEEDBACK = "ConnectingFeedback.connectingFeedback";
		
		/// <summary>
		/// Shows that the game waits for the network; once, however often it is asked.
		/// </summary>
		public static void CreateConnectingFeedback()
		{
			TalriNoComponent label = TalriNo.instance().getComponent("connectingFeedback");
			if(label != null)
			{
				return;
			}
			TalriNoLabel.create(CONNECTING_FEEDBACK, Localization.Self.Get("Connecting"), 16, 16, null, TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Left).zorder += 1500;
		}
		
		public static void DestroyConnectingFeedback()
		{
			TalriNo.instance().destroyGui("ConnectingFeedback");
		}
		
		public const string GENERIC_FADE = "GenericFade.genericFade";
		
		/// <summary>
		/// Covers the screen in black over half a second; it stays covered until GenericFadeIn.
		/// </summary>
		public static Easing GenericFadeOut()
		{
			return GenericFade(0, 1);
		}
		
		/// <summary>
		/// Uncovers the screen over half a second.
		/// </summary>
		public static Easing GenericFadeIn()
		{
			return GenericFade(1, 0).setOnEasingComplete(delegate()
			{
				TalriNo.instance().destroyGui("GenericFade");
			});
		}
		
		protected static Easing GenericFade(float from, float to)
		{
			TalriNoPanel panel = TalriNo.instance().getComponent<TalriNoPanel>("genericFade");
			if(panel == null)
			{
				panel = TalriNoPanel.create(GENERIC_FADE, 0, 0, Screen.width, Screen.height);
				panel.gatherClicks = false;
				panel.zorder += 2000;
			}
			panel.setColor(new Color(0, 0, 0, from));
			return Easing.easeFloat(from, to, 0.5f, EasingType.Linear).setOnEasingProgressFloat(delegate(Easing es, float alpha)
			{
				if(panel != null)
				{
					panel.setColor(new Color(0, 0, 0, alpha));
				}
			});
		}
	}
}

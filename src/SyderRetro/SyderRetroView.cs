using System;
using UnityEngine;
using telvaTro.States;

namespace SyderRetro
{
	/// <summary>
	/// The game's view: it follows the logic's state with the view state of the same name, and owns the input
	/// manager of the platform.
	/// </summary>
	public class SyderRetroView : Stateable, ISyderRetroView
	{
		public const string VIEW_STATE_PREFIX = "SyderRetro.SyderRetroViewState_";
		
		protected SyderRetroGame _parentGame;
		protected ISyderInputManager _input;
		
		public SyderRetroView(SyderRetroGame game)
		{
			_parentGame = game;
			CreateInputManager();
			Initialize();
			SyncWithLogic();
		}
		
		/// <summary>
		/// The screen in pixels, for the on-screen tests of ships and bullets.
		/// </summary>
		public Rect screenRect
		{
			get
			{
				return new Rect(0, 0, Screen.width, Screen.height);
			}
		}
		
		public static bool IsSmallScreen()
		{
			return Screen.width < 800;
		}
		
		/// <summary>
		/// The PC input on a desktop; on a mobile build the iPhone input on a small screen, else the iPad one.
		/// </summary>
		protected void CreateInputManager()
		{
			SyderRetroConfig config = SyderRetroDef.Self.Config;
			string inputClass = Platforms.platform != Platform.iPhone ? config.InputPC : IsSmallScreen() ? config.InputiPhone : config.InputiPad;
			Type type = ReflectionUtils.GetTypeUsingAssembly("SyderRetro." + inputClass, this);
			if(type == null)
			{
				Trace.LogError("no input manager " + inputClass);
				return;
			}
			_input = (ISyderInputManager)Activator.CreateInstance(type);
			_input.OnChangeGraphicsStyle += hGraphicsStyleSwitch;
		}
		
		public void hGraphicsStyleSwitch()
		{
			CameraManager.Self.ChooseNext();
		}
		
		/// <summary>
		/// When the logic is in another state than the view's, the view state is replaced by the one of the
		/// same name, or by a plain view state when that state has no view of its own.
		/// </summary>
		protected void SyncWithLogic()
		{
			SyderRetroLogicState logicState = _parentGame.logic.StateManager.Current as SyderRetroLogicState;
			SyderRetroViewState viewState = StateManager.Current as SyderRetroViewState;
			if(logicState == null || (viewState != null && viewState.logic == logicState))
			{
				return;
			}
			Type type = ReflectionUtils.GetTypeUsingAssembly(VIEW_STATE_PREFIX + logicState.GetType().Name.Replace(SyderRetroViewState.LOGIC_STATE_PREFIX, string.Empty), this);
			SyderRetroViewState next = type != null ? (SyderRetroViewState)Activator.CreateInstance(type, new object[] { this }) : new SyderRetroViewState(this);
			next.logic = logicState;
			StateManager.Change(next);
		}
		
		public void Update()
		{
			SyncWithLogic();
			StateManager.Update();
		}
		
		public void Destroy()
		{
			StateManager.Destroy();
		}
	}
}

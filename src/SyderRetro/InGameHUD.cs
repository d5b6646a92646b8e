/*
 * Builds, drives and tears down the in-game HUD: the left and right containers, the hit mask, the
 * minimap and the timer. Initialize destroys any previous current HUD before registering itself.
 * It then creates the parts and points the shared timer at either a countdown or the level. Update
 * drives only the right container, the hit mask and the two shared singletons. Destroy tears all
 * of these down, removes the intro GUI groups and stops any open dialogue view.
 */
using UnityEngine;

using telvaTro.Locale;
using telvaTro.Tools;
using telvaTro.GUI3D;
using telvaTro.Events;
using telvaTro.Geometry3D;

namespace SyderRetro
{
	public class InGameHUD : ISyderRetroView
	{
		public static InGameHUD current;
		
		protected InGameHUD_Container_Left _leftPart;
		protected InGameHUD_Container_Right _rightPart;
		
		protected HUDHitMask _hitMask;
		protected HUDMiniMap _miniMap;
		protected HUDTimerCountDown _countDown;
		
		public InGameHUD()
		{
		}
		
		public void Initialize()
		{
			if( current != null)
			{
				current.Destroy();
			}

			current= this;
			
			_leftPart = new InGameHUD_Container_Left();
			_leftPart.Initialize();
			
			_rightPart = new InGameHUD_Container_Right();
			_rightPart.Initialize();
			
			_hitMask = new HUDHitMask();
			
			_miniMap = new HUDMiniMap();
			
			// The timer counts down the level's Time where the level sets one, else it shows the level's time.
			LevelLogic level = LevelLogic.current;
			// A TimeLimit of 90 gives a 90-second countdown, and fractional limits are truncated.
			if( level.levelDef.TimeLimit > 0)
			{
				_countDown = new HUDTimerCountDown((int)level.levelDef.TimeLimit);
			}
			HUDTimer.current.source = _countDown != null ? (object)_countDown : level;
		}
		
		public void Update()
		{
			_rightPart.Update();
			
			_hitMask.Update();
			
			HUDTimer.current.Update();
			HUDAttribute.current.Update();
		}
		
		public void Destroy()
		{
			// current is cleared first, so the HUD is no longer reachable through it during
			// teardown.
			current = null;
			_leftPart.Destroy();
			_rightPart.Destroy();
			_miniMap.Destroy();
			// Reading current builds a fresh instance if none exists, which is then destroyed at
			// once.
			HUDTimer.current.Destroy();
			HUDAttribute.current.Destroy();
			ApplicationManager.Stop(_countDown);
			
			if( _hitMask != null)
				_hitMask.Destroy();
			
			TalriNo.instance().destroyGui("introStep");
			TalriNo.instance().destroyGui("IntroFadeIn");
			TalriNo.instance().destroyGui("IntroBig");
			
			if( DialogueView.current != null)
				ApplicationManager.Stop(DialogueView.current);
		}
	}
}

/*
 * Drives an intro as a small state machine over _stepIndex, _stepTime and _fadePanel, and the
 * caller must call Update once a frame. CreateFromDef enters step zero at once, so that step's GUI
 * exists before the first Update. With no steps, the view has already ended and raised OnEnd
 * before it is returned, so no handler can catch that. Every GUI element is named under one of
 * three group prefixes, so ClearStep and DestroyAll remove them by group.
 */
using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// Plays the steps of an IntroDef one after the other: fades, big titles, dialogue boxes at the bottom of
	/// the screen, splash bars and pauses. A step ends after its Duration (text steps also give ExtraTime to
	/// read) or, where it allows it, when the player presses OK. OnEnd is raised after the last step.
	/// </summary>
	public class IntroView
	{
		public delegate void IntroEvent();
		
		public event IntroEvent OnEnd;
		
		public const string GROUP_STEP = "introStep";
		public const string GROUP_FADE = "IntroFadeIn";
		public const string GROUP_BIG = "IntroBig";
		
		protected IntroDef _def;
		/// <summary>
		/// Starts at -1 so the first NextStep lands on step 0.
		/// </summary>
		protected int _stepIndex = -1;
		protected float _stepTime = 0;
		protected bool _ended = false;
		protected TalriNoPanel _fadePanel;
		
		public static IntroView CreateFromFile(string introDefFile)
		{
			return CreateFromDef(SyderRetroDef.Self.GetIntroDef(introDefFile));
		}
		
		public static IntroView CreateFromDef(IntroDef def)
		{
			IntroView view = new IntroView();
			view._def = def;
			view.NextStep();
			return view;
		}
		
		protected IntroStep currentStep
		{
			get
			{
				// Gives null when there are no steps or the index has run past the end, and
				// NextStep takes that as the end of the intro.
				return _def.steps != null && _stepIndex >= 0 && _stepIndex < _def.steps.Length ? _def.steps[_stepIndex] : null;
			}
		}
		
		protected static bool IsText(IntroStep step)
		{
			return step.Mode == IntroStep.MODE_BIG || step.Mode == IntroStep.MODE_SMALL || step.Mode == IntroStep.MODE_SPLASH;
		}
		
		protected void NextStep()
		{
			// Clears the step and big-title groups but not the fade group. _fadePanel is dropped,
			// so a panel left on screen is no longer faded.
			ClearStep();
			_stepIndex++;
			_stepTime = 0;
			IntroStep step = currentStep;
			if(step == null)
			{
				_ended = true;
				if(OnEnd != null)
				{
					OnEnd();
				}
				return;
			}
			// A step may set both flags; the game is then paused and resumed in that order, before
			// the step is shown.
			if(step.Pause)
			{
				SyderRetroGame.current.Pause();
			}
			if(step.Resume)
			{
				SyderRetroGame.current.Resume();
			}
			ShowStep(step);
		}
		
		protected void ShowStep(IntroStep step)
		{
			// Title and Text are localization keys. An empty key gives an empty string without a
			// lookup, which the splash join below relies on.
			string title = string.IsNullOrEmpty(step.Title) ? string.Empty : Localization.Self.Get(step.Title);
			string text = string.IsNullOrEmpty(step.Text) ? string.Empty : Localization.Self.Get(step.Text);
			switch(step.Mode)
			{
			case IntroStep.MODE_FADEIN:
			case IntroStep.MODE_FADEOUT:
				// A full-screen panel whose alpha Fade sets each frame. It does not gather clicks,
				// so clicks pass through it.
				_fadePanel = TalriNoPanel.create(GROUP_FADE + ".fade", 0, 0, Screen.width, Screen.height);
				_fadePanel.setSkin("IntroFadeIn");
				_fadePanel.gatherClicks = false;
				Fade();
				break;
			case IntroStep.MODE_BIG:
				TalriNoLabel big = TalriNoLabel.create(GROUP_BIG + ".title", title, 0, -40, null, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
				big.setSkin("karnivore64Middle");
				TalriNoLabel bigText = TalriNoLabel.create(GROUP_BIG + ".text", text, 0, 40, null, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
				bigText.setSkin("karnivore28");
				break;
			case IntroStep.MODE_SPLASH:
				TalriNoPanel bar = TalriNoPanel.create(GROUP_STEP + ".splash", 0, 0, Screen.width, 96, null, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Left);
				bar.setSkin("IntroBottomPanel");
				// The space is added only when both parts are non-empty: "Level 1" and "Start"
				// give "Level 1 Start", and an empty title gives just the text.
				TalriNoLabel splash = TalriNoLabel.create(GROUP_STEP + ".splashText", title + (title.Length > 0 && text.Length > 0 ? " " : string.Empty) + text, 0, 0, bar, TalriNoComponent.Align.Middle, TalriNoComponent.Align.Middle);
				splash.setSkin("IntroBottomPanelText");
				break;
			case IntroStep.MODE_SMALL:
				Texture2D image = string.IsNullOrEmpty(step.Image) ? null : ResourcesManager.Self.LoadGUITexture(step.Image);
				// Integer arithmetic: a 1280-pixel screen gives 2560 / 3 = 853.
				int width = Screen.width * 2 / 3;
				if(image != null)
				{
					DialoguePanel.create(GROUP_STEP + ".dialogue", image, title, text, 0, 32, width, 160, 1f, step.ImageSide, null, TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Middle);
				}
				else
				{
					TalriNoPanel panel = TalriNoPanel.create(GROUP_STEP + ".dialogue", 0, 32, width, 160, null, TalriNoComponent.Align.Bottom, TalriNoComponent.Align.Middle);
					panel.setSkin("PanelComplexDialogue");
					TalriNoLabel.create(GROUP_STEP + ".dialogue_title", title, 48, 8, panel).setSkin("PanelComplexDialogue_Title");
					TalriNoLabel.create(GROUP_STEP + ".dialogue_text", text, 28, 48, panel).setSkin("PanelComplexDialogue_Text");
				}
				break;
			}
		}
		
		/// <summary>
		/// A fade in goes from the screen covered to clear, a fade out the other way.
		/// </summary>
		protected void Fade()
		{
			IntroStep step = currentStep;
			// A Duration of 0 or float.MaxValue gives share 1 at once. With Duration 2 and
			// _stepTime 0.5, share is 0.25, so a fade in has alpha 0.75 and a fade out 0.25.
			float share = step.Duration > 0 && step.Duration < float.MaxValue ? Mathf.Clamp01(_stepTime / step.Duration) : 1;
			float alpha = step.Mode == IntroStep.MODE_FADEIN ? 1 - share : share;
			_fadePanel.setColor(new Color(0, 0, 0, alpha));
		}
		
		protected void ClearStep()
		{
			TalriNo.instance().destroyGui(GROUP_STEP);
			TalriNo.instance().destroyGui(GROUP_BIG);
			_fadePanel = null;
		}
		
		public void Update()
		{
			IntroStep step = currentStep;
			if(_ended || step == null)
			{
				return;
			}
			_stepTime += Time.deltaTime;
			if(_fadePanel != null)
			{
				Fade();
			}
			// Text steps add ExtraTime: Duration 3 and ExtraTime 2 end the step after 5 seconds
			// unless it is skipped.
			float length = step.Duration + (IsText(step) ? step.ExtraTime : 0);
			// OnOk is queried only for steps that allow skipping, because && short-circuits.
			bool skipped = step.UserCanSkip && telvaTro.Accessibiliy.AccessibilityManager.currentKeyb.OnOk();
			if(skipped || _stepTime >= length)
			{
				// A fade-in panel ends at alpha 0 and is kept after its step. The end of any other
				// step, a fade out included, removes whatever fade panel is on screen.
				if(step.Mode != IntroStep.MODE_FADEIN)
				{
					TalriNo.instance().destroyGui(GROUP_FADE);
				}
				NextStep();
			}
		}
		
		/// <summary>
		/// Takes off the current step; a fade in stays until DestroyAll.
		/// </summary>
		public void Destroy()
		{
			// Setting _ended stops Update, so no further step runs and OnEnd is not raised.
			_ended = true;
			ClearStep();
		}
		
		public void DestroyAll()
		{
			Destroy();
			TalriNo.instance().destroyGui(GROUP_FADE);
		}
	}
}

/*
 * Shows a single-step splash intro with a title, text and duration, as a process that runs even
 * while the game is paused. The constructor builds the intro definition, creates the IntroView,
 * subscribes to its end event and starts itself. Each update forwards to the intro view, and when
 * the intro ends the handler unsubscribes and stops the process.
 */
using telvaTro.Processes;
using UnityEngine;

namespace SyderRetro
{
	public class SplashView: Process 
	{	
		// Properties
		protected IntroView _introView;
		
		// Constructor
		public SplashView( string topText, string bottomText, string time )
		{
			_ignorePause = true;
			IntroDef def = new IntroDef();
			def.steps = new IntroStep[ 1 ];
			IntroStep stepDef = new IntroStep();
			stepDef.ID = "1";
			stepDef.Mode = IntroStep.MODE_SPLASH;
			stepDef.Title = topText;
			stepDef.Text = bottomText;
			// time must parse as a float, or float.Parse throws before the view is created or the
			// process started.
			stepDef.Duration = float.Parse( time );
			def.steps[ 0 ] = stepDef;
			_introView = IntroView.CreateFromDef(def);
			_introView.OnEnd += hIntroEnd;
			ApplicationManager.Run(this);
		}
		
		// Update
		public override void Update()
		{
			base.Update ();
			if( _introView != null )
				_introView.Update();
		}

		public override void Destroy ()
		{
			_introView.OnEnd -= hIntroEnd;
			if( _introView != null )
				_introView.Destroy();
			base.Destroy ();
		}
		
		// Intro End
		public void hIntroEnd()
		{
			_introView.OnEnd -= hIntroEnd;
			ApplicationManager.Stop (this);
		}
	}
}

/*
 * Starting a dialogue stops any running one, then runs the new view as a process with pause
 * ignored; each update advances its intro view, whose end event stops the process, and Destroy
 * releases the intro view.
 */
using telvaTro.Processes;

namespace SyderRetro
{
	/// <summary>
	/// An intro def played as dialogue during the level; it stops when its last step ends.
	/// </summary>
	public class DialogueView : IProcess
	{
		public static DialogueView current;
		
		protected IntroView _introView;
		
		public static DialogueView CreateFromFile(string introDefFile)
		{
			if(current != null)
			{
				ApplicationManager.Stop(current);
			}
			DialogueView view = new DialogueView();
			view._introView = IntroView.CreateFromFile(introDefFile);
			view._introView.OnEnd += view.hIntroEnd;
			current = view;
			ApplicationManager.Run(view);
			return view;
		}
		
		public bool ignorePause
		{
			get
			{
				return true;
			}
		}
		
		protected void hIntroEnd()
		{
			ApplicationManager.Stop(this);
		}
		
		public void Initialize()
		{
		}
		
		public void Update()
		{
			_introView.Update();
		}
		
		public void Destroy()
		{
			_introView.Destroy();
			// A newer dialogue may already have replaced current in CreateFromFile before this one
			// is destroyed, so only clear it if it is still this.
			if(current == this)
			{
				current = null;
			}
		}
	}
}

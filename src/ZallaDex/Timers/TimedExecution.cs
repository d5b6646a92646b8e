using System;

namespace ZallaDex.Timers
{
	/// <summary>
	/// Frame-driven timer; call once per frame with Time.deltaTime. One instance keeps a single
	/// elapsed counter, so do not share it between schedules.
	/// </summary>
	public class TimedExecution
	{
		private float	elapsed;
		// how many times this has been executed
		protected int	pass;
			
		public delegate void TimedDelegate();
		
		/// <summary>
		/// Execute the toCall function only every msec milliseconds.
		/// </summary>
		/// <param name='msec'>
		/// Rate of execution in milliseconds
		/// </param>
		/// <param name='deltaTime'>
		/// Delta time in seconds
		/// </param>
		/// <param name='toCall'>
		/// Delegate of the function to execute
		/// </param>
		public bool ExecuteEvery(int msec, float deltaTime, TimedDelegate toCall)
		{
			elapsed += deltaTime;
			
			if (elapsed*1000 >= msec)
			{
				// Keeps the overshoot: with 100 ms and 0.12 s elapsed it becomes 0.02, so the next call
				// comes that much sooner and the rate holds.
				elapsed -= msec/1000f;
                toCall();
				
				return true;
			}
			
			return false;
		}
		
		/// <summary>
		/// Swaps the execution of one delegate and another one every number of milliseconds
		/// </summary>
		/// <param name='msec'>
		/// Execution rate.
		/// </param>
		/// <param name='deltaTime'>
		/// Delta time in seconds
		/// </param>
		/// <param name='toCallFirst'>
		/// To call first.
		/// </param>
		/// <param name='toCallSecond'>
		/// To call second.
		/// </param>
		public bool ToggleEvery(int msec, float deltaTime, TimedDelegate toCallFirst, TimedDelegate toCallSecond)
		{
			elapsed += deltaTime;
			
			// At most one call fires per invocation, even if several periods passed.
			if (elapsed*1000 >= msec)
			{
				elapsed -= msec/1000f;
				
				// Even passes call the first delegate, odd passes the second, starting with the
				// first.
				if (pass % 2 == 0)
				{
					toCallFirst();
				}
				else
				{
					toCallSecond();
				}
				
				pass++;
				
				return true;
			}
			
			return false;
		}
	}
}

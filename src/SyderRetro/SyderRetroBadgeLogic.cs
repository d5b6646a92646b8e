namespace SyderRetro
{
	/// <summary>
	/// A badge earned at the end of a level: Check tells whether it is earned, Compute applies it to the score.
	/// </summary>
	public abstract class SyderRetroBadgeLogic
	{
		/// <summary>
		/// The sum and the multiplier reached by the badges processed last; WIN tells whether the level was won.
		/// </summary>
		public static float LASTSUM = 0;
		public static float LASTMUL = 1;
		public static bool WIN = false;
		
		public virtual bool Check()
		{
			return false;
		}
		
		public abstract float Compute(float val);
		
		/// <summary>
		/// 0 for multiplier badges, so their icon shows no "+".
		/// </summary>
		public virtual float GetValueToSum()
		{
			return 0;
		}
		
		public virtual float GetValueToMul()
		{
			return 1;
		}
	}
}

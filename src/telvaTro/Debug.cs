namespace telvaTro
{
	/// <summary>
	/// The framework's logging, forwarded to the engine console.
	/// </summary>
	public static class Debug
	{
		public class Logger
		{
		}
		
		public static void Log(object message)
		{
			UnityEngine.Debug.Log(message);
		}
		
		public static void LogWarning(object message)
		{
			UnityEngine.Debug.LogWarning(message);
		}
		
		public static void LogError(object message)
		{
			UnityEngine.Debug.LogError(message);
		}
	}
}

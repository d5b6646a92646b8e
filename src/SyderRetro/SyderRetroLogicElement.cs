/*
 * Declares a class with no fields and only an empty parameterless constructor.
 */
namespace SyderRetro
{
	public class SyderRetroLogicElement
	{
		public SyderRetroLogicElement ()
		{
			
		}
		
		
	}
}

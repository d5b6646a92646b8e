/*
 * Resolves names used by scripts to runtime objects by prefix. "CURRENT_LEVEL" returns the active
 * LevelLogic. "$" looks up a service by the rest of the name. "^" turns the rest into a type name,
 * with "|" standing for ".", and looks up the service of that type.
 */
using UnityEngine;
using telvaTro.XMLScript;
using SyderRetro;

public class ScriptApplicationManagerLocator : IScriptExternalLocator 
{
	
	public ScriptApplicationManagerLocator ()
	{
	}
	
	
	public object GetObject ( string objectName )
	{
		object result = null;			
		
		if ( objectName.StartsWith( "CURRENT_LEVEL" ) )
		{
			return LevelLogic.current;
		}
		
		if ( objectName.StartsWith("*") )
		{
		}	
		
		if ( objectName.StartsWith("$") )
		{
			result			 = ApplicationManager.Services.Get( objectName.Replace( "$", string.Empty ) );
		}		
		
		if ( objectName.StartsWith( "^" ) )
		{
			string strippedName = objectName.Replace( "^", string.Empty );
			strippedName		= strippedName.Replace( "|", "." );
			System.Type type	= ReflectionUtils.GetTypeUsingAssembly( strippedName, this );
			result				= ApplicationManager.Services.Get( type );
		}	

		
		// Only unresolved names that contain a dot report a script error; other unresolved names
		// return null without a message.
		if ( result == null && objectName.Contains( "." ) )
		{
			ScriptManager.Error( "Can't find '" + objectName + @"' reference" );
		}
		
		return result;
	}
	
}

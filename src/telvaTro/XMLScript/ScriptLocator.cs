using System.Collections.Generic;

namespace telvaTro.XMLScript
{
	/// <summary>
	/// Resolves the object names that scripts use: aliases first, then THIS and PARENT, then every external locator.
	/// </summary>
	public class ScriptLocator
	{
		private List<IScriptExternalLocator> _externals = new List<IScriptExternalLocator>();
		private Dictionary<string, string> _aliases = new Dictionary<string, string>();
		
		public void AddExternalLocator(IScriptExternalLocator locator)
		{
			if(!_externals.Contains(locator))
			{
				_externals.Add(locator);
			}
		}
		
		public void AddAlias(string name, string value)
		{
			_aliases[name] = value;
		}
		
		/// <summary>
		/// A name is an object name followed by member names, separated by '.'.
		/// </summary>
		public object GetObject(string name, object owner)
		{
			string[] path = name.Split('.');
			string head = path[0];
			string alias;
			int guard = 0;
			while(_aliases.TryGetValue(head, out alias) && guard++ < 16)
			{
				string[] aliased = alias.Split('.');
				string[] joined = new string[aliased.Length + path.Length - 1];
				aliased.CopyTo(joined, 0);
				System.Array.Copy(path, 1, joined, aliased.Length, path.Length - 1);
				path = joined;
				head = path[0];
			}
			
			object result = null;
			if(head == "THIS")
			{
				result = owner;
			}
			else if(head == "PARENT")
			{
				result = ReflectionUtils.GetMember(owner, "Parent");
			}
			else
			{
				foreach(IScriptExternalLocator locator in _externals)
				{
					result = locator.GetObject(head);
					if(result != null)
					{
						break;
					}
				}
			}
			
			for(int i = 1; i < path.Length && result != null; i++)
			{
				result = ReflectionUtils.GetMember(result, path[i]);
			}
			return result;
		}
	}
}

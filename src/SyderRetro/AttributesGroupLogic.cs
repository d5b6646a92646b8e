/*
 * Keeps named AttributeLogic instances built from an AttributeGroupDef. _all holds every
 * attribute, and _floats holds those of type "Float" plus any added through SetFloat. GetAttribute
 * creates a missing name on demand as a Float attribute with value 0 and stores it in _all only.
 * As a result, the arithmetic setters, CopyFrom and Unserialize can add entries that GetFloat,
 * which reads _floats alone, still reports as absent and answers with its default.
 */
namespace  SyderRetro{
	
	using System.Collections.Generic;
	
	
	public class AttributesGroupLogic
	{
		protected Dictionary<string,AttributeLogic> _floats = new Dictionary<string, AttributeLogic>();
		protected Dictionary<string,AttributeLogic> _all = new Dictionary<string, AttributeLogic>();

		public static AttributesGroupLogic CreateFromDef(AttributeGroupDef def){
			AttributesGroupLogic attributesGroup = new AttributesGroupLogic();
			if(def!=null){
				// A non-null def must also have a non-null attributeList.
				for(int i=0;i<def.attributeList.Count;i++){
					AttributeLogic attrLogic = AttributeLogic.CreateFromDef(def.attributeList[i]);
					
					attributesGroup.AddAttribute(attrLogic);
				}
			}
			return attributesGroup;
		}
		
		protected void AddAttribute(AttributeLogic attributeInstance){
			// A later entry with the same name replaces the earlier one in both dictionaries.
			_all[attributeInstance.name] = attributeInstance;
			if(attributeInstance.type=="Float")  _floats[attributeInstance.name] = attributeInstance;
		}

		public AttributeLogic GetAttribute(string attributeName){
			if(!_all.ContainsKey(attributeName)){
				AttributeDef def = new AttributeDef();
				def.name = attributeName;
				def.typeString = "Float";
				def.valueString = "0";
				
				AttributeLogic newAttr = AttributeLogic.CreateFromDef(def);
				newAttr.floatValue = 0;
				
				_all[attributeName] = newAttr;
			}
			return _all[attributeName];
		}
		
		public bool HasAttribute(string attributeName){
			return _all.ContainsKey(attributeName);
		}
		
		public string GetString(string attributeName, string val){
			// Returns the definition text, not the current value. An attribute created by
			// GetAttribute with no def entry answers "0" however often it has been changed.
			if(_all.ContainsKey(attributeName)) return GetAttribute(attributeName).def.valueString;
			return val;
		}


		public float GetFloat(string attributeName, float defaultValue){
			// Only _floats is consulted, so a name created through GetAttribute alone returns
			// defaultValue here.
			if(_floats.ContainsKey(attributeName)) return _floats[attributeName].floatValue;
			return defaultValue;
		}

		public void SetFloat(string attributeName, float val){
		    // A new entry is the group's attribute of that name, so HasAttribute, Serialize and
		    // CopyFrom see it too.
		    if (!_floats.ContainsKey(attributeName))
		    {
		        _floats[attributeName] = GetAttribute(attributeName);
		    }
            _floats[attributeName].floatValue = val;
		}
		
		public string GetFloatAsString(string attributeName, string defaultString)
		{
			// defaultString is parsed even when the attribute exists, so it must be valid float
			// text or float.Parse throws. With hp at 12.5, GetFloatAsString("hp", "5") gives
			// "12.5".
			return string.Empty + GetFloat(attributeName, float.Parse(defaultString));
		}
			
		
		/// <summary>
		/// RevertToDef resets only Float attributes; attributes that GetAttribute created return to
		/// 0.
		/// </summary>
		public void RevertAllAttributesToDef(){
			foreach(AttributeLogic attr in _all.Values){
				attr.RevertToDef();
			}
		}

		public void CopyFrom(AttributesGroupLogic otherAttriubuteGroup)
		{
			foreach(AttributeLogic otherAttr in otherAttriubuteGroup._all.Values){
				string name = otherAttr.def.name;
				// Matches by the other attribute's def name and creates any attribute missing
				// here.
				GetAttribute(name).SetFloat(otherAttr.floatValue);
			}
		}
		
		public void CopyFromAddingFloatValues(AttributesGroupLogic otherAttriubuteGroup)
		{
			foreach(AttributeLogic otherAttr in otherAttriubuteGroup._all.Values){
				string name = otherAttr.def.name;
				// Adds onto the existing value. For example, 3 here plus 2 in the other group
				// leaves 5.
				GetAttribute(name).AddFloat(otherAttr.floatValue);
			}
		}

		public void AddToAttribute(string attributeName, string val)
		{
			// The operand text is parsed by ScriptUtils.float_Parse, which expects a dot as the
			// decimal separator.
			GetAttribute(attributeName).floatValue = GetAttribute(attributeName).floatValue + telvaTro.XMLScript.ScriptUtils.float_Parse(val);
		}	

		public void SubFromAttribute(string attributeName, string val)
		{
			GetAttribute(attributeName).floatValue = GetAttribute(attributeName).floatValue - telvaTro.XMLScript.ScriptUtils.float_Parse(val);
		}	

		public void MulAttribute(string attributeName, string val)
		{
			GetAttribute(attributeName).floatValue = GetAttribute(attributeName).floatValue * telvaTro.XMLScript.ScriptUtils.float_Parse(val);
		}	

		public void DivAttribute(string attributeName, string val)
		{
		    // Only text that trims to exactly "0" is skipped. "0.0" still reaches the division,
		    // where float division gives infinity or NaN instead of throwing.
		    if (val.Trim() == "0") return;
			GetAttribute(attributeName).floatValue = GetAttribute(attributeName).floatValue / telvaTro.XMLScript.ScriptUtils.float_Parse(val);
		}	
		
		public void SetAttribute(string attributeName, string val)
		{
			GetAttribute(attributeName).floatValue = telvaTro.XMLScript.ScriptUtils.float_Parse(val);
		}	
		
		public string Serialize(){
			string str = string.Empty;
			foreach(AttributeLogic attr in _all.Values){
				// Each value is written with float's default formatting and ends with a semicolon,
				// for example "hp=12.5;ammo=3;".
				str += attr.name + "=" + attr.floatValue + ";";
			}
			return str;
		}
		
		public void Unserialize(string str){
			Dictionary<string,string> kvPairs = CommonUtils.GetKeyValueFromCSV(str);
			
			foreach(string key in kvPairs.Keys){
				// Uses float.Parse, which follows the current culture, unlike the setters above,
				// and creates any name not yet present.
				GetAttribute(key).floatValue = float.Parse(kvPairs[key]);
			}
		}
		
		public override string ToString()
		{
			string str = "[ATTRIBUTES]\n";
			foreach(AttributeLogic attr in _all.Values){
				str += string.Empty + attr.name + ":" + attr.floatValue + "\n";
			}
			
			return str;
		}
	}
}

namespace  SyderRetro{
	
	
	
	// generic class for attribute
	public class AttributeLogic
	{
	
		/// <summary>
		/// Raised only when the value actually changes, with the old and new values.
		/// </summary>
		public	delegate	void						AttributeEvent(float oldValue, float newValue);
		public				AttributeEvent 		OnValueChange;
		
		public AttributeDef def;
		public string name;
		public string type;

		protected float 		_floatValue;  // temporal value, like ammoCount,
		protected float			_originalFloatValue;
		/// <summary>
		/// Start inverted so the first assigned value sets both the reached max and min.
		/// </summary>
		protected float			_maxFloatValue   = float.MinValue;
		protected float			_minFloatValue   = float.MaxValue;
		
		

		public static AttributeLogic CreateFromDef(AttributeDef def){
			AttributeLogic logic = new AttributeLogic(); 
			logic.def = def;
			logic.Initialize();
			return logic;
		}
		
		
		public float floatValue
		{
			get{
				return _floatValue;
			}
			set{
				var oldValue = _floatValue;
				_floatValue = value;
				// Assigning an equal value raises no event; the reached range takes in every value.
				if(oldValue!=_floatValue){
					if(OnValueChange!=null) OnValueChange(oldValue, _floatValue);
				}
				if(_floatValue>_maxFloatValue) _maxFloatValue = _floatValue;
				if(_floatValue<_minFloatValue) _minFloatValue = _floatValue;
			}
		}

		public float originalFloatValue
		{
			get{
				return _originalFloatValue;
			}
		}

		public float maxReachedFloatValue
		{
			get{
				return _maxFloatValue;
			}
		}
		
		public float minReachedFloatValue
		{
			get{
				return _minFloatValue;
			}
		}

		public void Initialize()
		{
			name = def.name;
			type = def.typeString;
			// Sets the value through the property, so reached min and max include the def value.
			RevertToDef();
		}

		public void RevertToDef()
		{
			// Only "Float" attributes are reset; other types keep their value. The value is written
			// with a dot, and bad text throws.
			if(type=="Float")
			{
				_originalFloatValue = telvaTro.XMLScript.ScriptUtils.float_Parse(def.valueString);
				floatValue = _originalFloatValue;
			}
		}

		public void SetFloat(float val)
		{
			floatValue = val;
		}

		public void AddFloat(float val)
		{
			floatValue = floatValue + val;
		}

		public void SubFloat(float val)
		{
		    floatValue = floatValue - val;
		}
	}
}

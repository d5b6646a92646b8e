/*
 * Shows one attribute's value as large centred text, built by filling a template with the value. A
 * single shared instance is created on first access to current. StartObserve moves the change
 * subscription from any previous attribute to the new one. Each change event then rewrites the
 * text. Destroy unsubscribes, clears and destroys the text, and resets the shared instance so the
 * next access builds a new one.
 */
using System;
using UnityEngine;

using telvaTro.GUI3D;
using telvaTro.Geometry3D;
using telvaTro.Shaders;
using telvaTro.Processes;

namespace SyderRetro
{
	public class HUDAttribute : GUI3DGadget
	{
		protected static HUDAttribute _current;
		
		public HUDAttribute()
		{
			InitGUILayerIfNotExists();
			
			// The text is centred horizontally at y 128 with size 26, then its transform is scaled
			// fivefold.
			_timeText = GUI3DCommonFactory.TextCenter( Screen.width/2f,128,26,string.Empty);
			_timeText.GameObject.transform.localScale *= 5;
		}
		
		public static HUDAttribute current
		{
			get
			{	
				if( _current == null )
				{
					_current = new HUDAttribute();
				}
				
				return _current;
			}
		}
		
		/// <summary>
		/// The old subscription is removed first so a previously observed attribute can no longer
		/// overwrite the text. attribute must not be null, and nothing is shown until its first
		/// change event.
		/// </summary>
		public void StartObserve(string stringWithSpecifier,AttributeLogic attribute)
		{
			if( _attribute != null )
			{
				_attribute.OnValueChange = _attribute.OnValueChange - new AttributeLogic.AttributeEvent(hAttributeChange);
			}
			
			_attribute = attribute;
			_stringWithSpecifier = stringWithSpecifier;
			
			_attribute.OnValueChange = _attribute.OnValueChange + new AttributeLogic.AttributeEvent(hAttributeChange);
		}
		
		#region Life and death
		public void Update()
		{
		}
		
		public void hAttributeChange(float oldValue, float newValue)
		{
			if( _attribute == null)
			{
				return;
			}
			
			// Every "%" in the template becomes the new value's default float text, so "Score: %"
			// with 12.5 gives "Score: 12.5".
			SetText( _stringWithSpecifier.Replace("%",string.Empty + newValue) );
		}
		
		private void SetText(string src)
		{
			_timeText.text = src;
		}
		
		public override void Destroy ()
		{
			if( _attribute != null )
			{
				_attribute.OnValueChange = _attribute.OnValueChange - new AttributeLogic.AttributeEvent(hAttributeChange);
			}
			
			SetText(string.Empty);
			_timeText.Destroy();
			_current = null;
			
			base.Destroy();
		}
		#endregion
		
		#region Internal data
		protected GUI3DTextPrefab _timeText;
		protected AttributeLogic _attribute;
		protected string _stringWithSpecifier;
		#endregion
	}
}

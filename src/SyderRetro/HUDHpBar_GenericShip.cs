/*
 * Shows a non-player ship's health as a TalriNo energy bar with the ship's name as a label, both
 * sliding in from the left over one second. Each instance claims a screen row from the static
 * usedRows list, which sets its y. A static counter keeps the GUI component names unique. The
 * health subscription starts on the first Update. Destroy frees the row, unsubscribes, and
 * destroys both components by name.
 */
using UnityEngine;

using telvaTro.GUI3D;
using telvaTro.Geometry3D;
using telvaTro.Shaders;

namespace SyderRetro
{
	public class HUDHpBar_GenericShip : GUI3DGadget
	{
		#region Internal data
		protected AttributeLogic _shipHealth;
		protected float _shipHealthMax;
		protected GenericLogicShip _shipLogic;
		#endregion 
		
		public HUDHpBar_GenericShip(GenericLogicShip shipLogic)
		{
			this._shipLogic = shipLogic;
			
			// Parametri: the first free row, so a bar never lands on one still showing.
			while (usedRows.Contains(_row)) _row++;
			usedRows.Add(_row);
			// Rows are 70 units apart starting at 128, so row 0 sits at y 128 and row 1 at y 198.
			int posY = 128 + _row * 70;
			int posXFrom = -300;
			int posXTo = -10;
			
			// The counter goes up after every construction and is never lowered, so two bars for
			// ships with the same ID still get different names.
			_guiBarName = "energy"+shipLogic.Def.ID+string.Empty+instanceNameCounter;
			_guiBar =  SimpleEnergyBar.create("LGui."+_guiBarName,posXFrom,posY);
			
			label = TalriNoLabel.create("LGui."+_guiBarName+"_label",string.Empty+this._shipLogic.shipDef.Name, posXTo,posY-2, null, TalriNoComponent.Align.Top, TalriNoComponent.Align.Left);
			label.setSkin("karnivore16Top");
			
			instanceNameCounter++;
			
			
			// Over one second with InOutCubic, the bar eases from x -300 to -103 and the label
			// from -10 to 79, each writing the truncated value.
			Easing.easeFloat(posXFrom,-100 - 3,1f,EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val){
				if(this._guiBar != null)
				{
					this._guiBar.x = (int)val;
				}
			});
			Easing.easeFloat(posXTo,100 - 21,1f,EasingType.InOutCubic).setOnEasingProgressFloat(delegate(Easing es, float val){
				if(this.label != null)
				{
					this.label.x = (int)val;
				}
			});
		}
		
		private static int instanceNameCounter = 0;
		private static System.Collections.Generic.List<int> usedRows = new System.Collections.Generic.List<int>();
		protected int _row;
		public void Update()
		{
			InitShipHealthPointers();
		}
		
		public override void Destroy ()
		{
			// Frees this row for the next bar, and stops following the ship's health.
			usedRows.Remove(_row);
			if( _shipHealth != null)
			{
				_shipHealth.OnValueChange = _shipHealth.OnValueChange - new AttributeLogic.AttributeEvent(hHealthValueChanged);
			}
			
			if( TalriNo.instance() != null)
			{
				TalriNo.instance().destroyGuiComponent("LGui",_guiBarName);
				TalriNo.instance().destroyGuiComponent("LGui",_guiBarName+"_label");
			}
			
			base.Destroy ();
		}
		
		protected void InitShipHealthPointers()
		{
			if( _shipHealth == null)
			{
				// Runs once, because _shipHealth stays set afterwards.
				_shipHealth = _shipLogic.attributes.GetAttribute("Health");
				_shipHealthMax = _shipHealth.def.maxFloatValue;
				_shipHealth.OnValueChange = _shipHealth.OnValueChange + new AttributeLogic.AttributeEvent(hHealthValueChanged);
				// Called once with the current value so the bar shows the right level before any
				// change.
				hHealthValueChanged(_shipHealth.floatValue,_shipHealth.floatValue);
			}
		}
		
		public void hHealthValueChanged(float oldValue, float currentValue)
		{
			if( _shipHealth != null)
			{
				// For example, 40 of a 160 maximum gives setHealth(0.25).
				float percentual = _shipHealth.floatValue / _shipHealthMax;
				_guiBar.setHealth(percentual);
			}
		}
		protected TalriNoLabel label;
		protected string _guiBarName;
		protected SimpleEnergyBar _guiBar;
	}
}

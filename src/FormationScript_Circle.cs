using UnityEngine;
using SyderRetro;

/// <summary>
/// Ships spread on a circle of CircleRadius, CircleDegree degrees apart from CircleAngle, turning in
/// CircleDirection.
/// </summary>
public class FormationScript_Circle : FormationScript
{
	protected float _radius;
	protected float _angle;
	protected float _direction;
	
	public override void SetUpFormation()
	{
		base.SetUpFormation();
		_radius = float.Parse(GetTemplateParam(FormationDef.PARAM_CIRCLE_RADIUS, "10"));
		float degree = float.Parse(GetTemplateParam(FormationDef.PARAM_CIRCLE_DEGREE, (360f / Mathf.Max(1, maxIndex)).ToString(System.Globalization.CultureInfo.InvariantCulture)));
		_angle = float.Parse(GetTemplateParam(FormationDef.PARAM_CIRCLE_ANGLE, "0")) + degree * index;
		_direction = float.Parse(GetTemplateParam(FormationDef.PARAM_CIRCLE_DIRECTION, "1"));
	}
	
	/// <summary>
	/// Turns the ship's place by speed degrees and gives its offset from the circle's centre.
	/// </summary>
	public Vector3 Rotate(float speed)
	{
		_angle += speed * _direction;
		float radians = _angle * Mathf.Deg2Rad;
		return new Vector3(Mathf.Cos(radians) * _radius, 0, Mathf.Sin(radians) * _radius) + verticalOffset;
	}
	
	public override Vector3 GetPositionLookUp()
	{
		float radians = _angle * Mathf.Deg2Rad;
		return new Vector3(Mathf.Cos(radians) * _radius, 0, Mathf.Sin(radians) * _radius);
	}
}

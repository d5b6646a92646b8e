using UnityEngine;
using SyderRetro;

/// <summary>
/// Pins each ship to a placeholder object: the one named PlaceHolderName plus the ship's index, under the
/// object named ParentGameObjectName (or anywhere when none is named).
/// </summary>
public class FormationScript_FixedOnGameObject : FormationScript
{
	protected Transform _placeHolder;
	
	public override void SetUpFormation()
	{
		base.SetUpFormation();
		string parentName = GetTemplateParam(FormationDef.PARAM_PARENTGAMEOBJECTNAME, string.Empty);
		string placeHolderName = GetTemplateParam(FormationDef.PARAM_PLACEHOLDERPREFIX, "PlaceHolder") + index;
		GameObject parent = string.IsNullOrEmpty(parentName) ? null : GameObject.Find(parentName);
		_placeHolder = parent != null ? parent.transform.Find(placeHolderName) : null;
		if(_placeHolder == null)
		{
			GameObject found = GameObject.Find(placeHolderName);
			_placeHolder = found != null ? found.transform : null;
		}
	}
	
	public override Vector3 GetMyPosition()
	{
		return _placeHolder != null ? _placeHolder.position - chunkOffset : base.GetMyPosition();
	}
	
	public override void Update()
	{
		base.Update();
		if(_placeHolder != null)
		{
			transform.position = _placeHolder.position;
		}
	}
}

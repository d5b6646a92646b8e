using UnityEngine;
using SyderRetro;

/// <summary>
/// Places one ship of a wave in the wave's formation; the subclasses say where. The ship's CPU mover takes its
/// attributes and direction from here.
/// </summary>
public class FormationScript : MonoBehaviour
{
	public FormationDef def;
	public WaveView wave;
	public GenericViewShip shipView;
	public int index;
	public int maxIndex;
	public string movement;
	public Vector3 verticalOffset = Vector3.zero;
	public CPUMover mover;
	public AttributesGroupLogic attributes;
	public RailView lastRail;
	
	protected Vector3 _chunkOffset = Vector3.zero;
	protected Vector3 _blendFrom;
	protected Vector3 _blendTarget;
	protected float _blendTime = 0;
	protected float _blendElapsed = 0;
	protected bool _placed = false;
	
	/// <summary>
	/// Where the formation starts; once set, a ForcePosition formation puts the ship at its place, and a ship
	/// with no forced direction heads left, into the screen from its right edge.
	/// </summary>
	public Vector3 chunkOffset
	{
		get
		{
			return _chunkOffset;
		}
		set
		{
			_chunkOffset = value;
			_placed = true;
			if(def != null && string.IsNullOrEmpty(def.ForceDirection))
			{
				horizontalDirection = -1;
			}
			if(def != null && def.ForcePosition && mover != null)
			{
				transform.position = _chunkOffset + GetMyPosition();
			}
		}
	}
	
	/// <summary>
	/// The ship's direction: 1 right, -1 left.
	/// </summary>
	public int horizontalDirection
	{
		get
		{
			return shipView.horizontalDirection;
		}
		set
		{
			shipView.ChangeDirection(value);
		}
	}
	
	/// <summary>
	/// The def's attributes, with the ones the wave overrides.
	/// </summary>
	public void SetUpAttributes()
	{
		attributes = AttributesGroupLogic.CreateFromDef(def.attributes);
		foreach(System.Collections.Generic.KeyValuePair<string, string> pair in wave.logic.formationAttributesOverride)
		{
			attributes.SetAttribute(pair.Key, pair.Value);
		}
	}
	
	protected string GetTemplateParam(string key, string defaultValue)
	{
		string value;
		return wave.logic.TemplateParams.TryGetValue(key, out value) ? value : defaultValue;
	}
	
	public virtual void SetUpFormation()
	{
		verticalOffset = new Vector3(0, 0, float.Parse(GetTemplateParam(FormationDef.PARAM_VERTICAL_POSITION, "0"), System.Globalization.CultureInfo.InvariantCulture));
		mover = GetComponent<CPUMover>();
		if(mover != null)
		{
			mover.formation = this;
		}
		if(def.ForceDirection == "left")
		{
			horizontalDirection = -1;
		}
		else if(def.ForceDirection == "right")
		{
			horizontalDirection = 1;
		}
	}
	
	/// <summary>
	/// Whether GetMyPosition is already a place in the world, not one from where the formation starts; the ship
	/// is kept on it.
	/// </summary>
	protected virtual bool placedInWorld
	{
		get
		{
			return false;
		}
	}
	
	/// <summary>
	/// A wave's first formation given no chunk starts from the camera: the mover's start offset puts it at the
	/// screen's edge. One placed in the world lands on its place.
	/// </summary>
	public virtual void Start()
	{
		if(!_placed && _blendTime <= 0 && Camera.main != null)
		{
			chunkOffset = placedInWorld ? Vector3.zero : new Vector3(Camera.main.transform.position.x, 0, 0);
		}
	}
	
	public virtual Vector3 GetMyPosition()
	{
		return GetPositionLookUp() + (mover != null ? mover.GetStartOffset() : Vector3.zero) + verticalOffset;
	}
	
	public virtual Vector3 GetPositionLookUp()
	{
		return Vector3.zero;
	}
	
	/// <summary>
	/// Moves the ship to its new place over the time given; the wave counts the ships that reach it.
	/// </summary>
	public void SetTargetPosition(Vector3 target, float blendSeconds)
	{
		_blendFrom = transform.position;
		_blendTarget = target;
		_blendTime = Mathf.Max(blendSeconds, 0.0001f);
		_blendElapsed = 0;
	}
	
	public virtual void Update()
	{
		if(SyderRetroGame.current.paused)
		{
			return;
		}
		if(_blendTime <= 0)
		{
			if(placedInWorld)
			{
				// Its place moves with what it is on (a turret's point on its capital ship); the mover keeps the height.
				Vector3 place = GetMyPosition();
				transform.position = new Vector3(place.x, transform.position.y, place.z);
			}
			return;
		}
		_blendElapsed += Time.deltaTime;
		transform.position = Vector3.Lerp(_blendFrom, _blendTarget, _blendElapsed / _blendTime);
		if(_blendElapsed >= _blendTime)
		{
			_blendTime = 0;
			wave.numberOfShipReachedFormation++;
		}
	}
}

using UnityEngine;

/// <summary>
/// A value, or a transform along a path, eased over a time. It starts when made, runs every frame (while the
/// game is paused too), reports its progress and, unless it loops, its completion.
/// </summary>
public class Easing
{
	public delegate void ProgressFloat(Easing es, float value);
	public delegate void Complete();
	public delegate void Removed(Easing es);
	
	public event ProgressFloat onEasingProgressFloat;
	public event Complete onEasingComplete;
	public event Removed onEasingRemoved;
	
	/// <summary>
	/// Time into the current loop, and the time a loop takes.
	/// </summary>
	public float elapsed = 0;
	public float easeTime;
	public string group;
	
	protected float _from;
	protected float _to;
	protected float _delay = 0;
	protected EasingType _type;
	protected EasingLoopType? _loop;
	protected string _curveName;
	
	protected Transform _target;
	protected Transform[] _path;
	protected bool _alignWithSpeed;
	protected Transform _lookAt;
	protected Vector3 _lookAtUp = Vector3.up;
	
	public static Easing easeFloat(float from, float to, float duration)
	{
		return easeFloat(from, to, duration, EasingType.Linear, null);
	}
	
	public static Easing easeFloat(float from, float to, float duration, EasingType type)
	{
		return easeFloat(from, to, duration, type, null);
	}
	
	public static Easing easeFloat(float from, float to, float duration, EasingType type, string group)
	{
		Easing easing = new Easing();
		easing._from = from;
		easing._to = to;
		easing.easeTime = duration;
		easing._type = type;
		easing.group = group;
		EasingManager.addEasing(easing);
		return easing;
	}
	
	public static Easing easePath(Transform target, PathScript path, string group)
	{
		return easePath(target, path.GetNodes(), path.duration, group);
	}
	
	/// <summary>
	/// Moves the target through the waypoints, from the first to the last, in the given time.
	/// </summary>
	public static Easing easePath(Transform target, Transform[] waypoints, float duration, string group)
	{
		Easing easing = easeFloat(0, 1, duration, EasingType.InOutCubic, group);
		easing._target = target;
		easing._path = waypoints;
		return easing;
	}
	
	public Easing setOnEasingProgressFloat(ProgressFloat handler)
	{
		onEasingProgressFloat += handler;
		return this;
	}
	
	public Easing setOnEasingComplete(Complete handler)
	{
		onEasingComplete += handler;
		return this;
	}
	
	public Easing setOnEasingRemoved(Removed handler)
	{
		onEasingRemoved += handler;
		return this;
	}
	
	public Easing setDelay(float seconds)
	{
		_delay = seconds;
		return this;
	}
	
	public Easing loopMe(EasingLoopType loop)
	{
		_loop = loop;
		return this;
	}
	
	public Easing setAnimationCurveName(string curveName)
	{
		_curveName = curveName;
		return this;
	}
	
	public Easing alignPathWithSpeed(bool align)
	{
		_alignWithSpeed = align;
		return this;
	}
	
	public Easing lookAt(Transform target, Vector3 up)
	{
		_lookAt = target;
		_lookAtUp = up;
		return this;
	}
	
	/// <summary>
	/// Stops it and takes it away, without completing it.
	/// </summary>
	public void clear()
	{
		EasingManager.removeEasing(this);
	}
	
	internal void removed()
	{
		if(onEasingRemoved != null)
		{
			onEasingRemoved(this);
		}
	}
	
	/// <summary>
	/// The eased share of the way, for a share t of the time.
	/// </summary>
	protected float Ease(float t)
	{
		switch(_type)
		{
		case EasingType.InOutCubic:
			return t < 0.5f ? 4 * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 3) / 2;
		case EasingType.InOutQuintic:
			return t < 0.5f ? 16 * t * t * t * t * t : 1 - Mathf.Pow(-2 * t + 2, 5) / 2;
		case EasingType.OutInQuartic:
			return t < 0.5f ? (1 - Mathf.Pow(1 - 2 * t, 4)) / 2 : (1 + Mathf.Pow(2 * t - 1, 4)) / 2;
		case EasingType.CustomAnimationCurve:
			return EasingManager.evaluateCurve(_curveName, t);
		default:
			return t;
		}
	}
	
	/// <summary>
	/// Advances by dt; false once it has completed.
	/// </summary>
	internal bool Tick(float dt)
	{
		if(_delay > 0)
		{
			_delay -= dt;
			return true;
		}
		elapsed += dt;
		float t = easeTime > 0 ? Mathf.Clamp01(elapsed / easeTime) : 1;
		float value = _from + (_to - _from) * Ease(t);
		if(_path != null && _target != null)
		{
			MoveAlongPath(value);
		}
		if(onEasingProgressFloat != null)
		{
			onEasingProgressFloat(this, value);
		}
		if(t < 1)
		{
			return true;
		}
		if(_loop == EasingLoopType.Loop)
		{
			elapsed = 0;
			return true;
		}
		if(onEasingComplete != null)
		{
			onEasingComplete();
		}
		return false;
	}
	
	protected void MoveAlongPath(float share)
	{
		if(_path.Length == 0)
		{
			return;
		}
		float along = Mathf.Clamp01(share) * (_path.Length - 1);
		int index = Mathf.Min(Mathf.FloorToInt(along), _path.Length - 1);
		Vector3 from = _path[index].position;
		Vector3 to = _path[Mathf.Min(index + 1, _path.Length - 1)].position;
		Vector3 position = Vector3.Lerp(from, to, along - index);
		if(_alignWithSpeed && (position - _target.position).sqrMagnitude > 0)
		{
			_target.rotation = Quaternion.LookRotation(position - _target.position);
		}
		_target.position = position;
		if(_lookAt != null)
		{
			_target.LookAt(_lookAt, _lookAtUp);
		}
	}
}

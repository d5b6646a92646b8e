/*
 * Switches engine exhaust particles on and off to match how the ship moves. Start finds every
 * engine node in the hierarchy. Update measures the ship's movement since the last frame; on a
 * change of horizontal direction it stops all engines, spawns a switch pulse effect and restarts a
 * 0.3-second wait. Once the direction has held that long, each engine plays only while the ship
 * moves mostly along x and along the engine's backward direction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using SyderRetro;

public class EngineParticlesScript : ShipScript
{
	/// <summary>
	/// Wraps one engine node and the particle systems on its direct children.
	/// </summary>
	protected class GenericEngineParticle
	{
		public Transform transform;

		public int forDir;
		
		private List<ParticleSystem> _particles = new List<ParticleSystem>();

		public void Initialize()
		{
			// Only direct children are scanned; a ParticleSystem on the engine node itself is not
			// included.
			for (int count = transform.childCount, i = 0; i < count; i++)
			{
				Transform trans = transform.GetChild(i);
				
				ParticleSystem sys = trans.GetComponent<ParticleSystem>();
				if (sys!=null) _particles.Add(sys);

			}
		}

		public void Update(Vector2 move2DVector)
		{
			// The engine's backward direction in world space, flattened to x and z below.
			Vector3 direction = transform.TransformDirection(Vector3.back);
            Vector2 direction2 = new Vector2(direction.x, direction.z).normalized;
            // The ceiling turns any positive dot product into 1, so an engine counts as aligned
            // whenever its backward direction is within 90 degrees of the movement.
            int nDir = Mathf.CeilToInt( Vector2.Dot(move2DVector, direction2));

			// move2DVector is normalized, so 0.2 means the movement is within about 78 degrees of
			// the x axis; no movement gives 0 and stops the engines.
			float MoveFwdFactor = Mathf.Abs(move2DVector.x);
			
			foreach (ParticleSystem sys in _particles )
			{
				// The two tests are exact opposites, so every system ends the frame either playing
				// or stopped.
				if ((MoveFwdFactor >= 0.2) && (nDir == 1)) {
					if (!sys.isPlaying) {
						sys.Play();
					}
				}
				if ((MoveFwdFactor < 0.2) || (nDir != 1)) {
					if (sys.isPlaying) {
						sys.Stop();
					}		
				}
			}
		}

		public void Stop()
		{
			foreach (ParticleSystem sys in _particles )
			{
				sys.Stop();
			}
		}

		public void Play()
		{
			foreach (ParticleSystem sys in _particles )
			{
				sys.Play();
			}
		}
	}
	
	
   
   	protected Vector3 _lastPosition;
	protected float _lastDirection = 1f;
	
  	protected Vector3 _moveVector;

	
	protected float _stableDirectionTime;
	
	
	/// <summary>
	/// Filled once by SetUpEngines from Start.
	/// </summary>
	protected List<GenericEngineParticle> _engines = new List<GenericEngineParticle>();
	
    // Use this for initialization
	public override void Start ()
	{
		_lastPosition = gameObject.transform.position;
		_lastDirection = shipView.horizontalDirection;
		
		//Get all engines. 
		SetUpEngines(gameObject.transform);
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		// Per-frame movement, normalized below so that only its direction counts.
		_moveVector = gameObject.transform.position - _lastPosition;

        Vector2 x2dMoveVector = new Vector2(_moveVector.x, _moveVector.z).normalized;
		
		_lastPosition = gameObject.transform.position;

		// A direction change restarts the 0.3-second wait before the engines react again.
		if (shipView.horizontalDirection != _lastDirection)
		{
			_stableDirectionTime = 0f;
			foreach (var engine in _engines)
			{
				engine.Stop();
			}
			_lastDirection = shipView.horizontalDirection;
			//Fire a particle effect in the direction the ship flew before it switched directions
			GameObject effect  = ResourcesManager.Self.LoadCommonPreafab("ParticlesSwitchPulse");
			effect.transform.position = gameObject.transform.position;
		}
		else
		{
			_stableDirectionTime += Time.deltaTime;
		}
		
		// Until then the engines stay stopped and the alignment check is skipped.
		if (_stableDirectionTime > 0.3f)
		{
		
			foreach( var engine in _engines )
			{
				engine.Update(x2dMoveVector);
			}
		}
		else
		{
			//Well allow for this currently.
		}
	}

	public void SetUpEngines( Transform transform_)
	{
		// Case-insensitive name match; the node and all its descendants are checked, so nested
		// engines each get their own entry.
		var str = (transform_.name).ToLower();
		if (str.Contains("engineboost")  )
		{
			var newEngine = new GenericEngineParticle();
			newEngine.transform = transform_;
			newEngine.Initialize();

			_engines.Add(newEngine);
		}
		
		//Check the children for some engines
		for (int count = transform_.childCount, i = 0; i < count; i++)
		{
			SetUpEngines(transform_.GetChild(i));
		}
	}	
	
    
}

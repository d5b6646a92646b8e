using System;
using telvaTro.Processes;
using telvaTro.Server;
using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// RailViewNode
	/// </summary>
	public class RailViewNode
	{
		// Properties
		public Transform 				transform;
		public string[]					infos;
		public int						index;
		public bool						isStick;
		public bool						isFlip;
		public bool						isExit;
		public bool						isRepeat;
		public RailViewNode 			next;
		public RailViewNode 			previous;
		
		// Factory
		public static RailViewNode Create( Transform transform, string[] infos )
		{
			RailViewNode instance = new RailViewNode();
			instance.transform = transform;
			instance.infos = infos;
			instance.Initialize ();
			return instance;
		}
		
		// Initialize
		public void Initialize()
		{
			// Set properties
			transform.gameObject.AddComponent<RailSplineNodeScript>();
			// infos[1] must parse as an int, or this throws. Any later entry that is exactly "f",
			// "s", "e" or "r" sets the matching flag.
			index = int.Parse(infos[1]);
			foreach(string s in infos){
				if(s.Equals("f")){
					isFlip = true;
				}
				if(s.Equals("s")){
					isStick = true;
				}
				if(s.Equals("e")){
					isExit = true;
				}
				if(s.Equals("r")){
					isRepeat = true;
				}
			}
			
			// The node marker stays in the scene but is hidden.
			transform.gameObject.renderer.enabled = false;
		}
		
		public void Update()
		{
		}

		/// <summary>
		/// Result is how far the ship is past the node along its horizontal direction, plus a tenth of the
		/// vertical gap. While the ship has not reached the node, the value becomes int.MaxValue.
		/// </summary>
		public float CheckShip( GenericViewShip ship )
		{
			Vector3 pos = ship.shipGameObject.transform.position;
			// Example: node x=5, ship x=3, direction 1 gives (5-3)*-1 = -2.
			float dist = (transform.position.x - pos.x) * -ship.horizontalDirection;
			
			// Add z level
			if(dist < 0){
				dist = int.MaxValue;
			}
			dist += (transform.position.y - pos.y) / 10f;
			return dist;
		}
	}
}

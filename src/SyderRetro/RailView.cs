/*
 * Holds a rail's nodes and, while running as a process, hands enemy ships over to rail movement as
 * they pass those nodes. Each update goes through the current level's waves, skipping any that
 * ignore all rails or this rail's ID. For each ship it finds the node with the smallest positive
 * CheckShip value. If that value is at most 10, and the ship has an enabled mover that is not a
 * rail mover, it swaps in a CPUMover_Rail starting at that node. The process stops itself when
 * there is no level or no level logic.
 */
using System;
using System.Collections.Generic;
using telvaTro.Processes;
using UnityEngine;

namespace SyderRetro
{
	/// <summary>
	/// RailView
	/// </summary>
	public class RailView: ISyderRetroView, IProcess
	{
		// Properties
		public string							ID;
		protected List<RailViewNode>			_nodes = new List<RailViewNode>();

		// Factory
		public static RailView Create( string id )
		{
			RailView instance = new RailView();
			instance.ID = "" + id;
			instance.Initialize ();
			return instance;
		}
		
		public bool ignorePause{
			get{
				return false;
			}
		}
		
		// Initialize
		public void Initialize()
		{
			ApplicationManager.Run(this);
		}

		/// <summary>
		/// Links each node to the node whose index is one higher. Only nodes added before the call
		/// are linked, and the ends keep a null neighbour.
		/// </summary>
		public void InitializeNodeGraph()
		{
			foreach( RailViewNode node in _nodes ){
				foreach( RailViewNode node2 in _nodes ){
					if( node2.index == node.index+1 ){
						node.next = node2;
						node2.previous = node;
					}
				}
			} 
		}

		public void Update()
		{
			if (LevelView.current == null) {
				ApplicationManager.Stop(this);
				return;
			}
			
			if (LevelView.current.logic == null) {
				ApplicationManager.Stop(this);
				return;
			}
			
			foreach (WaveLogic waveLogic in LevelView.current.logic.waves) {
				if(waveLogic.waveDef.ignoreAllRails){
					continue;
				} else{
					if(waveLogic.waveDef.ignoreRails.Contains(ID)){
						continue;
					}
					foreach (GenericViewShip enemyViewShip in waveLogic.view.shipViews) {
						// Find closest, behind ship
						RailViewNode node = null;
						float dist = float.MaxValue;
						foreach(RailViewNode nodeX in _nodes){
							float distX = nodeX.CheckShip(enemyViewShip);
							// Only positive values are picked. A ship that has not yet passed a
							// node gets roughly int.MaxValue, so it exceeds the 10 limit below.
							// For example, 3 units past a node with a 5-unit vertical gap gives
							// 3.5, which is accepted.
							if(distX < dist && distX > 0){
								dist = distX;
								node = nodeX;
							}
						}
						if(node != null){
							if(Mathf.Abs(dist) > 10){
								continue;
							}
						
							// Apply the rail mover
							CPUMover cpuMover = enemyViewShip.shipGameObject.GetComponent<CPUMover>();
							// But only for CPUMovers
							if(cpuMover != null && cpuMover.enabled && cpuMover.GetType() != typeof(CPUMover_Rail)){
								// break leaves this wave's ship loop entirely, so the remaining
								// ships of the wave are not checked this frame.
								if(cpuMover.formation.lastRail == this){
									// The ship and the formation has already passed through this rail, don't do again
									break;
								}
								
								cpuMover.enabled = false;
								// From now on, any ship whose formation has this rail as lastRail
								// ends the scan at the check above.
								cpuMover.formation.lastRail = this;
								
								CPUMover_Rail cpuMoverRail = enemyViewShip.shipGameObject.AddComponent<CPUMover_Rail>();
								cpuMoverRail.Initialize( cpuMover.formation, this, node );
							}
						}
					}
				}
			}
		}

		public void Destroy ()
		{
		}
		
		// Add node
		public void AddNode( RailViewNode node )
		{
			_nodes.Add( node );
		}
		
		// Destroy node
		public void RemoveNode( RailViewNode node )
		{
			_nodes.Remove( node );
		}
	}
}

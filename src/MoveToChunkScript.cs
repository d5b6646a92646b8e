/*
 * Moves the ship's GameObject in a straight line at constant speed toward a point inside a level
 * chunk, then writes an end event and removes itself. Start computes the target point once, from
 * the chunk position plus the offsets, and fills in a default event source and name. Update steps
 * toward the point each unpaused frame and calls DispatchEnd_AndDestroy once the ship is within
 * one unit of it.
 */
using UnityEngine;
using System;
using SyderRetro;
using telvaTro.Events;

public class MoveToChunkScript : ShipScript
{
    const string DEFAULT_END_EVENT_NAME = "MOVETO_ENDED";
    public string target_chunkID;
    public float target_chunkID_offsetX;
    public float target_chunkID_offsetY;
    public float target_chunkID_depth;
    public float originalSpeed; // En caso de usar normalmente la velocidad del objeto, en vez de la del viewShip
    public float target_speed;
    // Event Io
    public object end_event_source;
    public string end_event_name;
    private IEventManager _eventManager;

    private Vector3 _targetPosition;
    
    public override void Start()
    {
        this._eventManager = ApplicationManager.Services.Get<IEventManager>();
        // The Y offset goes to world z and depth goes to world y. The target is computed only here
        // and is never recomputed.
        this._targetPosition = LevelView.current.GetChunkPositionByID(target_chunkID) + new Vector3(target_chunkID_offsetX, target_chunkID_depth, target_chunkID_offsetY);

        // Event to fire when is done
        if (this.end_event_source == null)
        {
            this.end_event_source = this.shipView.logic;
        }
        if (string.IsNullOrEmpty(this.end_event_name))
        {
            this.end_event_name = DEFAULT_END_EVENT_NAME;
        }
    }

    public override void Update()
    {
        if (SyderRetroGame.current.paused)
            return;

        Vector3 smoothDir = -(this.gameObject.transform.position - this._targetPosition);

        // adjust in default level stats
        if (this.target_chunkID_depth == 0f)
        {
            // A depth of 0 flattens the direction, so the ship moves only in the horizontal plane
            // and the one-unit arrival test ignores any height difference.
            smoothDir.y = 0f;
        }

        // Step length is target_speed × deltaTime whatever the remaining distance. For example,
        // speed 10 at 0.02 s moves 0.2 units per frame.
        this.gameObject.transform.position += (smoothDir.normalized * target_speed) * Time.deltaTime;

        // chequear cuando llega al destino
        if (smoothDir.magnitude < 1f)
        {
            this.DispatchEnd_AndDestroy();
        }
    }

    protected void DispatchEnd_AndDestroy()
    {
        // Event fire
        this._eventManager.WriteEvent(end_event_source, this.end_event_name);
        
        // Destroy Script
        UnityEngine.Object.Destroy(this);
    }


}
